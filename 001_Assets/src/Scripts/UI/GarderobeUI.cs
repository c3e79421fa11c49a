/*
 * Runs the wardrobe lobby page: a tab page that switches among skin, cloth, pendant, ornament and
 * evolution panels. The static JumpToPage stores the tab, and a cloth sub-page, to show next.
 * OnEnterUI applies that choice after hiding the tabs of closed features and falling back to Skin.
 * OnTabChange runs when the UITabPage reports a change: it tidies the tab being left, updates
 * m_nowSelecting, prepares the new panel and background pan, and refreshes the currency widgets
 * and red points. Red points also refresh on LocalPlayerDatabase change events, which are
 * subscribed in Awake and removed in OnDestroy.
 */
using GameMessages;
using UnityEngine;

public class GarderobeUI : UIEventListener
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; it holds the instance that was awakened last.
    /// </summary>
    public static GarderobeUI Instance = null;

    /// <summary>
    /// Skin the skin tab jumps to. OnExitUI resets it to 0, and opening the ornament tab sets it
    /// from a new ornament's skin.
    /// </summary>
    public static int m_NowSelectingSkinID;

    private bool isInit;

    public float m_PanBackgroundOffset;

    private UITabPage m_UITabPage;

    /// <summary>
    /// Static, so JumpToPage can choose the target tab before the page instance is entered.
    /// </summary>
    private static GarderobeTabIndex m_DefaultSelectIndex;

    /// <summary>
    /// Cloth sub-page for the next cloth tab opening; OnTabChange passes it on and resets it to 0.
    /// </summary>
    private static int m_DefaultClothSubID;

    /// <summary>
    /// Tab currently shown; OnTabChange reads it as the tab being left before it is overwritten.
    /// </summary>
    private GarderobeTabIndex m_nowSelecting;
    public GarderobeTabIndex m_NowSelecting { get { return m_nowSelecting;} }
    /// <summary>
    /// Holds the slider's scale while it is shrunk to zero during the delayed first jump.
    /// </summary>
    private Vector3 m_CacheScale = new Vector3(1,1,1);

    /// <summary>
    /// Invoked at the end of every OnTabChange.
    /// </summary>
    public Delegates.VoidCallback OnTabChangeCallBack;

    [Header("装扮库按钮")]
    public WardrobeUI m_WardrobeUI;

    public AdornmentStoreUI m_AdornmentStoreUI;

    public EvolutionUI m_EvolutionUI;
    public ClothUI m_ClothUI;

    [Header("货币UI")]
    public GameObject m_Coin;
    public GameObject m_Diamond;
    public GameObject m_UniversalDebris;

    [Header("红点")]
    public GameObject m_SkinRedPoint;
    public GameObject m_ClothRedPoint;
    public GameObject m_PendantRedPoint;
    public GameObject m_OrnamentRedPoint;
    public GameObject m_EvolutionRedPoint;
    public GameObject m_PendantNewPoint;
    public GameObject m_ClothNewPoint;

    public GameObject m_EvolutionButton;
    public GameObject m_ClothButton;
    public GameObject m_PendantButton;
    public GameObject m_OrnamentButton;
    [Header("奖励飞出")]
    public CommonRewardPopupUI m_CommonRewardPopupUI;
    [Header("装扮预览UI")]
    public ClothPreviewUI m_ClothPreviewUI;

    public GameObject m_FirstUsePendantMask;

    void Awake()
    {
        Instance = this;
        isInit = false;

        m_UITabPage = GetComponent<UITabPage>();

        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += RefreshRedPoint;
        LocalPlayerDatabase.OnPlayerInfoChanged += RefreshRedPoint;
    }

	void OnDestroy()
	{
		LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= RefreshRedPoint;
        LocalPlayerDatabase.OnPlayerInfoChanged -= RefreshRedPoint;
		
		m_UITabPage.OnTabChanged.RemoveAllListeners ();
        Instance = null;
	}

    void OnDisable()
    {
        if (ChangeBackGround.Inst != null)
        {
            // Pans the background back to offset 0. Turning its GameObject off and then on fires
            // that object's OnDisable and OnEnable.
            WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(0,0.3f),true);

            ChangeBackGround.Inst.gameObject.SetActive(false);
            ChangeBackGround.Inst.gameObject.SetActive(true);
        }
        
    }

    public static void JumpToPage(GarderobeTabIndex jumpIndex, int subID = 0) 
    {
        // The sub ID is stored only for the cloth tab; other tabs leave the earlier value in
        // place.
        m_DefaultSelectIndex = jumpIndex;
        if (jumpIndex == GarderobeTabIndex.Cloth)
        {
            m_DefaultClothSubID = subID;
        }

        // If the wardrobe is already the current lobby page, it is re-entered at once so the new
        // tab applies; otherwise the stored index waits for the next OnEnterUI.
        if (UILobby.Current.CurrentPage() != null && UILobby.Current.CurrentPage().GetComponent<GarderobeUI>() != null)
        {
            UILobby.Current.CurrentPage().GetComponent<GarderobeUI>().OnEnterUI();
            return;
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI(param);
        // Removing the listeners first keeps OnTabChange registered only once across repeated
        // entries.
        m_UITabPage.OnTabChanged.RemoveAllListeners();
        m_UITabPage.OnTabChanged.AddListener(OnTabChange);


        if (LocalPlayerDatabase.HangWidgetGiftsInfo == null)
        { 
          LocalPlayerDatabase.RefreshHangWidgetGiftsInfo(null, null);    
        }

        //装扮衣服
        m_ClothButton.SetActive(ClothManager.IsClothOpen());
        // Each closed feature hides its tab button; if that tab was requested, Skin is shown
        // instead.
        if (!ClothManager.IsClothOpen() && m_DefaultSelectIndex == GarderobeTabIndex.Cloth)
        {
            m_DefaultSelectIndex = GarderobeTabIndex.Skin;
        }
        //进化
        m_EvolutionButton.SetActive(LocalPlayerDatabase.PlayerInfo.bestGrade >= LocalPlayerDatabase.Settings.openEvolutionGrade);
        if (LocalPlayerDatabase.PlayerInfo.bestGrade < LocalPlayerDatabase.Settings.openEvolutionGrade && m_DefaultSelectIndex == GarderobeTabIndex.Evolution)
        {
            m_DefaultSelectIndex = GarderobeTabIndex.Skin;
        }
        //挂件
        m_PendantButton.SetActive(LocalPlayerDatabase.Settings.isOpenHangWidget);
        if (!LocalPlayerDatabase.Settings.isOpenHangWidget && m_DefaultSelectIndex == GarderobeTabIndex.Pendant)
        {
            m_DefaultSelectIndex = GarderobeTabIndex.Skin;
        }

        m_UITabPage.m_DefaultTabIndex = 0;
        m_UITabPage.SetSelectedTabIndex(0);

        RefreshMoneyUI();
        RefreshRedPoint();

        // The first entry that targets a tab other than the current one shrinks the page, and the
        // slider, to zero scale. The string names the JumpToPage coroutine, which selects the tab
        // and restores both scales.
        if (m_NowSelecting != m_DefaultSelectIndex && isInit == false)
        {
            GetComponent<RectTransform>().localScale = Vector3.zero;
            if(m_WardrobeUI.m_SlithersSlider)
			{
			m_CacheScale = m_WardrobeUI.m_SlithersSlider.transform.localScale;
            m_WardrobeUI.m_SlithersSlider.transform.localScale = Vector3.zero;
			}
           
            StartCoroutine("JumpToPage");
        }
        else
        {
            m_UITabPage.m_DefaultTabIndex = (int)m_DefaultSelectIndex;
            m_UITabPage.SetSelectedTabIndex(m_UITabPage.m_DefaultTabIndex);
        }

        // Recorded after selection. Once isInit is true, later entries select the tab at once
        // instead of through the coroutine.
        m_nowSelecting = m_DefaultSelectIndex;
        isInit = true;
	}
    System.Collections.IEnumerator JumpToPage()
    {
        // Waits for two end-of-frame points before selecting the stored tab, then restores the
        // page to scale 1 and the slider to its saved scale.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        m_UITabPage.m_DefaultTabIndex = (int)m_DefaultSelectIndex;
        m_UITabPage.SetSelectedTabIndex(m_UITabPage.m_DefaultTabIndex);

        GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		
		if( m_WardrobeUI.m_SlithersSlider)
		{
        m_WardrobeUI.m_SlithersSlider.transform.localScale = m_CacheScale;
		}
        
    }
	//当UI退出之前的动画时
	public override void OnExitUI()
	{
        base.OnExitUI();

		m_UITabPage.OnTabChanged.RemoveAllListeners();

        // Resetting to Skin makes the next entry without a JumpToPage call open the skin tab; the
        // three panels are then hidden.
        m_NowSelectingSkinID = 0;
        m_nowSelecting = (m_DefaultSelectIndex = GarderobeTabIndex.Skin);
        m_UITabPage.SetSelectedTabIndex((int)m_DefaultSelectIndex);

        m_WardrobeUI.gameObject.SetActive(false);
        m_AdornmentStoreUI.gameObject.SetActive(false);
        m_EvolutionUI.gameObject.SetActive(false);
	}

	public override void OnComeBackUI()
	{
		// On returning from another page, the background is panned for the current tab; pendant
		// and ornament also refresh their red points and store contents, and evolution does
		// nothing.
		switch(m_nowSelecting)
		{
		case GarderobeTabIndex.Skin:
			if (ChangeBackGround.Inst != null)
			    WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(0,0.3f),true);
			break;
        case GarderobeTabIndex.Pendant:
        case GarderobeTabIndex.Ornament:
			RefreshRedPoint();
			m_AdornmentStoreUI.RefreshPage();
			if (ChangeBackGround.Inst != null)
				WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset,0.3f),true);
			break;
        case GarderobeTabIndex.Cloth:
            RefreshRedPoint();
			if (ChangeBackGround.Inst != null)
			    WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset,0.3f),true);
			break;
		}
	}
	private void OnTabChange()
	{
		// The first switch tidies the tab being left; this flag is set again only when the skin
		// tab is entered.
		WardrobeUI.forceToSelectedSkin = false;
		switch(m_nowSelecting)
		{
		case GarderobeTabIndex.Skin:
            if (m_WardrobeUI.m_ShowBox) 
            {
                m_WardrobeUI.OnCloseClicked();
            }
			break;
        case GarderobeTabIndex.Pendant:
        case GarderobeTabIndex.Ornament:
            m_AdornmentStoreUI.m_NowSelectedTabIndex = m_AdornmentStoreUI.m_DefaultTabIndex;
            break;
        case GarderobeTabIndex.Evolution:
            break;
        }

        // The selected index is cast straight to GarderobeTabIndex, so enum values must follow the
        // tab order in UITabPage.
        m_nowSelecting = (GarderobeTabIndex)m_UITabPage.GetSelectedTabIndex();
        switch (m_nowSelecting)
        {
		case GarderobeTabIndex.Skin:
			WardrobeUI.forceToSelectedSkin = true;
			m_WardrobeUI.JumpToNowResidenceSkin(m_NowSelectingSkinID);
			m_WardrobeUI.OnEnterUI();
            if (ChangeBackGround.Inst != null)
                WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(0,0.3f),true);
            break;
        case GarderobeTabIndex.Cloth:
            if (ChangeBackGround.Inst != null)
			    WardrobeUI.OnTweenImmediately( ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset,0.3f),true);

            m_ClothUI.JumpToPage(m_DefaultClothSubID);
            m_DefaultClothSubID = 0;
            break;
        case GarderobeTabIndex.Pendant:
            m_AdornmentStoreUI.ResetUI();
            if (ChangeBackGround.Inst != null)
                WardrobeUI.OnTweenImmediately(ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset, 0.3f), true);
            break;
        case GarderobeTabIndex.Ornament:
            // When new ornaments exist and no store tab is forced (a negative value), the first
            // new ornament chooses the store sub-tab (0 decoration, 1 wings, 2 tail pipe) and the
            // skin to select.
            if (LocalPlayerDatabase.GarderobeNewObtain != null
                && LocalPlayerDatabase.GarderobeNewObtain.newOrnaments.Length > 0
				&& m_AdornmentStoreUI.m_ForceToTabIndex < 0 )
            {
                int ornamentID = LocalPlayerDatabase.GarderobeNewObtain.newOrnaments[0];
                DropItem ornamentInfo = LocalResources.DropItemTable.Find(ornamentID);
                DropItemType ornamentType = ornamentInfo.Type;
                switch (ornamentType)
                {
                    case DropItemType.TailPipe:
                        m_AdornmentStoreUI.m_ForceToTabIndex = 2;
                        m_NowSelectingSkinID = LocalResources.m_TailPipeTable.Find(ornamentID).SkinID;
                        break;
                    case DropItemType.Wings:
                        m_AdornmentStoreUI.m_ForceToTabIndex = 1;
                        m_NowSelectingSkinID = LocalResources.m_WingsTable.Find(ornamentID).SkinID;
                        break;
                    case DropItemType.Decoration:
                        m_AdornmentStoreUI.m_ForceToTabIndex = 0;
                        m_NowSelectingSkinID = LocalResources.DecorationTable.Find(ornamentID).SkinID;
                        break;
                    default:
                        // Any other item type only logs an error, and the forced tab and skin stay
                        // unchanged.
                        Debug.LogError("错误的物品类型" + ornamentType);
                        break;
                }
            }
            m_AdornmentStoreUI.ResetUI();
            if (ChangeBackGround.Inst != null)
                WardrobeUI.OnTweenImmediately(ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset, 0.3f), true);
            break;
        case GarderobeTabIndex.Evolution:
            break;
        }

        RefreshMoneyUI();
        RefreshRedPoint();

        if (OnTabChangeCallBack != null)
        {
            OnTabChangeCallBack();
        }
    }

    public void OnCloseClicked()
    {
        // Clears the preview relation. If the skin detail box is open, only the box is closed;
        // otherwise the page goes back.
        LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        if (m_WardrobeUI.m_ShowBox)
        {
            m_WardrobeUI.OnCloseClicked();
        }
        else
        {
            GetComponent<UIPage>().GoBack();
        }
    }

    private void RefreshMoneyUI()
    {
        // Hides all three widgets, then shows the ones the current tab uses; tabs not listed show
        // none.
        m_Coin.SetActive(false);
        m_Diamond.SetActive(false);
        m_UniversalDebris.SetActive(false);

        switch (m_nowSelecting)
        {
            case GarderobeTabIndex.Skin:
                m_Coin.SetActive(true);
                m_Diamond.SetActive(true);
                m_UniversalDebris.SetActive(true);
                break;
            case GarderobeTabIndex.Pendant:
            case GarderobeTabIndex.Cloth:
                m_Diamond.SetActive(true);
                break;
            case GarderobeTabIndex.Ornament:
                m_Coin.SetActive(true);
                m_Diamond.SetActive(true);
                break;
            case GarderobeTabIndex.Evolution:
                m_Coin.SetActive(true);
                m_UniversalDebris.SetActive(true);
                break;
        }
    }
    
    public void RefreshRedPoint()
    {
        if (m_SkinRedPoint != null)
        {
            m_SkinRedPoint.SetActive(LocalPlayerDatabase.CheckNewWardrobe() > 0);
        }

        if (m_ClothRedPoint != null)
        {
            // Lit when there is an unseen cloth, a summonable cloth not yet marked read, or a free
            // cloth store gift.
            m_ClothRedPoint.SetActive(ClothManager.HaveNewCloth() || ClothManager.CanSummonNewCloth().Count > 0 || ClothManager.HaveFreeClothStoreGift());
        }

        if (m_PendantRedPoint != null)
        {
            m_PendantRedPoint.SetActive(LocalPlayerDatabase.CheckHasNewPendant());
        }
        if (m_OrnamentRedPoint != null)
        {
            m_OrnamentRedPoint.SetActive(LocalPlayerDatabase.CheckHasNewOrnament());
        }

        // The new-arrival markers update only once GarderobeNewObtain is loaded; otherwise they
        // keep their last state.
        if (m_PendantNewPoint != null && LocalPlayerDatabase.GarderobeNewObtain != null)
        {
            m_PendantNewPoint.SetActive(LocalDataCenter.NeedShowNewArrivalPendant);
        }

        if (m_ClothNewPoint != null && LocalPlayerDatabase.GarderobeNewObtain != null)
        {
            m_ClothNewPoint.SetActive(LocalPlayerDatabase.GarderobeNewObtain.newArrivalsClothGift == 1);
        }

        // Also refreshes the lobby skin panel and the cloth panel, so their markers match this
        // page.
        if (LobbySkinPanel.Instance != null)
        {
            LobbySkinPanel.Instance.RefreshRedPoint();
        }

        if(m_ClothUI!=null)
        {
            m_ClothUI.RefreshRedPoint();
        }
    }
}
