/*
 * Draws one entry of the cloth summon list for the cloth in m_ClothID: its name, charm, star
 * icons, selection and red-point marks, head model and summon progress bar. While enabled it
 * listens to BuyClothUI's page refresh callback, so every visible entry redraws whenever that page
 * refreshes. Clicks go back to BuyClothUI to change the selection, or they open the summon or
 * preview popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyClothTemplate : MonoBehaviour
{

    [HideInInspector]
    public int m_ClothID;

    public ClothHeadUI m_ClothHead;
    public Text m_ClothName;
    public Text m_Charm;
    public GameObject[] m_Star;
    public GameObject m_Select;

    public GameObject m_UpdateButton;
    public GameObject m_SummonButton;
    public GameObject m_RedPoint;

    public Slider m_SummonSlider;
    public Text m_Time;
    public SummonClothUI m_SummonClothPrefab;

    public Text m_ProText;

    public Delegates.IntCallback m_OnClickedCallBack;

    public GameObject m_MaxFX;

    /// <summary>
    /// BuyClothUI.Instance must already exist here. Subscribing on enable and unsubscribing on
    /// disable means that hidden entries get no refresh calls.
    /// </summary>
    void OnEnable()
    {
        BuyClothUI.Instance.m_RefreshPageCallBack += OnRefreshPage;
    }

    void OnDisable()
    {
        BuyClothUI.Instance.m_RefreshPageCallBack -= OnRefreshPage;
    }

    public void OnRefreshPage()
    {
        if (m_ClothID <= 0)
        {
            return;
        }

        RefreshUI();
    }

    void RefreshUI()
    {
        SkinInfo clothInfo = LocalResources.SkinTable.Find(m_ClothID);
        if (clothInfo == null || clothInfo.Star <= 0)
        {
            return;
        }
        bool isSelected = m_ClothID == BuyClothUI.Instance.m_NowSelectingCloth;
        List<int> newClothList = ClothManager.CanSummonNewCloth();
        // Find returns 0 when the ID is not in the list, so this is true only if m_ClothID is
        // among the newly summonable cloths.
        bool isClothNew = newClothList.Find(p => p == m_ClothID) != 0;

        m_Select.SetActive(isSelected);
        m_RedPoint.SetActive(!isSelected && isClothNew);
        // Viewing a new cloth uses up its new mark, and the wardrobe red point is then refreshed
        // to match.
        if (isSelected && isClothNew)
        {
            ClothManager.ClearCanSummonNewClothMark(m_ClothID);
            GarderobeUI.Instance.RefreshRedPoint();
        }

        // The head stays hidden until the asynchronous load calls back and initialises it.
        m_ClothHead.gameObject.SetActive(false);
        ClothLoader.Inst.Acquire(clothInfo.ClothHeadPath, (go) =>
        {
            m_ClothHead.Initialize(go.GetComponent<SlitherCloth>());
            m_ClothHead.SetAnimation(isSelected);
            m_ClothHead.gameObject.SetActive(true);
        });

        m_ClothName.text = clothInfo.Name;
        m_Charm.text = clothInfo.Charm.ToString();
        for (int i = 0; i < m_Star.Length; i++)
        {
            m_Star[i].SetActive(i < clothInfo.Star ? true : false);
        }
        m_UpdateButton.SetActive(clothInfo.Star > 1);
        m_SummonButton.SetActive(clothInfo.Star <= 1);

        float progress = ClothManager.GetClothSummonProgress(m_ClothID);
        if (progress < 1)
        {
            // Below 1, progress is capped at 0.999 so the text cannot round up to a full bar
            // early. For example, 0.9996 would print as "100.0%", but 0.999 prints as "99.9%".
            progress = Mathf.Clamp(progress, 0f, 0.999f);
        }
        m_MaxFX.SetActive(false);
        // A three-star cloth that is owned forever shows a full bar and no buttons. The max effect
        // stays hidden and the percentage text is not updated.
        if (ClothManager.GetClothStarNumber(m_ClothID) == 3 && ClothManager.IsClothForeverOwned(m_ClothID))
        {
            progress = 1f;
            m_UpdateButton.SetActive(false);
            m_SummonButton.SetActive(false);
            
        }
        else
        {
            m_ProText.text = progress.ToString("0.0%");
            m_MaxFX.SetActive(progress >= 1);
        }
       
        if(progress > 0)
        {
            // Any non-zero progress fills at least a tenth of the slider, so a progress of 0.03
            // reads "3.0%" in the text but sits at 0.1 on the bar.
            progress = Mathf.Clamp(progress, 0.1f, 1);
        }

        m_SummonSlider.value = progress;
    }

    public void OnBuyClicked()
    {
        SummonClothUI summonClothUI = SummonClothUI.Show(m_SummonClothPrefab, m_ClothID);
        summonClothUI.onSummonClothCallBack = this.JumpToMyCloth;
    }

    public void OnClicked()
    {
        BuyClothUI.Instance.OnTemplateClicked(m_ClothID);
    }
    public void OnPreviewClicked()
    {
        ClothPreviewUI.Show(GarderobeUI.Instance.m_ClothPreviewUI, m_ClothID);
    }

    void JumpToMyCloth()
    {
        ClothUI.Instance.JumpToPage(1);
    }
}
