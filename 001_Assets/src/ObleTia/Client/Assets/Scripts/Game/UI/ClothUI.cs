/*
 * Drives the wardrobe's cloth preview panel: an animated slither model wearing the chosen cloth,
 * with its name, stars, dexterity and skill text, and left/right buttons that step through star
 * levels of the same cloth type. Other panels call SetCloth or ShowPreview, which only change
 * state and call MakeDirty. Update then redraws at most once per frame through RefreshUI, so
 * several changes in one frame cost one redraw. Update also advances the preview's animation time
 * and consumes the static m_TryJumpIndex, so a tab switch can be requested from elsewhere.
 * OnEnterUI hooks tab changes to the dirty flag and builds the preview once; OnExitUI unhooks it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClothUI : UIEventListener
{
    public static ClothUI Instance;

    /// <summary>
    /// -1 means no pending request; a value of 0 or more is a tab index applied on the next Update
    /// and then reset to -1.
    /// </summary>
    public static int m_TryJumpIndex = -1;

    public UITabPage m_UITabPage;

    public DynamicPrefab m_SlitherPreviewPrefab;
    public Transform m_SlitherPreviewTransform;

    public GameObject m_LeftButton;
    public GameObject m_RightButton;

    public Text m_ClothName;
    public GameObject m_ClothNameGroup;

    public GameObject m_NoClothTip;
    public GameObject m_ClothDescribe;
    public GameObject[] m_Star;
    public Text m_Dexterity;
    public Text m_Skill;

    public GameObject m_BuyClothRedPoint;
    public GameObject m_MyClothRedPoint;
    public GameObject m_StoreRedPoint;
    public GameObject m_StoreNewPoint;

    /// <summary>
    /// Seconds fed to the preview body's animation; reset to zero when the preview is hidden or the
    /// panel is re-initialised.
    /// </summary>
    private float m_PreviewSlitherTime = 0.0f;
    private SlitherPreview m_SlitherPreview = null;

    /// <summary>
    /// 0 means nothing is shown; ShowPreview(false) resets it to 0.
    /// </summary>
    public int m_NowShowingClothID;

    public UIPopup m_PreviewUI;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        ChangeBackGround.Inst.ChangeResidentBackGround(11, false);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI(param);
        // Tab changes only mark the panel dirty, because the arrow buttons depend on the selected
        // tab.
        m_UITabPage.OnTabChanged.AddListener(MakeDirty);
        Init();
    }

    public override void OnExitUI()
    {
        m_UITabPage.OnTabChanged.RemoveListener(MakeDirty);
    }

    //=============================================================

    void Init()
    {
        m_PreviewSlitherTime = 0.0f;
        // The preview object is created once and reused across visits; later calls only reset the
        // time and hide it.
        if (m_SlitherPreview == null)
        {
            GameObject go = GameObject.Instantiate(m_SlitherPreviewPrefab.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.SetParent(m_SlitherPreviewTransform, false);
            m_SlitherPreview = go.GetComponent<SlitherPreview>();
        }
        ShowPreview(false);
    }

    void Update()
    {
        if (m_SlitherPreview != null && m_SlitherPreview.gameObject.activeSelf)
        {
            m_PreviewSlitherTime += Time.deltaTime;
            m_SlitherPreview.UpdateBody(m_PreviewSlitherTime);
        }

        if (m_Dirty == true)
        {
            m_Dirty = false;
            RefreshUI();
        }

        if (m_TryJumpIndex >= 0)
        {
            JumpToPage(m_TryJumpIndex);
            m_TryJumpIndex = -1;
        }
    }

    private bool m_Dirty = false;

    private void MakeDirty()
    {
        m_Dirty = true;
    }

    private void RefreshUI()
    {
        if (m_SlitherPreview != null)
        {
            bool bHavePreview = m_SlitherPreview.gameObject.activeSelf;

            m_ClothNameGroup.SetActive(bHavePreview);
            m_ClothDescribe.SetActive(bHavePreview);
            m_NoClothTip.SetActive(!bHavePreview);

            // Arrows appear only with a cloth on display and on the first tab; left needs more
            // than 1 star, right needs fewer than the type's maximum. For example, star 2 of max 3
            // shows both arrows, and star 3 of 3 shows only left.
            m_LeftButton.SetActive(bHavePreview && ClothManager.GetClothStarNumber(m_NowShowingClothID) > 1 && m_UITabPage.GetSelectedTabIndex() == 0);
            m_RightButton.SetActive(bHavePreview && ClothManager.GetClothStarNumber(m_NowShowingClothID) < ClothManager.GetClothMaxStar(m_NowShowingClothID) && m_UITabPage.GetSelectedTabIndex() == 0);

            SkinInfo skinInfo = LocalResources.SkinTable.Find(m_NowShowingClothID);
            if (skinInfo != null)
            {
                m_ClothName.text = skinInfo.Name;

                m_Dexterity.text = skinInfo.Dexterity.ToString();

                for (int i = 0; i < m_Star.Length; i++)
                {
                    // Lights the first Star icons: Star 3 with five icons turns on indices 0 to 2
                    // and hides 3 and 4.
                    m_Star[i].SetActive(i < skinInfo.Star);
                }

                SkillInfo skillInfo = LocalResources.SkillTable.Find(skinInfo.SkillID);
                if (skillInfo != null)
                {
                    m_Skill.text = skillInfo.DescObtain;
                }
                else
                {
                    m_Skill.text = string.Empty;
                }
            }
        }
    }

    //===========================================

    public void SetCloth(int clothID, bool playAnim = true)
    {
        if (clothID == 0)
        {
            return;
        }
        m_NowShowingClothID = clothID;
        SkinInfo skinInfo = LocalResources.SkinTable.Get(clothID);
        // The model is set only after the head asset has loaded, while ShowPreview runs at once,
        // so the preview object becomes active before the callback fires.
        ClothLoader.Inst.Acquire(skinInfo.ClothHeadPath, (GameObject go) =>
        {
            DoSetSlitherPreview(playAnim);
        });
        ShowPreview(true);
    }

    void DoSetSlitherPreview(bool playAnim = true)
    {
        // The callback reads the current ID, so if SetCloth ran again before loading finished the
        // latest cloth is used, and if ShowPreview(false) reset the ID to 0 nothing is applied.
        if (m_SlitherPreview != null && m_NowShowingClothID > 0)
        {
            m_SlitherPreview.SetSkinID(m_NowShowingClothID, m_PreviewSlitherTime);
            if (m_SlitherPreview.SlitherBody.SlitherCloth != null)
            {
                // With animation the cloth plays its entrance; without it, as when stepping stars
                // with the arrows, it goes straight to its preview animation.
                if (playAnim)
                {
                    m_SlitherPreview.SlitherBody.SlitherCloth.ComeOnTheStage();
                }

                if (!playAnim)
                {
                    m_SlitherPreview.SlitherBody.SlitherCloth.SetClothPreviewAnimation();
                }
            }
        }
    }

    public void ShowPreview(bool value)
    {
        if (value == false)
        {
            m_NowShowingClothID = 0;
            m_PreviewSlitherTime = 0.0f;
        }

        if (m_SlitherPreview != null)
        {
            m_SlitherPreview.gameObject.SetActive(value);
        }

        MakeDirty();
    }

    public void OnLeftButtonClicked()
    {
        if (m_NowShowingClothID <= 0)
        {
            return;
        }

        // Steps one star down with a floor of 1: star 3 becomes 2 and star 1 stays 1. The cloth of
        // that star within the same type is then shown without the entrance animation.
        int showIndex = ClothManager.GetClothStarNumber(m_NowShowingClothID) - 1;
        showIndex = Mathf.Max(1, showIndex);

        int typeID = ClothManager.ClothIDToTypeID(m_NowShowingClothID);

        SetCloth(ClothManager.TypeIDToClothID(typeID, showIndex), false);
    }

    public void OnRightButtonClicked()
    {
        if (m_NowShowingClothID <= 0)
        {
            return;
        }

        // Steps one star up, capped at the type's maximum: star 2 of max 3 becomes 3, and star 3
        // of 3 stays 3.
        int showIndex = ClothManager.GetClothStarNumber(m_NowShowingClothID) + 1;
        showIndex = Mathf.Min(ClothManager.GetClothMaxStar(m_NowShowingClothID), showIndex);

        int typeID = ClothManager.ClothIDToTypeID(m_NowShowingClothID);

        SetCloth(ClothManager.TypeIDToClothID(typeID, showIndex), false);
    }

    public void JumpToPage(int index)
    {
        m_UITabPage.SetSelectedTabIndex(index);
    }

    public void ShowClothPreview(int clothID)
    {
        if (clothID <= 0)
        {
            return;
        }

        // The popup is opened first so that CurrentPopup returns it; the cloth ID goes in the
        // second argument and every other argument is zero.
        UILobby.Current.Popup(m_PreviewUI);
        UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().PreviewSkill(0, clothID, 0, 0, 0, 0);
    }

    /// <summary>
    /// Each dot is toggled only when assigned; the store's new-arrival dot also needs
    /// GarderobeNewObtain to be present.
    /// </summary>
    public void RefreshRedPoint()
    {
        if (m_BuyClothRedPoint != null)
        {
            m_BuyClothRedPoint.SetActive(ClothManager.CanSummonNewCloth().Count > 0);
        }
        if (m_MyClothRedPoint != null)
        {
            m_MyClothRedPoint.SetActive(ClothManager.HaveNewCloth());
        }
        if ((m_StoreNewPoint != null) && (LocalPlayerDatabase.GarderobeNewObtain != null))
        {
            m_StoreNewPoint.SetActive(LocalPlayerDatabase.GarderobeNewObtain.newArrivalsClothGift == 1);
        }
        if (m_StoreRedPoint != null)
        {
            m_StoreRedPoint.SetActive(ClothManager.HaveFreeClothStoreGift());
        }
    }
}
