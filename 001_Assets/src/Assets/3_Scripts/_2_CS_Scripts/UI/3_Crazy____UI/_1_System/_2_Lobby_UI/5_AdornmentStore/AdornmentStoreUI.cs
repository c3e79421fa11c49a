/*
 * Runs the wardrobe's adornment store page, which works in pendant mode or ornament mode depending
 * on GarderobeUI.Instance.m_NowSelecting. ResetUI is the entry point. Init resets the shared
 * static selected and using IDs from the selected skin, builds the preview and fills the residence
 * dropdown. ResetTabsUI then builds the sorted tab strip and picks a tab, and RefreshSkinList
 * lists the skins of the chosen residence. Choosing a tab runs RefreshPageData, which builds item
 * info from the config tables and the player's owned arrays, and then ResetPageUI, which pushes
 * that list into the scroll view. RefreshPage repaints the badges, texts and red points around the
 * list.
 */
using UnityEngine;
using LightUI;
using Delegates;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;

//装扮商店界面主控脚本
public class AdornmentStoreUI : UIEventListener
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins. No code in this class ever
    /// clears it.
    /// </summary>
    public static AdornmentStoreUI Instance = null;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Init sets this back to 0 on every reset. In pendant mode it is the last-resort start tab.
    /// </summary>
    [Header("默认选中的标签")]
    public int m_DefaultTabIndex;

    /// <summary>
    /// Any value above -1 forces the tab that ResetTabsUI starts from. ResetTabsUI uses it once and
    /// writes -1 back, so the force applies to a single reset only.
    /// </summary>
    public int m_ForceToTabIndex = -1;

    //装备的挂件ID
    public static int m_NowSelectedPendantID = 0;
    //装备的头饰ID
    public static int m_NowSelectedDecorationID;
    //装备的翅膀ID
    public static int m_NowSelectedWingID;
    //装备的尾迹ID
    public static int m_NowSelectedTailPipeID;


    //使用中的ID
    public static int m_NowUsingPendantID = 0;
    //使用中的ID
    public static int m_NowUsingDecorationID;
    //使用中的ID
    public static int m_NowUsingWingID;
    //使用中的ID
    public static int m_NowUsingTailPipeID;

    /// <summary>
    /// Cloned once in Init under m_SlitherPreviewTransform. The clone's SlitherPreview is kept in
    /// m_SlitherPreview and reused on every later reset.
    /// </summary>
    public DynamicPrefab m_SlitherPreviewPrefab;
    [Header("购买提示")]
    public UIPopup m_ObtainChannelUI;

    [Header("使用音效")]
    public AudioItem m_UsingSound;
    [Header("使用吊坠音效")]
    public AudioItem m_UsingPendantSound;
    [Header("使用装饰品音效")]
    public AudioItem m_UsingOrnamentSound;
    [Header("取消音效")]
    public AudioItem m_CancelSound;

    [Header("使用特效")]
    public GameObject m_UsingFX;
    [Header("使用吊坠特效")]
    public GameObject m_UsingPendantFX;
    [Header("使用装饰品特效")]
    public GameObject m_UsingOrnamentFX;

    [Header("皮肤购买按钮回调")]
    public WardrobeSkinButtons m_WardrobeSkinButtons;

    [Header("衣柜界面控制器")]
    public WardrobeUI m_WardrobeUI;

    [Header("史莱姆预览旋转点")]
    public Transform m_SlitherPreviewTransform;
    [Header("史莱姆特效父对象")]
    public Transform m_SlitherFXTransform;
    [Header("试穿提示")]
	public GameObject m_TryingMark;

    /// <summary>
    /// Counts seconds since the last Init. Update feeds it to the preview body each frame, and
    /// RefreshPreview passes it to SetSkinID so a skin swap carries on from the same animation
    /// time.
    /// </summary>
    private float m_PreviewSlitherTime = 0;

    private SlitherPreview m_SlitherPreview;

    /// <summary>
    /// Looked up in RefreshPreview with the key skinID*10+4. RefreshSlitherState reads its
    /// needPiece for the piece progress of a skin the player does not own.
    /// </summary>
    private GameMessages.SkinStoreItemInfo m_SkinStoreItemInfo;
    private SkinInfo m_SkinInfo;

    [Header("皮肤名称")]
    public Text m_SkinName;
    [Header("皮肤稀有度状态")]
    public UIStateItem m_SkinNameBgStatus;

    [Header("橙色皮肤特效")]
    public GameObject m_OrangeSkinEff;
    [Header("紫色皮肤特效")]
    public GameObject m_PurpleSkinEff;
    //=================================================

    //是否只显示已拥有的装扮
    public static bool m_OwnOnly = false;
    /// <summary>
    /// This is a position in the sorted m_TabInfos, not a group ID. GetUsingItemID and
    /// RefreshOwnOnly both index with it, so it must stay within the current tab list.
    /// </summary>
    [Header("记录当前所选标签的索引")]
    public int m_NowSelectedTabIndex;

    /// <summary>
    /// Remembers the pendant tab that was open when own-only was switched on, so switching it off
    /// can select that tab again.
    /// </summary>
    private int m_CacheSelectIndex;
    /// <summary>
    /// Position of group 203 in the sorted pendant tab list, or -1 when that group is absent. The
    /// own-only toggle shows this tab's page.
    /// </summary>
    private int m_OwnIndex;


    //上部标签页通用栏
    [Header("标签页通用栏")]
    public UITabPage m_UITabPage;
    [Header("上部标签页默认按钮")]
    public AdornmentStoreTabItem m_DefaultTab;
    [Header("标签 Content")]
    public RectTransform m_TabContent;
    /// <summary>
    /// Rebuilt by ResetTabsUI. Button i of m_UITabPage shows m_TabInfos[i], so the two lists must
    /// keep the same order. The list is null until the first Init, which is why RefreshOwnOnly and
    /// OnOwnOnlyValueChange check it.
    /// </summary>
    private List<AdornmentStoreTabInfo> m_TabInfos;
    [Header("标签 UIScrollRect")]
    public UIScrollRect m_TabUIScrollRect;

    //装饰品页
    [Header("页面滑动器")]
    public LightUI.UIDataScrollView m_UIDataScrollView;
    [Header("页面滚动器")]
    public RectTransform m_PageContentRect;
    [Header("页面加载区")]
    public RectTransform m_PageViewport;
    [Header("页面无数据时提示文本")]
    public Text m_NotItemText;
    [Header("页面技能描述。")]
    public Text m_SkillDescribe;
    [Header("页面技能图标。")]
    public Image m_SkillImage;
    [Header("技能图标底框。")]
    public GameObject m_SkillBG;

    /// <summary>
    /// Items of the current tab, built by RefreshPageData. Entries with itemID 0 are filler slots
    /// added to pad a pendant page.
    /// </summary>
    private List<AdornmentStorePageItemInfo> m_PageItemInfoList = new List<AdornmentStorePageItemInfo>();

    [Header("只显示已拥有的开关。")]
    public Toggle m_OwnOnlyToggle;

    //显示已拥有,进度文本。
    public Text m_ToggleText;

    /// <summary>
    /// Written through the out parameters in RefreshPageData for the selected group.
    /// </summary>
    [HideInInspector]
    public int m_NowTotalCount = 0;
    [HideInInspector]
    public int m_NowOwnCount = 0;

    // 刷新界面回调
    public VoidCallback m_RefreshPageCallBack;

    //下滑菜单
    [Header("红点")]
    public Dropdown m_Dropdown;
    [Header("")]
    public AdornmentSkinItem m_AdornmentSkinItem;
    [Header("")]
    public UIBlockBatching m_UIBlockBatching;

    //下滑菜单红点
    [Header("下滑菜单红点")]
    public GameObject m_DropDownRedPoint;
    /// <summary>
    /// True while the dropdown's expanded list exists. Update uses it to refresh the option red
    /// points once each time the list opens, not every frame.
    /// </summary>
    private bool m_DropDownInstFound;
    /// <summary>
    /// Holds the residences in dropdown option order, so m_Dropdown.value indexes this list
    /// directly.
    /// </summary>
    private IdBasedList<ResidenceInfo> m_ResidenceInfoList = new IdBasedList<ResidenceInfo>();

    [Header("预览界面")]
    public UIPopup m_PreviewUI;
    [Header("预览按钮")]
    public GameObject m_PreviewButton;

    /// <summary>
    /// Set false while code changes the toggle, so OnOwnOnlyValueChange ignores the change event
    /// this raises.
    /// </summary>
    bool m_ToggleCallBackSwitch = true;

    #region Init

    public override void OnEnterUI(int param)
    {
        base.OnEnterUI(param);
        
    }
    /// <summary>
    /// Subscribing only while enabled means player data changes repaint the page only while it is
    /// active. OnDisable removes the same handler.
    /// </summary>
    public void OnEnable()
    {
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += RefreshPage;
    }
    
    public void OnDisable()
    {
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= RefreshPage;
    }
    /// <summary>
    /// Puts the page back into its starting state. If no skin is being selected (ID 0 or below), it
    /// falls back to the player's current skin. Own-only is cleared behind the callback guard. Init
    /// must run before ResetTabsUI and RefreshSkinList: it creates m_TabInfos and, through
    /// InitDropItem, fills m_ResidenceInfoList, which both of those read.
    /// </summary>
    private void Init()
    {
        if (GarderobeUI.m_NowSelectingSkinID <= 0)
        {
            GarderobeUI.m_NowSelectingSkinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
        }

        m_DefaultTabIndex = 0;
        // Without this guard, setting isOn would run OnOwnOnlyValueChange halfway through Init,
        // before m_TabInfos is rebuilt.
        m_ToggleCallBackSwitch = false;
        m_OwnOnly = false;
        m_OwnOnlyToggle.isOn = m_OwnOnly;
        m_ToggleCallBackSwitch = true;
        m_TabInfos = new List<AdornmentStoreTabInfo>();

        m_PreviewSlitherTime = 0;
        m_DefaultTab.gameObject.SetActive(false);

        // Must come before RefreshPreview, so the preview draws the selected and using IDs of the
        // skin chosen just above.
        ResetSlitherInfo();
        // The preview object is created only on the first Init. Later resets reuse it, so
        // SlitherPreview state is not rebuilt.
        if (m_SlitherPreview == null)
        {
            GameObject go = Instantiate(m_SlitherPreviewPrefab.gameObject);
            go.SetActive(true);
            go.transform.SetParent(m_SlitherPreviewTransform, false);
            m_SlitherPreview = go.GetComponent<SlitherPreview>();
        }
        RefreshPreview();
        InitDropItem();
    }

    /// <summary>
    /// Advances the preview clock and animates the body every frame. It also polls whether the
    /// dropdown list has been opened, because no open event is handled here.
    /// </summary>
    private void Update()
    {
        m_PreviewSlitherTime += Time.deltaTime;

        if (m_SlitherPreview != null)
        {
            m_SlitherPreview.UpdateBody(m_PreviewSlitherTime);
        }

        TryRefreshDropdownRedPoint();
    }

    /// <summary>
    /// Reset order matters: Init rebuilds state, ResetTabsUI picks and selects a tab, and
    /// RefreshSkinList reads the dropdown value that Init set.
    /// </summary>
    public void ResetUI()
    {
        Init();
        ResetTabsUI();
        RefreshSkinList();
        // The skill preview button is shown only in pendant mode, since OnPreviewButtonClick
        // previews a pendant skill.
        m_PreviewButton.SetActive(GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant);

        // 背景刷新
        RefreshBackGround();
    }

    /// <summary>
    /// Builds the tab buttons for the current mode and chooses the start tab. It then scrolls the
    /// strip to that tab through RefreshTabUI(true).
    /// </summary>
    private void ResetTabsUI()
    {
        if (m_ForceToTabIndex > -1)
        {
            m_NowSelectedTabIndex = m_ForceToTabIndex;
        }
        m_ForceToTabIndex = -1;

        // Every existing button is hidden first. Buttons left over from the other mode or from a
        // longer earlier list then stay hidden unless the loops below turn them on.
        for (int i = 0; i < m_UITabPage.m_Buttons.Count; i++)
        {
            m_UITabPage.m_Buttons[i].gameObject.SetActive(false);
        }

        switch (GarderobeUI.Instance.m_NowSelecting)
        {
            case GarderobeTabIndex.Ornament:
                m_TabInfos.Clear();

                //初始化所有类型的Tab
                for (int i = 0; i < LocalResources.OrnamentGroupTable.Count; i++)
                {
                    AdornmentStoreTabInfo tab = new AdornmentStoreTabInfo();

                    tab.name = LocalResources.OrnamentGroupTable[i].Name;
                    tab.showPriority = LocalResources.OrnamentGroupTable[i].ShowPriority;
                    tab.ID = LocalResources.OrnamentGroupTable[i].Id;

                    m_TabInfos.Add(tab);
                }
                // 装饰品排序
                m_TabInfos.Sort(new myComparerTab());

                for (int i = 0; i < m_TabInfos.Count; i++)
                {
                    // While the player's bestGrade is below openEvolutionGrade, only the first
                    // sorted ornament tab is shown and the loop stops after index 0.
                    if (LocalPlayerDatabase.PlayerInfo.bestGrade < LocalPlayerDatabase.Settings.openEvolutionGrade && i > 0)
                    {
                        break;
                    }

                    // Buttons are cloned from the hidden template only when the list outgrows
                    // them. They are never destroyed, only hidden and reused.
                    if (m_UITabPage.m_Buttons.Count <= i)
                    {
                        m_UITabPage.AddTab(Instantiate(m_DefaultTab.gameObject, m_TabContent).GetComponent<AdornmentStoreTabItem>());
                    }

                    m_UITabPage.m_Buttons[i].gameObject.SetActive(true);

                    AdornmentStoreTabItem tab = m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>();
                    string name = m_TabInfos[i].name;
                    tab.m_TextNormal.text = tab.m_TextSelected.text = name;
                    tab.m_Index = i;

                    tab.Select(m_NowSelectedTabIndex == tab.m_Index);
                    tab.OnSelected = OnTabSelected;
                }
                break;
            case GarderobeTabIndex.Pendant:
                m_TabInfos.Clear();

                //初始化所有类型的Tab
                for (int i = 0; i < LocalResources.HangWidgetGroupTable.Count; i++)
                {
                    // Groups whose IsCanShow is not 1 are skipped, except group 203. That group is
                    // kept with isShow false, so it has a tab index for the own-only view.
                    if (LocalResources.HangWidgetGroupTable[i].IsCanShow != 1 && LocalResources.HangWidgetGroupTable[i].Id != 203)
                        continue;
                    // 即将过期的装扮需要展示的在这里处理
                    if (LocalResources.HangWidgetGroupTable[i].DownFrameTime < UtcTimeStamp.Now && LocalResources.HangWidgetGroupTable[i].DownFrameTime != -1 && !LocalPlayerDatabase.CheckInGroupOwnedPendant(LocalResources.HangWidgetGroupTable[i].Id))
                        continue;

                    AdornmentStoreTabInfo tab = new AdornmentStoreTabInfo();

                    tab.name = LocalResources.HangWidgetGroupTable[i].Name;
                    tab.showPriority = LocalResources.HangWidgetGroupTable[i].ShowPriority;
                    tab.ID = LocalResources.HangWidgetGroupTable[i].Id;
                    tab.isShow = LocalResources.HangWidgetGroupTable[i].IsCanShow == 1;

                    m_TabInfos.Add(tab);
                }
                // 装饰品排序
                m_TabInfos.Sort(new myComparerTab());
                // FindIndex returns -1 when group 203 was not added.
                m_OwnIndex = m_TabInfos.FindIndex(p => p.ID == 203);


                for (int i = 0; i < m_TabInfos.Count; i++)
                {
                    if (m_UITabPage.m_Buttons.Count <= i)
                    {
                        m_UITabPage.AddTab(Instantiate(m_DefaultTab.gameObject, m_TabContent).GetComponent<AdornmentStoreTabItem>());
                    }

                    // Visibility follows isShow. A hidden group still takes its index, so button i
                    // and m_TabInfos[i] stay aligned.
                    m_UITabPage.m_Buttons[i].gameObject.SetActive(m_TabInfos[i].isShow);

                    AdornmentStoreTabItem tab = m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>();
                    string name = m_TabInfos[i].name;
                    tab.m_TextNormal.text = tab.m_TextSelected.text = name;
                    tab.m_Index = i;

                    tab.Select(m_NowSelectedTabIndex == tab.m_Index);
                    tab.OnSelected = OnTabSelected;
                }

                // 检查wardrobe获得了新的挂件
                if (LocalPlayerDatabase.GarderobeNewObtain != null && LocalPlayerDatabase.GarderobeNewObtain.newPendants.Length > 0)
                {
                    for (int i = 0; i < m_TabInfos.Count; i++)
                    {
                        // 找到第一个有新装扮的标签
                        if (LocalPlayerDatabase.CheckNewPendantInGroup(m_TabInfos[i].ID))
                        {
                            m_NowSelectedTabIndex = i;
                            break;
                        }
                    }
                }
                else if (LocalDataCenter.NeedShowNewArrivalPendant)
                {
                    for (int i = 0; i < m_TabInfos.Count; i++)
                    {
                        if (m_TabInfos[i].ID == 201)
                        {
                            m_NowSelectedTabIndex = i;
                            break;
                        }
                    }
                }
                else if (m_NowUsingPendantID > 0)
                {
                    // Maps the worn pendant to its group ID, so the tab holding that group can be
                    // selected.
                    int id = LocalResources.HangWidgetTable.Find(m_NowUsingPendantID).HangWidgetGroupID;
                    for (int i = 0; i < m_TabInfos.Count; i++)
                    {
                        if (id == m_TabInfos[i].ID)
                        {
                            m_NowSelectedTabIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    m_NowSelectedTabIndex = m_DefaultTabIndex;
                }

                break;
        }
        // The Select calls in the loops used the old index. Here the tab page is reset and given
        // the final index.
        m_UITabPage.Reset();
        m_UITabPage.SetSelectedTabIndex(m_NowSelectedTabIndex);
        if (m_TabContent != null)
        {
            // m_TabContent is already a RectTransform. Zeroing the top offset puts the strip's
            // content edge back on its anchor before RefreshTabUI scrolls to the selected tab.
            m_TabContent.GetComponent<RectTransform>().offsetMax = new Vector2(m_TabContent.GetComponent<RectTransform>().offsetMax.x, 0);
        }

        RefreshTabUI(true);
    }

    /// <summary>
    /// Refills the scroll view from m_PageItemInfoList. Every row gets itemID, and real items also
    /// get adornmentType. When jumpToRedPoint is set, it scrolls to the first newly obtained item,
    /// or else to the worn item. For example, new items at 4 and 7 with the worn item at 2 focus
    /// index 4.
    /// </summary>
    public void ResetPageUI(bool jumpToRedPoint = false)
    {
        int firstRedPointAppearIndex = -1;
        int usingItemIndex = -1;

        // Read before the list is cleared. Ornament mode depends on the selected tab position to
        // know which worn ID to match.
        int id = GetUsingItemID();

        ClearPageItems();

        LightUI.CommonDataCollection data = new LightUI.CommonDataCollection();
        for (int i = 0; i < m_PageItemInfoList.Count; i++)
        {
            var item = m_PageItemInfoList[i];
            data[i]["itemID"] = item.itemID;

            if (item.itemID != 0)
            {
                data[i]["adornmentType"] = (int)item.adornmentType;

                if (item.isNewGet && firstRedPointAppearIndex < 0)
                {
                    firstRedPointAppearIndex = i;
                }

                if (id == item.itemID)
                {
                    usingItemIndex = i;
                }
            }
        }
        // The whole collection is added in one call. RefreshPage then repaints the text and badges
        // that depend on the new list.
        m_UIDataScrollView.AddItems(data.Array);
        RefreshPage();

        // 计算需要滚动到的位置
        var tryToFocus = firstRedPointAppearIndex > -1 ? firstRedPointAppearIndex : usingItemIndex;
        if (jumpToRedPoint && tryToFocus > -1)
        {
            // The scroll runs in a coroutine, because the grid has not laid out the new items yet.
            StartCoroutine(DoScrollToItem(tryToFocus));
        }
    }

    /// <summary>
    /// In ornament mode the tab position chooses the worn ID: 0 gives decoration, 1 gives wing, 2
    /// gives tail pipe. This depends on sort order, not group ID. Any other position, and modes
    /// other than pendant or ornament, give 0.
    /// </summary>
    private int GetUsingItemID()
    {
        switch (GarderobeUI.Instance.m_NowSelecting)
        {
            case GarderobeTabIndex.Pendant:
                return m_NowUsingPendantID;
            case GarderobeTabIndex.Ornament:
                if (m_NowSelectedTabIndex == 0) { return m_NowUsingDecorationID; }
                if (m_NowSelectedTabIndex == 1) { return m_NowUsingWingID; }
                if (m_NowSelectedTabIndex == 2) { return m_NowUsingTailPipeID; }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Waits two end-of-frames so the grid has sized the content. The row is idx/3 in integer
    /// division, and its offset is row times (spacing.y + cellSize.y). For example, idx 7, spacing
    /// 10 and cell 150 give row 2, so offset 320. The offset is capped at content height minus
    /// viewport height, never below 0.
    /// </summary>
    IEnumerator DoScrollToItem(int idx)
    {
        yield return Yielders.EndOfFrame;
        yield return Yielders.EndOfFrame;

        var pace = m_PageContentRect.GetComponent<GridLayoutGroup>().spacing.y + m_PageContentRect.GetComponent<GridLayoutGroup>().cellSize.y;
        var offsetY = idx / 3 * pace;
        var limit = m_PageContentRect.rect.height - m_PageViewport.rect.height;
        limit = Mathf.Max(limit, 0);

        m_PageContentRect.anchoredPosition = new Vector2(m_PageContentRect.anchoredPosition.x, Mathf.Min(offsetY, limit));
    }

    /// <summary>
    /// Rebuilds m_PageItemInfoList for the group whose ID equals selectedID, from the table of the
    /// current mode. With no matching group the list stays empty and the owned and total counts
    /// keep their old values. The loop does not stop at a match, so a later row with the same ID
    /// replaces the result.
    /// </summary>
    private void RefreshPageData(int selectedID)
    {
        m_PageItemInfoList.Clear();

        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            var pendantList = LocalResources.HangWidgetGroupTable;
            for (int i = 0; i < pendantList.Count; i++)
            {
                if (pendantList[i].Id == selectedID)
                {
                    m_PageItemInfoList = GetHangWidgetItemInfoList(pendantList[i], out m_NowOwnCount, out m_NowTotalCount);
                }
            }
        }


        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            var ornamentList = LocalResources.OrnamentGroupTable;
            for (int i = 0; i < ornamentList.Count; i++)
            {
                if (ornamentList[i].Id == selectedID)
                {
                    m_PageItemInfoList = GetOrnamentItemInfoList(ornamentList[i], out m_NowOwnCount, out m_NowTotalCount);
                }
            }
        }
    }

    //刷新整个界面的信息
    public void RefreshPage()
    {
        // Repaints everything around the item list without rebuilding the list: the external
        // callback, own-only progress text, skill text, empty-page tip, tab badges and dropdown
        // red point. The data change event also calls it.
        if (m_RefreshPageCallBack != null)
        {
            m_RefreshPageCallBack();
        }
        RefreshOwnOnly();
        RefreshSkillDescribe();
        RefreshTipMess();
        RefreshTabUI(false);
        RefreshDropDownRedPoint();
    }

    //刷新技能描述。
    private void RefreshSkillDescribe()
    {
        // With a selected pendant, it shows the description and icon of the skill named by the
        // pendant's SkillID. If no pendant is selected, or either table lookup misses, it shows
        // the select-a-pendant prompt and hides the icon frame.
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            if (m_NowSelectedPendantID == 0)
            {
                m_SkillDescribe.text = Localization.AdornmentPleaseSelectPendant;
                m_SkillBG.gameObject.SetActive(false);
            }
            else
            {
                SkillInfo skillInfo = null;
                var pendant = LocalResources.HangWidgetTable.Get(m_NowSelectedPendantID);
                if (pendant != null)
                {
                    skillInfo = LocalResources.SkillTable.Get(pendant.SkillID);
                }
                if (skillInfo != null)
                {
                    m_SkillDescribe.text = skillInfo.DescObtain;
                    m_SkillBG.gameObject.SetActive(true);
                    // The icon is resolved by name through the shared sprite source each time this
                    // refreshes.
                    m_SkillImage.sprite = SpriteSource.Inst.FindSprite(skillInfo.Icon);
                }
                else
                {
                    m_SkillDescribe.text = Localization.AdornmentPleaseSelectPendant;
                    m_SkillBG.gameObject.SetActive(false);
                }
            }
        }

        // Ornaments have no skill, so ornament mode always shows the fixed tip and hides the icon
        // frame.
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            m_SkillDescribe.text = Localization.AdornmentDressOrnamentTips;
            m_SkillBG.gameObject.SetActive(false);
        }
    }

    //刷新OwnOnly Toggle的进度文本。
    void RefreshOwnOnly()
    {
        // m_TabInfos is null before the first Init, so there is nothing to count yet.
        if (m_TabInfos == null)
        {
            return;
        }

        int ownCount = 0;
        int totalCount = 0;
        // Ornament mode counts the group of the selected tab. Pendant mode does not use this ID:
        // it always counts group 202, so the text shows that group's figures whichever pendant tab
        // is open.
        int tabIndex = m_TabInfos[m_NowSelectedTabIndex].ID;
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            HangWidgetGroupTable hangWidgetGroupTable = LocalResources.HangWidgetGroupTable.Find(202);
            // The returned list is thrown away. Only the out counts are used.
            GetHangWidgetItemInfoList(hangWidgetGroupTable, out ownCount, out totalCount);
        }
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            OrnamentGroupTable ornamentGroupTable = LocalResources.OrnamentGroupTable.Find(tabIndex);
            GetOrnamentItemInfoList(ornamentGroupTable, out ownCount, out totalCount);
        }

        // Fills the localized format with the owned count first and the total second.
        m_ToggleText.text = string.Format(Localization.AdornmentOwning, ownCount.ToString(), totalCount.ToString());
    }

    //刷新提示消息。
    void RefreshTipMess()
    {
        // The text is cleared first and set only when the list is empty. Filler entries count as
        // items, so a padded pendant page never shows the empty tip.
        m_NotItemText.text = string.Empty;
        if (m_PageItemInfoList.Count <= 0)
        {
            if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
            {
                m_NotItemText.text = Localization.AdornmentNoPendant;
            }
            if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
            {
                m_NotItemText.text = Localization.AdornmentNoOrnament;
            }
        }
    }

    //响应只显示已拥有装扮的开关值改变
    public void OnOwnOnlyValueChange()
    {
        // This returns early when the toggle was changed from code (Init or ForceSetToggleValue).
        if (!m_ToggleCallBackSwitch) { return; }

        // Toggle切换可能导致tabcontent的高度变化 先触发这个回调保证tabcontent里面按钮的位置更新
        m_OwnOnly = m_OwnOnlyToggle.isOn;
        
        // m_OwnOnly is copied before this check, so the static flag follows the toggle even before
        // the first Init.
        if(m_TabInfos == null)
        {
            return;
        }

        // Turning own-only on in pendant mode caches the tab, clears the highlight and shows the
        // group-203 page. Passing m_OwnIndex makes OnTabSelected leave the toggle on. Turning it
        // off asks the tab page to select the cached tab again.
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            if (m_OwnOnly)
            {
                m_CacheSelectIndex = m_NowSelectedTabIndex;
                m_UITabPage.HideSelected();
                OnTabSelected(m_OwnIndex);
            }
            else
            {
                m_UITabPage.SetSelectedTabIndex(m_CacheSelectIndex);
            }
        }
        // In ornament mode the same tab is rebuilt with the new filter, because
        // GetOrnamentItemInfoList reads m_OwnOnly while building.
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            RefreshPageData(m_TabInfos[m_NowSelectedTabIndex].ID);
            ResetPageUI();
            RefreshPage();
        }
    }

    /// <summary>
    /// Sets the toggle and the static flag together while the guard suppresses
    /// OnOwnOnlyValueChange, so no page rebuild starts from inside this call.
    /// </summary>
    private void ForceSetToggleValue(bool isOn)
    {
        m_ToggleCallBackSwitch = false;
        m_OwnOnlyToggle.isOn = m_OwnOnly = isOn;
        m_ToggleCallBackSwitch = true;
    }

    //响应上部标签装扮位置改变
    void OnTabSelected(int selectedIndex)
    {
        // Choosing any tab other than m_OwnIndex also turns own-only off silently, so normal tabs
        // list unfiltered items. The selected index is stored before RefreshPageData, and the page
        // is rebuilt with a jump to the first new or worn item.
        int selectedID = 0;

        if (selectedIndex == m_OwnIndex)
        {
            selectedID = m_TabInfos[m_OwnIndex].ID;
        }
        else
        {
            selectedID = m_TabInfos[selectedIndex].ID;
            ForceSetToggleValue(false);
        }

        m_NowSelectedTabIndex = selectedIndex;
        RefreshPageData(selectedID);
        ResetPageUI(true);
    }

    //刷新部分或全部tab按钮的显示信息
    void RefreshTabUI(bool jumpToSelected = false)
    {
        // Updates each visible button's red point, new icon, owned/total progress, discontinue
        // countdown and greyed state for the current mode. Progress is found by building the full
        // item list for each group, so the cost grows with table size times tab count.
        int ownCount = 0;
        int totalCount = 0;
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            var pendantList = LocalResources.HangWidgetGroupTable;
            for (int i = 0; i < m_TabInfos.Count; i++)
            {
				// Group 203 buttons are skipped and keep whatever badges they had.
				if( m_TabInfos[i].ID == 203)
				{
					continue;
				}
                // This check skips tabs that have no button yet.
                if (i < m_UITabPage.m_Buttons.Count)
                {
                    //是否显示红点
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowRedPoint(LocalPlayerDatabase.CheckNewPendantInGroup(m_TabInfos[i].ID));
                    // 是否显示new图标//
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowNewPoint(m_TabInfos[i].ID == 201 && LocalDataCenter.NeedShowNewArrivalPendant);

                    // The group is looked up by ID again, because the tab info keeps only its
                    // name, priority and ID.
                    HangWidgetGroupTable widgetGroup = pendantList.Find(m_TabInfos[i].ID);
                    GetHangWidgetItemInfoList(widgetGroup, out ownCount, out totalCount);
                    //进度条显示
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().SetProgress(ownCount, totalCount);

                    // 检查是否有即将过期的 需要显示//
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().SetDiscontinueTime(false, 0);
                    // The countdown is shown only when the pendant down-activity targets this
                    // group and its time window is active. The reset call just before it stops a
                    // reused button from keeping another group's countdown.
                    if (LocalPlayerDatabase.PendantDownActivityInfo != null
                        && LocalPlayerDatabase.PendantDownActivityInfo.groupID == widgetGroup.Id
                    	&& LocalPlayerDatabase.IsDuringActivity(LocalPlayerDatabase.Settings.pendantDownActivityTime))
                    {
                        m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().SetDiscontinueTime(true, widgetGroup.DownFrameTime);
                    }

                    // 过期的装扮需要灰掉 //
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowOut(widgetGroup.DownFrameTime >= 0 && widgetGroup.DownFrameTime < UtcTimeStamp.Now);
                }
            }
        }
        // Ornament red points are chosen by tab position (0, 1, 2) for the selected skin. Ornament
        // tabs never show the new icon or the greyed state.
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            var ornamentList = LocalResources.OrnamentGroupTable;
            for (int i = 0; i < m_TabInfos.Count; i++)
            {

                if (i < m_UITabPage.m_Buttons.Count)
                {
                    //是否显示红点
                    if (i == 0) { m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowRedPoint(LocalPlayerDatabase.CheckNewOrnamentForSkin(GarderobeUI.m_NowSelectingSkinID)); }
                    if (i == 1) { m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowRedPoint(LocalPlayerDatabase.CheckNewWingsForSkin(GarderobeUI.m_NowSelectingSkinID)); }
                    if (i == 2) { m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowRedPoint(LocalPlayerDatabase.CheckNewTailPipeForSkin(GarderobeUI.m_NowSelectingSkinID)); }

                    // 是否显示new图标//
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowNewPoint(false);

                    OrnamentGroupTable ornamentGroupTable = ornamentList.Find(m_TabInfos[i].ID);
                    GetOrnamentItemInfoList(ornamentGroupTable, out ownCount, out totalCount);
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().SetProgress(ownCount, totalCount);
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().ShowOut(false);

                    // 检查是否有即将过期的 需要显示//
                    m_UITabPage.m_Buttons[i].GetComponent<AdornmentStoreTabItem>().SetDiscontinueTime(false, 0);
                }
            }
        }

        // jump to selected
        if (jumpToSelected && GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            // Only the pendant strip is scrolled to the selected tab.
            m_TabUIScrollRect.ScrollToItem(m_NowSelectedTabIndex, false, false);
        }
    }

    void ClearPageItems()
    {
        // Clears the items and the end flag, and moves the content back to the top, so a new list
        // does not open at the old scroll position.
        m_UIDataScrollView.ClearItems();
        m_UIDataScrollView.HasReachedEnd = false;
        if (m_PageContentRect != null)
        {
            m_PageContentRect.anchoredPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// 根据装扮群ID和页标签索引获得可显示的装饰品信息在装饰品页的显示数据
    /// </summary>
    /// <param name="groupTableInfo">装饰品组表数据</param>
    /// <param name="ownCount">该类别下拥有的装饰物计数</param>
    /// <param name="totalCount">该类别下总体的装饰物计数</param>
    /// <returns>数据列表</returns>
    List<AdornmentStorePageItemInfo> GetHangWidgetItemInfoList(HangWidgetGroupTable groupTableInfo, out int ownCount, out int totalCount)
    {
        // Builds one page item per pendant that has started and can be shown, and counts owned and
        // total items. totalCount starts at the group's HangWidgetCount. Each widget goes through
        // four separate checks, not an else-chain, and each check that passes builds and counts
        // its own item. m_OwnOnly limits which items are added; when it is on, 203 membership also
        // depends on ownership.
        ownCount = 0;
        totalCount = groupTableInfo.HangWidgetCount;

        int usingGroupID = groupTableInfo.Id;
        List<AdornmentStorePageItemInfo> itemList = new List<AdornmentStorePageItemInfo>();

        var widgetList = LocalResources.HangWidgetTable;
        for (int i = 0; i < widgetList.Count; i++)
        {
            // Pendants whose start time is in the future, or whose IsCanShow is 0, never appear or
            // count in any group.
            if (widgetList[i].StartTimeStamp > UtcTimeStamp.Now
                || widgetList[i].IsCanShow == 0)
            {
                continue;
            }

            // For group 201, only pendants that LocalPlayerDatabase.IsNewPendant marks are taken.
            // Each one adds to both owned and total.
            if (usingGroupID == 201 && LocalPlayerDatabase.IsNewPendant(widgetList[i].Id))
            {
                AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(widgetList[i]);
                if (item.isOwn)
                {
                    ownCount++;
                }
                totalCount += 1;
                if (m_OwnOnly && item.isOwn)
                {
                    itemList.Add(item);
                }
                else if (!m_OwnOnly)
                {
                    itemList.Add(item);
                }
            }

            // Group 202 takes every shown pendant and adds each to the total on top of
            // HangWidgetCount.
            if (groupTableInfo.Id == 202)
            {
                AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(widgetList[i]);
                if (item.isOwn)
                {
                    ownCount++;
                }
                totalCount += 1;

                if (m_OwnOnly && item.isOwn)
                {
                    itemList.Add(item);
                }
                else if (!m_OwnOnly)
                {
                    itemList.Add(item);
                }
            }

            // Group 203 lists and counts only owned pendants, whatever the own-only flag says.
            if (groupTableInfo.Id == 203)
            {
                AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(widgetList[i]);
                if (item.isOwn)
                {
                    ownCount++;
                    totalCount += 1;
                }
                if (item.isOwn)
                {
                    itemList.Add(item);
                }
            }

            // For an ordinary group, members add only to the owned count. Their total comes from
            // HangWidgetCount.
            if (widgetList[i].HangWidgetGroupID == usingGroupID)
            {
                AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(widgetList[i]);
                if (item.isOwn)
                {
                    ownCount++;
                }
                if (m_OwnOnly && item.isOwn)
                {
                    itemList.Add(item);
                }
                else if (!m_OwnOnly)
                {
                    itemList.Add(item);
                }
            }
        }
        // New pendants come first, then the rest by ascending Priority (see myComparerPage).
        itemList.Sort(new myComparerPage());

        // 添加补位对象
        if (itemList.Count < groupTableInfo.HangWidgetCount && !m_OwnOnly)
        {
            var restCount = itemList.Count;
            for (int i = 0; i < groupTableInfo.HangWidgetCount - restCount; i++)
            {
                AdornmentStorePageItemInfo item = new AdornmentStorePageItemInfo();
                item.itemID = 0;
                itemList.Add(item);
            }
        }

        return itemList;
    }

	/// <summary>
	/// 根据装扮群ID和皮肤ID获得可显示的装饰品信息在装饰品页的显示数据
	/// </summary>
	/// <param name="groupTableInfo">装饰品组表数据</param>
	/// <param name="ownCount">该类别下拥有的装饰物计数</param>
    /// <param name="totalCount">该类别下总体的装饰物计数</param>
    /// <returns>数据列表</returns>
    List<AdornmentStorePageItemInfo> GetOrnamentItemInfoList(OrnamentGroupTable groupTableInfo, out int ownCount, out int totalCount)
    {
        // Group IDs 1, 2 and 3 pick the decoration, wings and tail-pipe tables, and only rows for
        // the selected skin are kept. Any other ID returns an empty list with both counts 0.
        // Unlike the pendant builder, this one adds no fillers.
        ownCount = 0;
        totalCount = 0;

        int usingGroupID = groupTableInfo.Id;
        List<AdornmentStorePageItemInfo> itemList = new List<AdornmentStorePageItemInfo>();
        switch (usingGroupID)
        {
            case 1:
                var orrnamentList = LocalResources.DecorationTable;
                for (int i = 0; i < orrnamentList.Count; i++)
                {
                    // Ornaments belong to one skin, so a skin change needs this list rebuilt
                    // (OnSkinButtonClick does that).
                    if (orrnamentList[i].SkinID != GarderobeUI.m_NowSelectingSkinID)
                    {
                        continue;
                    }

                    AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(orrnamentList[i]);
                    if (item.isOwn)
                    {
                        ownCount++;
                    }
                    totalCount += 1;

                    if (m_OwnOnly && item.isOwn)
                    {
                        itemList.Add(item);
                    }
                    else if (!m_OwnOnly)
                    {
                        itemList.Add(item);
                    }
                }
                break;
            case 2:
                var wingsTable = LocalResources.m_WingsTable;
                for (int i = 0; i < wingsTable.Count; i++)
                {
                    if (wingsTable[i].SkinID != GarderobeUI.m_NowSelectingSkinID)
                    {
                        continue;
                    }

                    AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(wingsTable[i]);
                    if (item.isOwn)
                    {
                        ownCount++;
                    }
                    totalCount += 1;

                    if (m_OwnOnly && item.isOwn)
                    {
                        itemList.Add(item);
                    }
                    else if (!m_OwnOnly)
                    {
                        itemList.Add(item);
                    }
                }
                break;
            case 3:
                var tailPipeTable = LocalResources.m_TailPipeTable;
                for (int i = 0; i < tailPipeTable.Count; i++)
                {
                    if (tailPipeTable[i].SkinID != GarderobeUI.m_NowSelectingSkinID)
                    {
                        continue;
                    }

                    AdornmentStorePageItemInfo item = GetAdornmentStorePageItemInfo(tailPipeTable[i]);
                    if (item.isOwn)
                    {
                        ownCount++;
                    }
                    totalCount += 1;

                    if (m_OwnOnly && item.isOwn)
                    {
                        itemList.Add(item);
                    }
                    else if (!m_OwnOnly)
                    {
                        itemList.Add(item);
                    }
                }
                break;
        }

        itemList.Sort(new myComparerPage());

        return itemList;
    }

    /// <summary>
    /// Sorts tabs by ascending showPriority. List.Sort is not stable, so tabs with equal priority
    /// may come in any order.
    /// </summary>
    public class myComparerTab : IComparer<AdornmentStoreTabInfo>
    {
        public int Compare(AdornmentStoreTabInfo x, AdornmentStoreTabInfo y)
        {
            return x.showPriority.CompareTo(y.showPriority);
        }
    }

    /// <summary>
    /// Puts new items before old ones, then orders by ascending priority. For example, an old item
    /// with priority 1 sorts after a new item with priority 9. Two new items compare equal whatever
    /// their priority.
    /// </summary>
    public class myComparerPage : IComparer<AdornmentStorePageItemInfo>
    {
        public int Compare(AdornmentStorePageItemInfo x, AdornmentStorePageItemInfo y)
        {
            if (x.isNew) return y.isNew ? 0 : -1;
            if (y.isNew) return 1;
            return x.priority.CompareTo(y.priority);
        }
    }


    /// <summary>
    /// 获得属性数据。
    /// </summary>
    /// <returns></returns>
    public static AdornmentStorePageItemInfo GetAdornmentStorePageItemInfo(HangWidgetInfo tableInfo)
    {
        // Finds ownership with a linear scan of the player's pendants. The loop does not stop at a
        // match, so if the same ID appears twice, the last record supplies the expiry and skill.
        int id = tableInfo.Id;
        AdornmentStorePageItemInfo item = new AdornmentStorePageItemInfo();
        GameMessages.PendantInfo pendantInfo = null;
        item.isOwn = false;
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.pendants.Length; i++)
        {
            if (LocalPlayerDatabase.PlayerInfo.pendants[i].pendantID == id)
            {
                item.isOwn = true;
                pendantInfo = LocalPlayerDatabase.PlayerInfo.pendants[i];
            }
        }

        // An item counts as new while less than 1209600 timestamp units have passed since its
        // start. Items with a future start never get here, because the list builder filters them
        // out.
        item.isNew = UtcTimeStamp.Now - tableInfo.StartTimeStamp < 1209600;
        item.quality = tableInfo.Quality;

        item.expirationTimeLeft = 0;
        item.isNewGet = false;
        if (item.isOwn)
        {
            // Only owned items have a record, so expiry and the new-get check (keyed by ID and the
            // owned record's skillID) are read only when isOwn is true.
            item.expirationTimeLeft = pendantInfo.expiredTimeLeft;
            item.isNewGet = LocalPlayerDatabase.CheckNewPendant(id, pendantInfo.skillID);
        }
        item.adornmentType = AdornmentType.Pendant;

        item.priority = tableInfo.Priority;
        item.itemID = id;
        return item;
    }

    /// <summary>
    /// 获得属性数据。
    /// </summary>
    /// <returns></returns>
    public static AdornmentStorePageItemInfo GetAdornmentStorePageItemInfo(DecorationInfo tableInfo)
    {
        // Decorations have no new window, quality or expiry. isNew is always false, so they sort
        // by ShowPriority alone. isNewGet is read even for items the player does not own.
        int id = tableInfo.Id;
        AdornmentStorePageItemInfo item = new AdornmentStorePageItemInfo();
        item.isOwn = false;
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.ornaments.Length; i++)
        {
            if (LocalPlayerDatabase.PlayerInfo.ornaments[i].ornamentID == id)
            {
                item.isOwn = true;
            }
        }

        item.isNew = false;

        item.quality = 0;
        item.expirationTimeLeft = -1;
        item.adornmentType = AdornmentType.Decoration;

        item.priority = tableInfo.ShowPriority;
        item.itemID = id;
        item.isNewGet = LocalPlayerDatabase.CheckNewOrnament(id);
        return item;
    }

    /// <summary>
    /// 获得属性数据。
    /// </summary>
    /// <returns></returns>
    public static AdornmentStorePageItemInfo GetAdornmentStorePageItemInfo(WingsInfo tableInfo)
    {
        // Built the same way as decorations, but quality and priority come from the wings row.
        int id = tableInfo.Id;
        AdornmentStorePageItemInfo item = new AdornmentStorePageItemInfo();
        item.isOwn = false;
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.wings.Length; i++)
        {
            if (LocalPlayerDatabase.PlayerInfo.wings[i].wingsID == id)
            {
                item.isOwn = true;
            }
        }

        item.isNew = false;

        item.quality = tableInfo.Quality;
        item.expirationTimeLeft = -1;
        item.adornmentType = AdornmentType.Wing;

        item.priority = tableInfo.Priority;
        item.itemID = id;
        item.isNewGet = LocalPlayerDatabase.CheckNewWings(id);

        return item;
    }

    /// <summary>
    /// 获得属性数据。
    /// </summary>
    /// <returns></returns>
    public static AdornmentStorePageItemInfo GetAdornmentStorePageItemInfo(TailPipeInfo tableInfo)
    {
        // Built like wings, from the tail-pipe row and the player's tailPipes array.
        int id = tableInfo.Id;
        AdornmentStorePageItemInfo item = new AdornmentStorePageItemInfo();
        item.isOwn = false;
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.tailPipes.Length; i++)
        {
            if (LocalPlayerDatabase.PlayerInfo.tailPipes[i].tailPipeID == id)
            {
                item.isOwn = true;
            }
        }

        item.isNew = false;

        item.quality = tableInfo.Quality;
        item.expirationTimeLeft = -1;
        item.adornmentType = AdornmentType.TailPipe;

        item.priority = tableInfo.Priority;
        item.itemID = id;
        item.isNewGet = LocalPlayerDatabase.CheckNewPailPipe(id);
        return item;
    }

    #endregion

    #region 预览界面 与 按钮状态

    /// <summary>
    /// Loads the equipped adornments saved for the selected skin and makes each selected ID equal
    /// its using ID, so the try-on mark clears. With no saved relation everything becomes 0. A
    /// saved pendant that IsPendantCanUse rejects is treated as none.
    /// </summary>
    public void ResetSlitherInfo()
    {
        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromPlayerInfo(GarderobeUI.m_NowSelectingSkinID);
        if (skinRelation == null)
        {
            m_NowSelectedPendantID = m_NowUsingPendantID = 0;
            m_NowSelectedDecorationID = m_NowUsingDecorationID = 0;
            m_NowSelectedWingID = m_NowUsingWingID = 0;
            m_NowSelectedTailPipeID = m_NowUsingTailPipeID = 0;
        }
        else
        {
            if (LocalPlayerDatabase.IsPendantCanUse(skinRelation.pendantID))
            {
                m_NowSelectedPendantID = m_NowUsingPendantID = skinRelation.pendantID;
            }
            else
            {
                m_NowSelectedPendantID = m_NowUsingPendantID = 0;
            }

            m_NowSelectedDecorationID = m_NowUsingDecorationID = skinRelation.ornamentID;
            m_NowSelectedWingID = m_NowUsingWingID = skinRelation.wingsID;
            m_NowSelectedTailPipeID = m_NowUsingTailPipeID = skinRelation.tailPipeID;
        }
    }

    /// <summary>
    /// Redraws the preview for the selected skin. For each slot a selected ID of 0 falls back to
    /// the worn one; for example, selected wing 0 with worn wing 5 shows wing 5. It also sets the
    /// name colour and effect for the quality, the try-on mark and the compose button.
    /// </summary>
    public void RefreshPreview()
    {
        // The store key is skinID*10+4. For example, skin 12 looks up entry 124.
        m_SkinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(GarderobeUI.m_NowSelectingSkinID * 10 + 4);
        m_SkinInfo = LocalResources.SkinTable.Get(GarderobeUI.m_NowSelectingSkinID);

        m_SlitherPreview.SetSkinID(GarderobeUI.m_NowSelectingSkinID, m_PreviewSlitherTime);

        m_SlitherPreview.SlitherBody.SetHangWidget(m_NowSelectedPendantID == 0 ? m_NowUsingPendantID : m_NowSelectedPendantID);
        m_SlitherPreview.SlitherBody.SetDecorationID(m_NowSelectedDecorationID == 0 ? m_NowUsingDecorationID : m_NowSelectedDecorationID);
        m_SlitherPreview.SlitherBody.SetTailPipeID(m_NowSelectedTailPipeID == 0 ? m_NowUsingTailPipeID : m_NowSelectedTailPipeID);
        m_SlitherPreview.SlitherBody.SetWingsID(m_NowSelectedWingID == 0 ? m_NowUsingWingID : m_NowSelectedWingID);

        m_SkinName.text = m_SkinInfo.Name;
        m_SkinNameBgStatus.State = m_SkinInfo.Quality;
        // Only qualities 0 to 3 set a colour. Any other value keeps the colour from the previous
        // skin.
        switch (m_SkinInfo.Quality)
        {
            case 0:
                m_SkinName.color = LocalDataCenter.QUALITY_COLOR_GREEN;
                break;
            case 1:
                m_SkinName.color = LocalDataCenter.QUALITY_COLOR_BLUE;
                break;
            case 2:
                m_SkinName.color = LocalDataCenter.QUALITY_COLOR_PURPLE;
                break;
            case 3:
                m_SkinName.color = LocalDataCenter.QUALITY_COLOR_ORANGE;
                break;
        }

        m_OrangeSkinEff.SetActive(false);
        m_PurpleSkinEff.SetActive(false);

        if (m_SkinInfo.Quality == 3)
        {
            m_OrangeSkinEff.SetActive(true);
        }
        else if (m_SkinInfo.Quality == 2)
        {
            m_PurpleSkinEff.SetActive(true);
        }

        RefreshSlitherState();

		// The try-on mark shows when any slot has a nonzero selection that differs from what is
		// worn.
		m_TryingMark.SetActive (false);
		if (m_NowSelectedPendantID != 0 && m_NowUsingPendantID != m_NowSelectedPendantID) {
			m_TryingMark.SetActive (true);
		}
		if (m_NowSelectedDecorationID != 0 && m_NowUsingDecorationID != m_NowSelectedDecorationID) {
			m_TryingMark.SetActive (true);
		}
		if (m_NowSelectedTailPipeID != 0 && m_NowUsingTailPipeID != m_NowSelectedTailPipeID) {
			m_TryingMark.SetActive (true);
		}
		if (m_NowSelectedWingID != 0 && m_NowUsingWingID != m_NowSelectedWingID) {
			m_TryingMark.SetActive (true);
		}

        // The compose state and click handler come from the skin buttons helper, for the selected
        // skin.
        m_SlitherPreview.SetComposeBtnStatu(m_WardrobeSkinButtons.GetComposeStatus(GarderobeUI.m_NowSelectingSkinID), m_WardrobeSkinButtons.OnComposeClickedCallback);
    }

    /// <summary>
    /// Sets the preview badge: state 2 for the skin being worn, state 1 for an owned skin with a
    /// use button, and state 0 for a skin the player lacks, with piece progress. The badge is
    /// hidden while the preview object is inactive. The detail button is always turned off here.
    /// </summary>
    private void RefreshSlitherState()
    {
        if (m_SlitherPreview.m_State != null)
        {
            if (!m_SlitherPreview.gameObject.activeSelf)
            {
                m_SlitherPreview.m_State.gameObject.SetActive(false);
            }
            else
            {
                if (LocalPlayerDatabase.PlayerInfo.currentSkin.skinID == GarderobeUI.m_NowSelectingSkinID)
                {
                    m_SlitherPreview.m_State.gameObject.SetActive(true);
                    m_SlitherPreview.m_State.State = 2;
                }
                else
                {
                    if (LocalPlayerDatabase.IsSkinOwned(GarderobeUI.m_NowSelectingSkinID))
                    {
                        m_SlitherPreview.m_State.gameObject.SetActive(true);
                        m_SlitherPreview.m_State.State = 1;
                        // The use button changes skin, then on the callback re-runs this method so
                        // the badge becomes state 2, and plays the use sound and effect.
                        m_SlitherPreview.SetUseBtnStatu(true, delegate
                        {
                            LocalPlayerDatabase.ChangeSkin(GarderobeUI.m_NowSelectingSkinID, delegate
                            {
                                RefreshSlitherState();
                                SoundManager.PlayOnce(m_UsingSound);
                                Instantiate(m_UsingFX, m_SlitherFXTransform);
                            });
                        });
                    }
                    else
                    {
                        GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(GarderobeUI.m_NowSelectingSkinID);
                        // With no piece record the progress shows 0. The required count comes from
                        // the store entry loaded in RefreshPreview.
                        m_SlitherPreview.SetSkinPieceProgress(skinPieceInfo != null ? skinPieceInfo.pieceNum : 0, m_SkinStoreItemInfo.needPiece);
                        m_SlitherPreview.m_State.gameObject.SetActive(true);
                        m_SlitherPreview.m_State.State = 0;
                    }
                }
            }
        }

        m_SlitherPreview.SetDetailBtnStatu(false, null);
    }
    #endregion

    #region 下拉选择按钮。
    //初始化下拉菜单（必须从皮肤、道具表里初始化，不能从居所里初始化）
    public void InitDropItem()
    {
        // Fills the dropdown from the residence table sorted by descending ShowPriority, skipping
        // residences in down-frame, and selects the residence of the selected skin. The sort
        // changes the order of LocalResources.ResidenceTable itself. curIndex counts only added
        // options: if the skin's residence is the third kept option, the value is 2. If it was
        // skipped, the value is 0.
        m_Dropdown.ClearOptions();
        m_ResidenceInfoList.Clear();

        List<Dropdown.OptionData> data = new List<Dropdown.OptionData>();
        var residenceList = LocalResources.ResidenceTable;
        residenceList.Sort(new myComparerResidenceInfo());
        int index = 0;
        int curIndex = 0;
        for (int i = 0; i < residenceList.Count; i++)
        {
            if (LocalPlayerDatabase.InDownFrame(residenceList[i].Id))
            {
                continue;
            }
            data.Add(new Dropdown.OptionData(residenceList[i].Name));
            m_ResidenceInfoList.Add(residenceList[i]);
            // The residence of the selected skin is looked up again on every pass of the loop.
            if (GetResidenceInfo(GarderobeUI.m_NowSelectingSkinID).Id == residenceList[i].Id)
            {
                curIndex = index;
            }
            index++;
        }
        m_Dropdown.options = data;
        // m_Dropdown.options and m_ResidenceInfoList are filled in the same loop, so the value
        // indexes both.
        m_Dropdown.value = curIndex;
        RefreshDropDownRedPoint();
    }

    /// <summary>
    /// The dropdown adds a ScrollRect child while its list is open. Catching the moment it appears
    /// runs the option red-point refresh once per opening. It only acts in ornament mode.
    /// </summary>
    private void TryRefreshDropdownRedPoint()
    {
        if (GarderobeUI.Instance.m_NowSelecting != GarderobeTabIndex.Ornament)
            return;

        var inst = m_Dropdown.GetComponentInChildren<ScrollRect>(false);
        if (!m_DropDownInstFound && inst != null)
        {
            m_DropDownInstFound = true;
            OnRefreshDropdownRedPoint(inst);
        }
        else if (m_DropDownInstFound && inst == null)
        {
            m_DropDownInstFound = false;
        }
    }

    // OPTIONAL | Dropdown展开时，动态根据居所装扮红点情况切换红点及toggle显示
    void OnRefreshDropdownRedPoint(ScrollRect scrollRect)
    {
        // Only turns on the red points of residences with new ornaments. It never turns any off,
        // and it lights the main red point when the current value has one.
        if (scrollRect != null)
        {
            for (int i = 0; i < m_ResidenceInfoList.Count; i++)
            {
                // inst container has a blank element
                if (i < scrollRect.content.childCount)
                {
                    var child = scrollRect.content.GetChild(i + 1);
                    if (child != null)
                    {
                        if (LocalPlayerDatabase.CheckNewOrnamentForResidence(m_ResidenceInfoList[i].Id))
                        {
                            var redPoint = child.GetComponentInChildren<RedPointScript>(true);
                            if (redPoint != null)
                            {
                                redPoint.gameObject.SetActive(true);
                                if (m_Dropdown.value == i)
                                {
                                    m_DropDownRedPoint.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // 根据下拉菜单上所有选项红点情况刷新dropdown红点
    void RefreshDropDownRedPoint()
    {
        // Hidden by default. Outside ornament mode it stays hidden. Otherwise any residence with a
        // new ornament turns it on.
        m_DropDownRedPoint.SetActive(false);
        if (GarderobeUI.Instance.m_NowSelecting != GarderobeTabIndex.Ornament)
            return;

        for (int i = 0; i < m_ResidenceInfoList.Count; i++)
        {
            var info = m_ResidenceInfoList[i];
            if (info != null && m_DropDownRedPoint != null && LocalPlayerDatabase.CheckNewOrnamentForResidence(info.Id))
            {
                m_DropDownRedPoint.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// After the residence changes, the skin list, red point and background are refreshed, and the
    /// first skin of the new residence is selected. An empty residence keeps the previous skin.
    /// </summary>
    public void OnDropItemResidenceChange()
    {
        RefreshSkinList();
        RefreshDropDownRedPoint();
        RefreshBackGround();

        List<int> list = GetResidenceSkins(m_ResidenceInfoList[m_Dropdown.value].Id);
        if (list.Count > 0)
        {
            OnSkinButtonClick(list[0]);
        }
    }

    void RefreshBackGround()
    {
        // Passes the residence's ResidenceBg plus one. For example, 2 becomes 3.
        ChangeBackGround.Inst.ChangeResidentBackGround(m_ResidenceInfoList[m_Dropdown.value].ResidenceBg + 1, false);
    }

    ResidenceInfo GetResidenceInfo(int skinID)
    {
        return LocalPlayerDatabase.FindResidenceInfoOfSkin(skinID);
    }

    /// <summary>
    /// Collects skin IDs whose ResidenceID matches. For residence 99, only skins that are owned or
    /// have at least one piece are kept. The list is ordered by store position.
    /// </summary>
    List<int> GetResidenceSkins(int residenceID)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < LocalResources.SkinTable.Count; i++)
        {
            if (LocalResources.SkinTable[i].ResidenceID == residenceID)
            {
                if (residenceID != 99) // 全局皮肤只添加拥有或有碎片的
                {
                    list.Add(LocalResources.SkinTable[i].Id);
                }
                else if (LocalPlayerDatabase.IsSkinOwned(LocalResources.SkinTable[i].Id) || LocalPlayerDatabase.IsSkinHaveAnyPiece(LocalResources.SkinTable[i].Id))
                {
                    list.Add(LocalResources.SkinTable[i].Id);
                }
            }
        }

        list.Sort(SortSkinsID);

        return list;
    }
    /// <summary>
    /// Maps each skin to its skin drop item, then to the store row with that item's ID, and
    /// compares their pos ascending. A skin with no drop item or store row has nothing to compare
    /// here.
    /// </summary>
    int SortSkinsID(int x, int y)
    {
        int x_ItemID = LocalPlayerDatabase.FindDropItemFromTypeId(x, DropItemType.Skin).Id;
        int y_ItemID = LocalPlayerDatabase.FindDropItemFromTypeId(y, DropItemType.Skin).Id;
        return LocalResources.StoreTable.Find(p => p.id == x_ItemID).pos.CompareTo(LocalResources.StoreTable.Find(p => p.id == y_ItemID).pos);
    }

    void RefreshSkinList()
    {
        // Reads the current dropdown value, so it needs InitDropItem to have filled
        // m_ResidenceInfoList first.
        List<int> list = GetResidenceSkins(m_ResidenceInfoList[m_Dropdown.value].Id);
        // Pooled entries are hidden first. The loop adds one more pooled object only when the list
        // is longer than the pool, then fills and shows one per skin.
        for (int i = 0; i < m_UIBlockBatching.m_ActiveObjects.Count; i++)
        {
            m_UIBlockBatching.m_ActiveObjects[i].SetActive(false);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= m_UIBlockBatching.m_ActiveObjects.Count)
            {
                m_UIBlockBatching.AddRange(1, m_AdornmentSkinItem.gameObject);
            }
            m_UIBlockBatching.m_ActiveObjects[i].GetComponent<AdornmentSkinItem>().SetInfo(list[i]);
            m_UIBlockBatching.m_ActiveObjects[i].SetActive(true);
            m_UIBlockBatching.m_ActiveObjects[i].GetComponent<AdornmentSkinItem>().m_OnClick = OnSkinButtonClick;
        }
    }

    void OnSkinButtonClick(int skinID)
    {
        // Does nothing until tabs exist, because the page refresh below indexes m_TabInfos.
        if (m_TabInfos.Count <= 0 || m_TabInfos[0] == null)
        {
            return;
        }

        // The skin is set before any rebuild, because ornament lists and red points filter by the
        // selected skin.
        GarderobeUI.m_NowSelectingSkinID = skinID;

        // The selected pendant is saved because ResetSlitherInfo overwrites it. In pendant mode it
        // is put back afterwards, so the pendant being tried on stays on the new skin.
        int selectedPendant = m_NowSelectedPendantID;

        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            // Ornament items depend on the skin, so the current tab's data is rebuilt. In pendant
            // mode only the surrounding UI is repainted.
            RefreshPageData(m_TabInfos[m_NowSelectedTabIndex].ID);
        }
        if(GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            RefreshPage();
        }
        else
        {
            ResetPageUI(true);
        }
            
        ResetSlitherInfo();
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
        {
            m_NowSelectedPendantID = selectedPendant;
        }
        RefreshPreview();
    }

    #endregion

    // 显示预览界面
    public void OnPreviewButtonClick()
    {
        // Needs a pendant, either tried on or worn. Otherwise it shows a tip and opens no popup.
        if (m_NowSelectedPendantID == 0 && m_NowUsingPendantID == 0)
        {
            UILobby.Current.ShowTips(Localization.AdornmentPleaseSelectPendant);
            return;
        }

        int id = m_NowSelectedPendantID == 0 ? m_NowUsingPendantID : m_NowSelectedPendantID;

        UILobby.Current.Popup(m_PreviewUI);
        // The pendant falls back to the worn one, but the decoration, wing and tail-pipe IDs are
        // passed as selected, including 0.
        UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().PreviewSkill(0, GarderobeUI.m_NowSelectingSkinID, id, m_NowSelectedDecorationID, m_NowSelectedWingID, m_NowSelectedTailPipeID);
        UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().SetState(GameMessages.WardrobePreviewState.AdornmentStore);
    }

    /// <summary>
    /// Sorts residences by descending ShowPriority, so the highest priority comes first in the
    /// dropdown.
    /// </summary>
    public class myComparerResidenceInfo : IComparer<ResidenceInfo>
    {
        public int Compare(ResidenceInfo x, ResidenceInfo y)
        {
            return y.ShowPriority.CompareTo(x.ShowPriority);
        }
    }
}
