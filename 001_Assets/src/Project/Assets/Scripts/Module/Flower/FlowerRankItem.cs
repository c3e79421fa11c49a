/*
 * Fills one flower-ranking row from a player's public info, flower count, role ID and rank.
 * Optional widgets are null-checked, so one prefab can leave out the rank, sex image, VIP icon,
 * player-space button or area fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerRankItem : MonoBehaviour
{
    public Text m_Rank;
    public Text m_AccountName;
    public RemoteTexture m_AccountIcon;
    public UIStateImage m_SexImage;
    public Text m_FlowerNum;
    public PlayerSpaceButton m_PlayerSpaceButton;
    public BlueDiamondIcon m_BlueVipIcon;
    public Text m_AreaText;
    public Image m_AreaImg;

    public void SetInfo(GameMessages.PlayerPublicInfo info, int flowerNum, uint roleID, int rank)
    {
        if (m_Rank != null)
        {
            m_Rank.text = rank.ToString();
        }
        m_AccountName.text = info.name;
        m_AccountIcon.SetTexture(info.icon);
        if (m_SexImage != null)
        {
            m_SexImage.State = info.sex;
        }
        // The flower count goes through a localized format template rather than being shown as a
        // raw number.
        m_FlowerNum.text = string.Format(Localization.FlowerReceiveNumFormat, flowerNum);
        if(m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(roleID);
        }
        if(m_PlayerSpaceButton != null)
        {
            m_PlayerSpaceButton.SetPlayerID(roleID, -1, info);
        }
        if(m_AccountName != null)
        {
            ShowVipInfo vipInfo= m_AccountName.GetComponent<ShowVipInfo>();
            if (vipInfo != null)
            {
                vipInfo.UpdateVipInfo(roleID, info);
                vipInfo.SetIconBox(info.curHeadBox);
            }
        }
        if (m_AreaText != null)
        {
            m_AreaText.text = info.area;
            // The area text is assigned before ShowCountryIcon, which receives that text component
            // together with the image.
            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
        }
    }
}
