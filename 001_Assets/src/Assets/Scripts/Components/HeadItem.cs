/*
 * Fills a player head card from one of three data sources: HeadInfo plus a grade, a role ID plus
 * PlayerPublicInfo, or HeadInfo alone. The first two overloads go through the private SetInfo,
 * which stores m_RoleID before anything else. Only after that do they pass the ID to the
 * player-space button, the VIP display and the area widgets. The single-argument overload writes
 * the shared fields itself but leaves the grade item and level text untouched. Every widget
 * reference is optional and is skipped when it is not assigned.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeadItem : MonoBehaviour
{
    public Text m_AccountNameText;                  // 玩家账号名文本
    public RemoteTexture m_HeadIcon;                // 玩家头像
    public int m_ShowGradeIconID;                   // 显示名次图标位置
    public UIStateImage m_Sex;                      // 玩家性别图标
    public BlueDiamondIcon m_BlueVipIcon;           // bluebean会员图标
    public GradeItem m_GradeItem;                   // 玩家段位
    public Text m_LevelText;
    public PlayerSpaceButton m_PlayerSpaceBtn;      // 点玩家头像跳转玩家空间

    public Text m_AreaText;                         // 玩家地域名
    public Image m_AreaImg;                         // 玩家地域Icon

    /// <summary>
    /// Set first by each SetInfo path; the space button, VIP display and blue-diamond icon all read
    /// it afterwards.
    /// </summary>
    private uint m_RoleID; //玩家角色ID
    
    /// <summary>
    /// 头像数据
    /// </summary>
    /// <param name="info">HeadInfo</param>
    public void SetInfo(HeadInfo info, int grade)
    {
        // Must run before the lines below, because they use m_RoleID, which this call assigns.
        SetInfo(info.roleID, info.name, info.icon, info.sex, grade);

        if (m_PlayerSpaceBtn != null)
            m_PlayerSpaceBtn.SetPlayerID(m_RoleID, -1);

        // The VIP and head-box display is a ShowVipInfo component that sits on the name text's own
        // GameObject, so it is only updated when both exist.
        if (m_AccountNameText != null && m_AccountNameText.GetComponent<ShowVipInfo>() != null)
        {
            // VIP状态
            m_AccountNameText.GetComponent<ShowVipInfo>().UpdateVipInfo(m_RoleID, LocalPlayerDatabase.IsVip(info));
            // 设置头像框
            m_AccountNameText.GetComponent<ShowVipInfo>().SetIconBox(info.curHeadBox);
        }
        
        if (m_AreaText != null)
        {
            m_AreaText.text = info.area;
            // Runs after the area string has been written, so it receives the text component
            // already holding the current area.
            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
        }
    }
    
    /// <summary>
    /// 头像数据
    /// </summary>
    /// <param name="roleID">角色ID</param>
    /// <param name="info">其他玩家信息</param>
    public void SetInfo(uint roleID, PlayerPublicInfo info)
    {
        // Unlike the HeadInfo-with-grade overload, this one returns early on a null info, leaving
        // every widget as it was.
        if (info == null)
            return;

        SetInfo(roleID, info.name, info.icon, info.sex, info.grade);

        if (m_PlayerSpaceBtn != null)
            m_PlayerSpaceBtn.SetPlayerID(m_RoleID, -1, info);

        if (m_AccountNameText != null && m_AccountNameText.GetComponent<ShowVipInfo>() != null)
        {
            // VIP状态
            m_AccountNameText.GetComponent<ShowVipInfo>().UpdateVipInfo(m_RoleID, info);
            // 设置头像框
            m_AccountNameText.GetComponent<ShowVipInfo>().SetIconBox(info.curHeadBox);
        }
        
        if (m_AreaText != null)
        {
            m_AreaText.text = info.area;
            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
        }
    }
    
    /// <summary>
    /// Shared core of the first two overloads; it always hides the level text.
    /// </summary>
    private void SetInfo(uint roleID, string name, string icon, int sex, int grade)
    {
        m_RoleID = roleID;
        //性别(0:男,1:女)
        if (m_Sex != null)
            m_Sex.State = sex;

        if (m_HeadIcon != null)
            m_HeadIcon.SetTexture(icon);

        if (m_AccountNameText != null)
            m_AccountNameText.text = name;

        if (m_GradeItem != null)
        {
            m_GradeItem.SetGrade(grade);
            // The grade icon shows only at or above the configured threshold; with
            // m_ShowGradeIconID 3, grade 2 is hidden and grade 3 is shown.
            m_GradeItem.gameObject.SetActive(grade >= m_ShowGradeIconID);
        }

        if (m_LevelText != null)
            m_LevelText.gameObject.SetActive(false);

        if (m_BlueVipIcon != null)
            m_BlueVipIcon.SetRoleID(m_RoleID);

    }
    
    /// <summary>
    /// 头像数据
    /// </summary>
    /// <param name="info">HeadInfo</param>
    public void SetInfo(GameMessages.HeadInfo info)
    {
        if (info == null)
            return;

        m_RoleID = info.roleID;

        if (m_PlayerSpaceBtn != null)
            m_PlayerSpaceBtn.SetPlayerID(m_RoleID, -1);

        //性别(0:男,1:女)
        if (m_Sex != null)
            m_Sex.State = info.sex;

        if (m_HeadIcon != null)
            m_HeadIcon.SetTexture(info.icon);

        if (m_AccountNameText != null)
            m_AccountNameText.text = info.name;

        if (m_BlueVipIcon != null)
            m_BlueVipIcon.SetRoleID(m_RoleID);
        
        if (m_AccountNameText != null && m_AccountNameText.GetComponent<ShowVipInfo>() != null)
        {
            // 设置头像框
            m_AccountNameText.GetComponent<ShowVipInfo>().SetIconBox(info.curHeadBox);
            // VIP状态
            m_AccountNameText.GetComponent<ShowVipInfo>().UpdateVipInfo(info.roleID, LocalPlayerDatabase.IsVip(info));
        }
    }
}
