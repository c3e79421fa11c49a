/*
 * A single floating name label showing name text, a blue VIP icon, VIP info and an area with a
 * country flag. Each VIP setter remembers the last ID it was given, so repeated per-frame calls
 * with the same ID do nothing. SetFree clears the blue VIP ID and hides the label and area, so a
 * pooled label refreshes them when reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameNameItem : MonoBehaviour
{
    public Text m_NameText;
    public BlueDiamondIcon m_BlueVipIcon;
    public Text m_AreaText;
    public Image m_AreaImg;
    public ShowVipInfo m_ShowVipInfo;

    uint m_SlitherID;
    uint m_VipSlitherID;
    RectTransform m_RectTransform;
    CanvasGroup m_CanvasGroup;

    /// <summary>
    /// Components are fetched on first use and cached, because the owner reads them every frame.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            if (m_RectTransform == null)
            {
                m_RectTransform = GetComponent<RectTransform>();
            }
            return m_RectTransform;
        }
    }

    public CanvasGroup CanvasGroup
    {
        get
        {
            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = GetComponent<CanvasGroup>();
            }
            return m_CanvasGroup;
        }
    }

    public void SetFree()
    {
        m_SlitherID = 0;
        gameObject.SetActive(false);

        if (m_AreaText != null)
        {
            m_AreaText.gameObject.SetActive(false);
        }
    }

    public bool HasAreaShown
    {
        // Lets the caller set the area only once. SetFree and the hide paths in SetArea make this
        // false again.
        get{return m_AreaText!=null && m_AreaText.gameObject.activeSelf;}
    }

    public void SetName(string name)
    {
        if (!name.Equals(m_NameText.text))
        {
            m_NameText.text = name;
        }
    }

    public string GetName()
    {
        return m_NameText.text;
    }

    public void SetBlueVipInfo(uint ID)
    {
        if (m_SlitherID == ID)
        {
            return;
        }

        m_SlitherID = ID;
        if (m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(ID);
        }
    }

    public void SetVipInfo(uint ID, GameMessages.PlayerPublicInfo info)
    {
        if (m_VipSlitherID == ID)
        {
            return;
        }

        m_VipSlitherID = ID;
        if(m_ShowVipInfo!=null){
            m_ShowVipInfo.UpdateVipInfo(ID, info);
        }
    }

    public void SetArea(string area)
    {
        if (m_AreaText == null)
        {
            return;
        }

        // An empty area keeps the label hidden, so HasAreaShown stays false and the caller tries
        // again next frame.
        if (string.IsNullOrEmpty(area))
        {
            m_AreaText.gameObject.SetActive(false);
            return;
        }
        m_AreaText.text = area;

        //------------ 显示国家国旗 --------------
        if (HeadIcons.Inst)
        {
            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg, true);
        }
        else
        {
            m_AreaText.gameObject.SetActive(false);
        }
    }

}
