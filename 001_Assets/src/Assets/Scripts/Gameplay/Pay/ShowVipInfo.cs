/*
 * Decorates a player's avatar and name. It sets the VIP name color and badge, a head-frame clone
 * made from m_VipK with an optional charm or gifts level, and friend and union flags stacked at
 * the icon's lower left. UpdateVipInfo and SetRoleID store the role id that SetIconBox later uses
 * to refresh the flags, so the id should be set before the frame. The frame clone and the flag
 * objects are made on first need and reused. Only the frame clone is destroyed with this
 * component.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class ShowVipInfo : MonoBehaviour
{
    public RawImage m_Icon;

    public Text m_NameTxt;

    public GameObject m_DefaultK;

    public Image m_VipIcon;

    public GameObject m_VipGameObject;

    public Color m_DefaultColor;

    public Color m_DefaultOutlineColor;

    public Color m_VipColor = Color.red;

    public Color m_VipOutlineColor;

    public GameObject m_VipK;

    public bool m_Init = false;

    /// <summary>
    /// Frame ids strictly between 43100 and 43200 are charm frames and ids strictly between 43200
    /// and 43300 are gifts frames; the level shown is the id modulo its base.
    /// </summary>
    public static int DefaultHeadBoxID = 43100;

    public static int CharmHeadBoxID = 43200;

    public static int GiftsHeadBoxID = 43300;

    /// <summary>
    /// Created once by SetIconBox and destroyed in OnDestroy.
    /// </summary>
    private GameObject m_VipK_Inst;

    /// <summary>
    /// Built in code the first time this role is a union member or friend, then reused and toggled.
    /// </summary>
    private GameObject m_UnionFlag;

    private GameObject m_FriendFlag;

    private uint m_RoleID;

    public uint RoleID { get { return m_RoleID; } }

    public void UpdateVipInfo(uint roleID, bool isVip)
    {
        m_RoleID = roleID;
        if (isVip)
        {
            ShowMonthVip();
        }
        else
        {
            HideVip();
        }
    }
    public void UpdateVipInfo(uint roleID, PlayerPublicInfo info)
    {
        m_RoleID = roleID;
        // Null info is treated as not VIP.
        if (info != null && LocalPlayerDatabase.IsVip(info))
        {
            ShowMonthVip();
        }
        else
        {
            HideVip();
        }
    }
    public void SetRoleID(uint roleID)
    {
        m_RoleID = roleID;
    }
    public void SetIconBox(int headBoxId)
    {
        HeadBoxTableInfo headBoxInfo = LocalResources.m_HeadBoxTable.Find(headBoxId);
        if (headBoxInfo != null)
        {
            // Cloned only once, and only when both the icon and the prefab are assigned; without
            // them the frame step is skipped but the default frame is still hidden.
            if (m_Icon != null && m_VipK != null && m_VipK_Inst == null)
            {
                m_VipK_Inst = Instantiate(m_VipK);
                m_VipK_Inst.transform.SetParent(m_Icon.gameObject.transform, false);
                int x = (int)m_Icon.rectTransform.sizeDelta.x;
                int y = (int)m_Icon.rectTransform.sizeDelta.y;
                float bl = 1.6f;
                // The clone is scaled against a 410-unit reference and enlarged 1.6×. Example: a
                // 100×100 icon gives 160 / 410 ≈ 0.39 on each axis.
                float xbl = (x * bl) / 410;
                float ybl = (y * bl) / 410;
                m_VipK_Inst.GetComponent<RectTransform>().localScale = new Vector3(xbl, ybl, 1);
            }
            if (m_VipK_Inst != null)
            {
                m_VipK_Inst.SetActive(true);
                m_VipK_Inst.GetComponent<Image>().sprite = SpriteSource.Inst.FindSprite(headBoxInfo.Icon);

                Text itemcharmTxt = m_VipK_Inst.gameObject.GetComponent<VipKuang>().m_CharmLevelTxt;
                Text itemgiftsTxt = m_VipK_Inst.gameObject.GetComponent<VipKuang>().m_GiftsLevelTxt;
                // Bounds are exclusive, so ids equal to 43100 or 43200, or outside both ranges,
                // hide both level texts.
                if (headBoxInfo.Id > DefaultHeadBoxID && headBoxInfo.Id < CharmHeadBoxID)
                {
                    itemcharmTxt.gameObject.SetActive(true);
                    itemgiftsTxt.gameObject.SetActive(false);
                    // Example: 43105 % 43100 shows charm level 5.
                    itemcharmTxt.text = (headBoxInfo.Id % DefaultHeadBoxID).ToString();
                }
                else if (headBoxInfo.Id > CharmHeadBoxID && headBoxInfo.Id < GiftsHeadBoxID)
                {
                    itemcharmTxt.gameObject.SetActive(false);
                    itemgiftsTxt.gameObject.SetActive(true);
                    itemgiftsTxt.text = (headBoxInfo.Id % CharmHeadBoxID).ToString();
                }
                else
                {
                    itemcharmTxt.gameObject.SetActive(false);
                    itemgiftsTxt.gameObject.SetActive(false);
                }
            }
            //隐藏默认边框
            if (m_DefaultK != null)
            {
                // The default frame may use either an Image or a RawImage, so both are disabled.
                Image defaultImg = m_DefaultK.GetComponent<Image>();
                if (defaultImg != null)
                {
                    defaultImg.enabled = false;
                }

                RawImage defaultRawImage = m_DefaultK.GetComponent<RawImage>();
                if (defaultRawImage != null)
                {
                    defaultRawImage.enabled = false;
                }
            }
        }
        else
        {
            // An id missing from the head-box table falls back to the default frame and hides the
            // custom one.
            if (m_VipK_Inst != null)
            {
                m_VipK_Inst.gameObject.SetActive(false);
            }
            //显示默认边框
            if (m_DefaultK != null)
            {
                Image defaultImg = m_DefaultK.GetComponent<Image>();
                if (defaultImg != null)
                {
                    defaultImg.enabled = true;
                }

                RawImage defaultRawImage = m_DefaultK.GetComponent<RawImage>();
                if (defaultRawImage != null)
                {
                    defaultRawImage.enabled = true;
                }
            }
        }

        //处理公会或者队友标志
        TryUnionAndFriendFlag(RoleID);
    }

    /// <summary>
    /// Uses the stored RoleID, so a SetIconBox call before the id is set shows no flags.
    /// </summary>
    public void TryUnionAndFriendFlag(uint roleID)
    {
        // No flags for an unset id (0), for the local player, or when there is no icon; any
        // existing flags are hidden.
        if (m_Icon != null && roleID != 0 && roleID != LocalPlayerDatabase.LoginInfo.roleID)
        {
            // Slot index for stacking: the friend flag takes slot 0, and the union flag takes slot
            // 1 when both show, otherwise slot 0.
            int flagIndex = 0;

            bool isFriend = LocalPlayerDatabase.IsInFriendList(roleID);
            if (isFriend)
            {
                if (m_FriendFlag != null)
                {
                    SetFlag(m_FriendFlag.GetComponent<Image>(), flagIndex);
                }
                else
                {
                    // If the sprite is not found, no object is made and nothing is cached, so the
                    // lookup is repeated on the next call.
                    Sprite spr = SpriteSource.Inst.FindSprite("FriendFlag");
                    if (spr != null)
                    {
                        Image img = (new GameObject("FriendFlag")).AddComponent<Image>();
                        img.sprite = spr;
                        SetFlag(img, flagIndex);
                        m_FriendFlag = img.gameObject;
                    }
                }

                flagIndex++;
            }
            else
            {
                if (m_FriendFlag != null)
                {
                    m_FriendFlag.SetActive(false);
                }
            }

            //检查是否同盟
            bool isUnion = LocalDataCenter.IsInMyUnion(roleID);
            if (isUnion)
            {
                if (m_UnionFlag != null)
                {
                    SetFlag(m_UnionFlag.GetComponent<Image>(), flagIndex);
                }
                else
                {
                    Sprite spr = SpriteSource.Inst.FindSprite("UnionFlag");
                    if (spr != null)
                    {
                        Image img = (new GameObject("UnionFlag")).AddComponent<Image>();
                        img.sprite = spr;
                        SetFlag(img, flagIndex);
                        m_UnionFlag = img.gameObject;
                    }
                }
            }
            else
            {
                if (m_UnionFlag != null)
                {
                    m_UnionFlag.SetActive(false);
                }
            }
        }
        else
        {
            if (m_UnionFlag != null)
            {
                m_UnionFlag.SetActive(false);
            }

            if (m_FriendFlag != null)
            {
                m_FriendFlag.SetActive(false);
            }
        }
    }

    void SetFlag(Image img, int idx)
    {
        img.gameObject.SetActive(true);
        img.preserveAspect = true;
        RectTransform iconTF = m_Icon.rectTransform;
        // The size is measured after the icon's local scale, so flags follow a scaled icon.
        int w = (int)(iconTF.sizeDelta.x * iconTF.localScale.x);
        int h = (int)(iconTF.sizeDelta.y * iconTF.localScale.x);
        Vector2 iconPos = iconTF.anchoredPosition;

        // Icons wider than 200 get flags at 30% of their size, smaller icons at 40%.
        float bl = w > 200 ? 0.3f : 0.4f;

        RectTransform rect = img.GetComponent<RectTransform>();
        float tWidth = (w * bl);
        float tHeight = (h * bl);
        rect.sizeDelta = new Vector2(tWidth, tHeight);
        rect.SetParent(iconTF.parent, false);
        // Example: a 100×100 icon gives 40×40 flags at x = pos.x − 48 and y = pos.y − 50 + 18 + 40
        // × idx, so each further flag sits one flag height higher.
        rect.anchoredPosition = new Vector2(iconPos.x - w * 0.48f, iconPos.y - h * 0.5f + tHeight * 0.45f + tHeight * idx);
        // Anchors are copied from the icon so the flag's anchoredPosition shares the icon's frame
        // of reference.
        rect.anchorMax = iconTF.anchorMax;
        rect.anchorMin = iconTF.anchorMin;
    }
    void HideVip()
    {
        // A color with zero alpha counts as not configured, so the name color is left as authored.
        if (m_NameTxt != null && m_DefaultColor.a > 0)
        {
            m_NameTxt.color = m_DefaultColor;
            Outline outLine = m_NameTxt.GetComponent<Outline>();
            if (outLine != null)
            {
                outLine.effectColor = m_DefaultOutlineColor;
            }
        }
        if (m_VipIcon != null)
        {
            m_VipIcon.gameObject.SetActive(false);
        }
        if (m_VipGameObject != null)
        {
            m_VipGameObject.SetActive(false);
        }
    }
    void ShowMonthVip()
    {
        if (m_NameTxt != null && m_VipColor.a > 0)
        {
            m_NameTxt.color = m_VipColor;
            Outline outLine = m_NameTxt.GetComponent<Outline>();
            if (outLine != null)
            {
                outLine.effectColor = m_VipOutlineColor;
            }
        }
        if (m_VipIcon != null)
        {
            // The month-VIP look uses m_VipGameObject; the separate VIP icon stays hidden in both
            // states.
            m_VipIcon.gameObject.SetActive(false);
        }
        if (m_VipGameObject != null)
        {
            m_VipGameObject.SetActive(true);
        }
    }
    private void OnDestroy()
    {
        if (m_VipK_Inst != null)
        {
            // The clone was made by this component, so it is destroyed here with it.
            Destroy(m_VipK_Inst);
        }
    }
}
