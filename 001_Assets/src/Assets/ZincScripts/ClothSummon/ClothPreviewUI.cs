/*
 * Shows a popup that previews one cloth across its star levels, using a row of star toggles, a row
 * of selector toggles and a skill preview. SetInfo sizes both rows to the cloth's max star and
 * selects the cloth's own star. RefreshUI then reads the chosen star from the selectors and maps
 * the cloth's type ID plus that star to the matching cloth ID. It then redraws the name, charm,
 * stars, arrows and skill preview. The arrow buttons move the star by one and call RefreshUI
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ClothPreviewUI : UIEventListener
{
    int m_NowSelectingClothID;
    int m_NowSelectingStar;
    int m_MaxStar;

    public SkillPreviewUI m_SkillPreviewUI;

    public Text m_Charm;
    public Text m_Title;

    public Transform m_StarsTramsform;
    public Toggle m_StarPrefab;
    List<Toggle> m_Stars;

    public Transform m_SelectorTramsform;
    public Toggle m_SelectorPrefab;
    List<Toggle> m_Selectors;

    public GameObject m_LeftButton;
    public GameObject m_RightButton;

    public void SetInfo(int ClothID)
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Find(ClothID);
        // An unknown cloth closes the popup instead of drawing it.
        if(skinInfo == null)
        {
            GoBack();
            return;
        }
        m_NowSelectingClothID = ClothID;
        m_NowSelectingStar = skinInfo.Star;
        if (m_Selectors == null)
        {
            m_Selectors = new List<Toggle>();
        }
        if (m_Stars == null)
        {
            m_Stars = new List<Toggle>();
        }

        m_MaxStar = ClothManager.GetClothMaxStar(m_NowSelectingClothID);       
        for (int i = 0; i < m_Stars.Count; i++)
        {
            m_Stars[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_Selectors.Count; i++)
        {
            m_Selectors[i].gameObject.SetActive(false);
        }

        // The toggles are pooled: existing ones are reused and only missing ones are created. A
        // cloth with more stars grows the rows, and any extra toggles stay hidden.
        for (int i = 0; i < m_MaxStar; i++)
        {
            if (m_Stars.Count <= i)
            {
                m_Stars.Add(Instantiate<Toggle>(m_StarPrefab, m_StarsTramsform).GetComponent<Toggle>());
            }
            if (m_Selectors.Count <= i)
            {
                m_Selectors.Add(Instantiate<Toggle>(m_SelectorPrefab, m_SelectorTramsform).GetComponent<Toggle>());
            }
            m_Stars[i].gameObject.SetActive(true);
            m_Selectors[i].gameObject.SetActive(true);
        }
        m_Selectors[m_NowSelectingStar - 1].isOn = true;
        
        RefreshUI();
    }

    public void RefreshUI()
    {
        for( int i = 0; i < m_Selectors.Count; i++)
        {
            // If several active selectors are on, the last one wins, and hidden pooled selectors
            // are skipped.
            if (m_Selectors[i].isOn && m_Selectors[i].gameObject.activeSelf)
            {
                m_NowSelectingStar = i + 1;
            }
        }
        int typeID = ClothManager.ClothIDToTypeID(m_NowSelectingClothID);
        // The star picked here, not the one passed to SetInfo, decides which variant's name, charm
        // and skill are shown.
        m_NowSelectingClothID = ClothManager.TypeIDToClothID(typeID, m_NowSelectingStar);
        SkinInfo skinInfo = LocalResources.SkinTable.Find(m_NowSelectingClothID);
        m_Title.text = skinInfo.Name;
        m_Charm.text = skinInfo.Charm.ToString();

        for (int i = 0; i < m_Stars.Count; i++)
        {
            // For example, at star 2 of 3 the first two stars are on and both arrows are shown.
            m_Stars[i].isOn = i < m_NowSelectingStar;
        }
        m_LeftButton.SetActive(m_NowSelectingStar > 1);
        m_RightButton.SetActive(m_NowSelectingStar < m_MaxStar);

        m_SkillPreviewUI.PreviewSkill(0, m_NowSelectingClothID, 0, 0, 0, 0);
    }

    void GoBack()
    {
        gameObject.GetComponent<UIPopup>().GoBack();
    }

    public static ClothPreviewUI Show(ClothPreviewUI prefab, int clothID)
    {
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
        ClothPreviewUI ui = UILobby.Current.CurrentPopup().GetComponent<ClothPreviewUI>();
        ui.SetInfo(clothID);
        return ui;
    }

    public void OnLeftClicked()
    {
        m_NowSelectingStar = m_NowSelectingStar - 1;
        m_NowSelectingStar = Mathf.Max(m_NowSelectingStar, 1);
        m_Selectors[m_NowSelectingStar - 1].isOn = true;
        RefreshUI();
    }
    public void OnRightClicked()
    {
        m_NowSelectingStar = m_NowSelectingStar + 1;
        m_NowSelectingStar = Mathf.Min(m_NowSelectingStar, m_MaxStar);
        m_Selectors[m_NowSelectingStar - 1].isOn = true;
        RefreshUI();
    }
}
