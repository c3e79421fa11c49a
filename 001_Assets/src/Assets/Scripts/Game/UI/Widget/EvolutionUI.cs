/*
 * Drives the skin evolution screen: a list of evolvable skins, a preview of the selected skin with
 * its accessories, its evolution milestones and the level-up cost panel. OnEnable builds the skin
 * list and picks a skin. UpdateSkinInfo then feeds the preview, SetSkinEvolutions and
 * UpdateSnakeData, and list items call UpdateSkinInfo again when clicked. A level-up, direct or
 * through the confirm popup, returns to OnSkinLevelUpperChanged, which updates the list items and
 * milestones and then redraws the stats with animation. The selected id is static, so
 * SetShowSkinID can choose it before the page opens, and OnExitUI clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Slither;

public class EvolutionUI : UIEventListener
{
    /// <summary>
    /// Sort record for the skin list. SetSkins fills only skinId, level and showPriority, and
    /// CompareSkin reads only showPriority and skinId.
    /// </summary>
    public class SkinLevelInfo
    {
        public int skinId;
        public int level;
        public int showPriority;
        public int quality;
        public int ownPiece;
    }

    public QualityFrame m_SkinQuality;
    public Text m_EnterLengthText;
    public Text m_RespawnLengthText;
    public UINumberGrow m_AddEnterLengthText;
    public UINumberGrow m_AddRespawnLengthText;
    public Text m_LevelText;
    public Text m_PieceText;
    public Text m_PriceText;
    public Image m_ProgressBar;
    public UIScrollRect m_Scrollview;
    public SkinLevelItem m_SkinLevelItemPrefab;
    public UIBlockBatching m_SkinsBatching;
    public ActivePointItem m_ActivePointItemPrefab;
    public UIBlockBatching m_ActiveBatching;
    public GameObject m_LevelUpperCanFx;
    public GameObject m_LevelUpperSpecialFx;
    public GameObject m_LevelUppernNormalFx;
    public GameObject m_SnakeEvoltionFx;
    public GameObject m_EnterLengthGrowFx;
    public GameObject m_RespawnLengthGrowFx;
    public AudioItem m_EvolutionSound;
    public AudioItem m_LevelUpperSound;
    public DynamicPrefab m_SlitherPreviewPrefab;
    public Transform m_SlitherPreviewTransform;
    private SlitherPreview m_SlitherPreview;
    /// <summary>
    /// Static, so the choice persists while the page is disabled and SetShowSkinID can set it from
    /// outside. A value of 0 means no choice yet, and OnEnable then picks one.
    /// </summary>
    static int m_SkinID = 0;
    /// <summary>
    /// Accessory ids currently drawn on the preview. They are loaded from the skin relation or
    /// replaced by UpdateEvolutionPreview, and are all 0 for an unowned skin.
    /// </summary>
    int m_HangWidgetID;
    int m_DecorationID;
    int m_WingsID;
    int m_TailPipeID;
    GameMessages.SkinRelation m_SkinRelation;
    /// <summary>
    /// Seconds of preview animation, passed to SetSkinID every frame and by the refresh methods.
    /// Nothing here resets it.
    /// </summary>
    float m_PreviewAnimatingTime;
    private List<SkinLevelItem> m_SkinLevelList = new List<SkinLevelItem>();
    private List<ActivePointItem> m_ActivePointList = new List<ActivePointItem>();

    public UIPage m_GiftBagUI;
    public UIPage m_LuckyToyUI;

    public UIStateItem m_ObtainState;
    public UIStateItem m_CostState;

    public Image m_PieceIcon;
    public GameObject m_CostCoinBtn;
    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;

    public UIPopup m_ConfirmEvolutionUI;

    /// <summary>
    /// Set by UpdateSnakeData when the skin's own pieces, or own plus universal pieces, cover the
    /// cost. OnLevelUpClick reads it to choose between sending the level-up and showing the
    /// shortage tip.
    /// </summary>
    bool m_CanLvUp;
    /// <summary>
    /// Evolution entry for the displayed skin's current level. It supplies the coin price and the
    /// tier's MaxLevel.
    /// </summary>
    EvolutionInfo m_EvolutionInfo;

    //暂时不能获取的皮肤
    List<int> notObtains = new List<int> { 12610, 12611, 12612 };

    public UIStateItem m_ProBarFXState;

    void Awake()
    {
        // The prefabs are only templates for UIBlockBatching.Arrange and for the grey copies in
        // SetSkins, so they are kept hidden themselves.
        m_SkinLevelItemPrefab.gameObject.SetActive(false);
        m_ActivePointItemPrefab.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_SlitherPreview != null)
        {
            m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime, 0, 0);
            m_PreviewAnimatingTime += Time.deltaTime;
        }
    }

    void InitializeSlitherPreview()
    {
        // The preview is instantiated on the first enable and reused on later ones.
        if (m_SlitherPreview == null)
        {
            GameObject go = GameObject.Instantiate(m_SlitherPreviewPrefab.gameObject);
            go.SetActive(true);
            go.transform.SetParent(m_SlitherPreviewTransform, false);
            m_SlitherPreview = go.GetComponent<SlitherPreview>();
        }
    }

    public void OnEnable()
    {
        // The preview must exist before UpdateSkinInfo, which calls into it directly.
        InitializeSlitherPreview();
        HideLevelUpEffect();
        HideEvolutionFx();

        // SetSkins runs before the fallback below because that fallback reads the first list
        // entry.
        SetSkins();
        if (m_SkinID == 0)
        {
            // The equipped skin is preferred. Otherwise the first sorted entry is used, which has
            // the lowest showPriority.
            if (EvolutionData.SupportEvolution(LocalPlayerDatabase.PlayerInfo.currentSkin.skinID))
            {
                m_SkinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
            }
            else
            {
                m_SkinID = m_SkinLevelList[0].m_SkinId;
            }
        }

        UpdateSkinInfo(m_SkinID);
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
        // Clearing the static id makes the next OnEnable choose the skin again.
        m_SkinID = 0;
    }

    public static void SetShowSkinID(int skinId)
    {
        // A skin that cannot evolve is replaced with a fixed default id.
        if (EvolutionData.SupportEvolution(skinId))
        {
            m_SkinID = skinId;
        }
        else
        {
            Debug.Log("身上的皮肤的支持进化才行,默认显示牙牙");
            m_SkinID = 10103;
        }
    }

    public void OnLevelUpClick()
    {
        if (m_CanLvUp)
        {
            // cost holds the player's current gold, and price holds the coin cost of this level.
            int cost = LocalPlayerDatabase.PlayerInfo.gold;
            int price = m_EvolutionInfo.CostCoins;

            Debug.Log(cost + "/" + price);
            if (ConfirmCtrl.Inst.IsGoldEnough(cost, price))
            {
                // On success, OnSkinLevelUpperChanged refreshes the list, the milestones and the
                // stats.
                LocalPlayerDatabase.LevelUpper(m_SkinID, 0, OnSkinLevelUpperChanged, null);
            }
        }
        else
        {
            UILobby.Current.ShowTips(string.Format(Localization.TipsPieceNotEnoughLvUpFormat, LocalResources.SkinTable.Find(m_SkinID).Name));

            // Deactivating and then reactivating the effect object on each tap restarts it before
            // state 1 is set.
            m_ProBarFXState.gameObject.SetActive(false);
            m_ProBarFXState.gameObject.SetActive(true);
            m_ProBarFXState.State = 1;
        }
    }

    public void OnComposeClick()
    {
        UILobby.Current.Popup(m_ConfirmEvolutionUI);
        // CurrentPopup is read right after Popup to reach the popup just opened. The same level-up
        // callback is passed on, so a confirmed evolution refreshes the page the same way as a
        // direct level-up.
        UILobby.Current.CurrentPopup().GetComponent<ConfirmEvolutionUI>().SetConfirmInfo(m_SkinID, m_EvolutionInfo, OnSkinLevelUpperChanged);
    }

    public void OnObtainClick()
    {
        // When recharge is not open, or the player has not recharged or is in the first promotion,
        // the lucky toy page opens. Any other first-charge status opens the gift bag page.
        if (LocalPlayerDatabase.Settings.rechargeStatus != (int)GameMessages.RechargeStatus.Open)
        {
            UILobby.Current.GoToPage(m_LuckyToyUI);
        }
        else
        {
            var status = LocalPlayerDatabase.PlayerInfo.firstChargeStatus;
            if (status == (int)GameMessages.RechargeFirstChargeStatus.NotRecharged
                || status == (int)GameMessages.RechargeFirstChargeStatus.FirstPromotion)
            {
               UILobby.Current.GoToPage(m_LuckyToyUI);
            }
            else
            {
                UILobby.Current.GoToPage(m_GiftBagUI);
            }
        }
    }

    void OnSkinLevelUpperChanged(GameMessages.HttpResponseLevelUpper msg)
    {
        SoundManager.PlayOnce(m_LevelUpperSound);
        Debug.Log(msg.skinID + "  Lv:" + msg.level);
        // Each list item and milestone compares the skin id itself, so only matching entries
        // change.
        foreach (var item in m_SkinLevelList)
        {
            item.OnLevelUpper(msg.skinID, msg.level);
        }

        foreach (var item in m_ActivePointList)
        {
            item.OnLevelUpper(msg.skinID, msg.level);
        }

        // grow set to true animates the stat numbers and plays the level-up effect.
        UpdateSnakeData(msg.skinID, msg.level, true);
    }

    void UpdateEvolutionPreview(int itemID, bool isDress)
    {
        Debug.Log("UpdateEvolutionPreview " + itemID + "/" + isDress);
        // itemID 0 resets the preview to the accessories stored for the skin. Any other id
        // replaces the one slot chosen by the drop item's type.
        if (itemID != 0)
        {
            DropItem item = LocalResources.DropItemTable.Find(itemID);
            GameMessages.LayoutBoxState boxState = GameMessages.LayoutBoxState.None;
            switch (item.Type)
            {
                case DropItemType.TailPipe:
                    m_TailPipeID = item.TypeId;
                    boxState = GameMessages.LayoutBoxState.TailPipe;
                    break;
                case DropItemType.Wings:
                    m_WingsID = item.TypeId;
                    boxState = GameMessages.LayoutBoxState.Wing;
                    break;
                case DropItemType.Decoration:
                    m_DecorationID = item.TypeId;
                    boxState = GameMessages.LayoutBoxState.Ornament;
                    break;
                case DropItemType.HangWidget:
                    m_HangWidgetID = item.TypeId;
                    boxState = GameMessages.LayoutBoxState.Pendant;
                    break;
                default:
                    // For an unknown type, no slot field changes and only log lines are written.
                    Debug.Log("boxState" + boxState);
                    Debug.Log("错误的物品类型" + item.Type);
                    break;
            }
            if (isDress)
            {
                // The dress change goes through LocalPlayerDatabase. Its callback refreshes assets
                // and re-reads the relation, so a later reset with itemID 0 shows the new outfit.
                LocalPlayerDatabase.ChangeDress(m_SkinID, item.TypeId, boxState, () =>
                {
                    LocalPlayerDatabase.RefreshAssetsInfo();
                    m_SkinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID);
                });
            }
        }
        else
        {
            m_SkinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID);
            m_DecorationID = m_SkinRelation.ornamentID;
            m_HangWidgetID = m_SkinRelation.pendantID;
            m_WingsID = m_SkinRelation.wingsID;
            m_TailPipeID = m_SkinRelation.tailPipeID;
        }

        // Both branches end by redrawing the preview from the four slot fields.
        m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime, 0, 0);
        m_SlitherPreview.SlitherBody.SetHangWidget(m_HangWidgetID);
        m_SlitherPreview.SlitherBody.SetDecorationID(m_DecorationID);
        m_SlitherPreview.SlitherBody.SetTailPipeID(m_TailPipeID);
        m_SlitherPreview.SlitherBody.SetWingsID(m_WingsID);
    }

    void SetSkins()
    {
        List<SkinLevelInfo> items = new List<SkinLevelInfo>();
        //从store表中获取优先级显示;
        foreach (var item in LocalPlayerDatabase.PlayerInfo.skinsOwned)
        {
            if (EvolutionData.SupportEvolution(item.skinID))
            {
                items.Add(new SkinLevelInfo()
                {
                    skinId = item.skinID,
                    level = item.level,
                    showPriority = LocalPlayerDatabase.FindSkinStoreItemInfo(item.skinID, StoreData.BuyForeverSec).showPriority
                });
            }
        }

        // Sorts by ascending showPriority, with ties broken by descending skinId. For example,
        // (priority 2, id 5), (1, 7) and (1, 9) sort as ids 9, 7, 5.
        items.Sort(CompareSkin);

        List<GameObject> items2 = m_SkinsBatching.Arrange(items.Count, m_SkinLevelItemPrefab.gameObject);

        m_SkinLevelList.Clear();
        // items2 is indexed in step with items, so the i-th arranged object shows the i-th sorted
        // skin.
        for (int i = 0; i < items2.Count; ++i)
        {
            SkinLevelItem item = items2[i].GetComponent<SkinLevelItem>();
            item.SetInfo(items[i].skinId, items[i].level, UpdateSkinInfo);
            m_SkinLevelList.Add(item);
        }

        //当时未获得的显示灰色
        for (int i = 0; i < notObtains.Count; i++)
        {
            // Each listed skin the player does not own is instantiated outside Arrange and
            // appended after the sorted skins, marked as not owned with level 0.
            if (!LocalPlayerDatabase.IsSkinOwned(notObtains[i]))
            {
                SkinLevelItem item2 = Instantiate(m_SkinLevelItemPrefab, m_SkinsBatching.transform, false);
                item2.gameObject.SetActive(true);
                item2.SetInfo(notObtains[i], 0, UpdateSkinInfo, false);
                m_SkinLevelList.Add(item2);
                items2.Add(item2.gameObject);
            }
        }
    }

    private int CompareSkin(SkinLevelInfo a, SkinLevelInfo b)
    {
        if (a.showPriority == b.showPriority)
        {
            // Negated, so equal priorities order by descending id.
            return -a.skinId.CompareTo(b.skinId);
        }
        else
        {
            return a.showPriority.CompareTo(b.showPriority);
        }
    }

    private void SetSkinEvolutions(int skinId)
    {
        // Stops any scroll movement before the milestone items are replaced.
        m_Scrollview.StopMovement();
        List<SkinEvolutionInfo> infos = new List<SkinEvolutionInfo>();
        infos.AddRange(EvolutionData.GetSkinEvolutionInfos(skinId));

        // Two closed placeholder milestones with SkinId 0 and levels 990 to 999 are appended after
        // the skin's real milestones.
        for (int i = 0; i < 2; ++i)
        {
            SkinEvolutionInfo info = new SkinEvolutionInfo();
            info.SkinId = 0;
            info.MinLevel = 990;
            info.MaxLevel = 999;
            info.CostCoins = 999999;
            info.CostPieces = 999999;
            info.IsOpen = false;
            infos.Add(info);
        }
        List<GameObject> items = m_ActiveBatching.Arrange(infos.Count, m_ActivePointItemPrefab.gameObject);

        m_ActivePointList.Clear();
        for (int i = 0; i < items.Count; ++i)
        {
            ActivePointItem item = items[i].GetComponent<ActivePointItem>();
            // Layout alternates by index parity (0, 1, 0, 1). The last entry hides its connecting
            // line because no entry follows it.
            item.SetInfo(infos[i], UpdateEvolutionPreview, ShowEvoltionFx, (ActivePointItem.LayoutType)(i % 2));
            m_ActivePointList.Add(item);
            if (i == items.Count - 1)
            {
                item.ShowConnectLine(false);
            }
        }
        ScrollToLastActivePoint();
    }

    void ScrollToLastActivePoint()
    {
        StartCoroutine(ScrollToItem());
    }

    IEnumerator ScrollToItem()
    {
        // Waits one frame after the items are arranged before scrolling.
        yield return 0;
        m_Scrollview.ScrollToItem(GetTargetItemIndex(), true, false);
    }

    /// <summary>
    /// Targets the item two places before the first locked milestone, clamped at 0. For example, a
    /// first lock at index 5 gives 3, and a first lock at index 1 gives -1, which becomes 0. With
    /// no locked item the result is 0.
    /// </summary>
    private int GetTargetItemIndex()
    {
        int item = 0;
        for (int i = 0; i < m_ActivePointList.Count; i++)
        {
            if (m_ActivePointList[i].Locked)
            {
                item = i - 2;
                break;
            }
        }
        if (item < 0)
        {
            item = 0;
        }
        return item;
    }

    void UpdateSnakeData(int skinId, int level, bool grow = false)
    {
        SkinInfo info = LocalResources.SkinTable.Find(skinId);
        m_SkinQuality.SetQualityAndName(info.Name, info.Quality);

        // Obtain state 2 means evolution is not open for the skin, 1 means it is open at level 0
        // (as with an unowned skin), and 0 means level is above 0.
        if (EvolutionData.IsOpenEvolution(skinId))
        {
            if (level > 0)
            {
                m_EnterLengthText.text = string.Format(Localization.EvolutionEnterLength, info.EnterLength);
                m_RespawnLengthText.text = string.Format(Localization.EvolutionRespawnLength, info.RespawnLength);

                m_LevelText.text = string.Format(Localization.LevelFormat2, level);
                EvolutionInfo evolution = EvolutionData.GetEvolutionInfo(skinId, level);
                m_EvolutionInfo = evolution;
                if (!m_AddEnterLengthText.gameObject.activeSelf)
                {
                    m_AddEnterLengthText.gameObject.SetActive(true);
                }
                if (!m_AddRespawnLengthText.gameObject.activeSelf)
                {
                    m_AddRespawnLengthText.gameObject.SetActive(true);
                }
                if (grow)
                {
                    m_AddEnterLengthText.GrowTo(evolution.AppendEnterLengthTotal);
                    m_AddRespawnLengthText.GrowTo(evolution.AppendRespawnLengthTotal);
                    StopCoroutine("ShowLevelUpEffect");
                    // The coroutine is started by name so that the StopCoroutine call by name
                    // before it can cancel a running instance. The flag is true when the new level
                    // equals the tier's MaxLevel.
                    StartCoroutine("ShowLevelUpEffect", level == m_EvolutionInfo.MaxLevel);
                }
                else
                {
                    m_AddEnterLengthText.SetNumber(evolution.AppendEnterLengthTotal);
                    m_AddRespawnLengthText.SetNumber(evolution.AppendRespawnLengthTotal);
                }

                m_PieceIcon.sprite = SpriteSource.Inst.FindSprite(LocalPlayerDatabase.FindDropItemFromTypeId(skinId, DropItemType.SkinPiece).Icon);

                GameMessages.SkinPieceInfo pieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(skinId);
                int pieceNum = pieceInfo == null ? 0 : pieceInfo.pieceNum;

                GameMessages.SkinPieceInfo allPiece = LocalPlayerDatabase.FindSkinPieceInfo(StoreData.UniversalPieceId);
                int allPieceNum = allPiece == null ? 0 : allPiece.pieceNum;

                // Fill is own pieces over required pieces. For example, 15 of 20 gives 0.75.
                m_ProgressBar.fillAmount = (float)pieceNum / (float)evolution.CostPieces;
                m_ProgressBar.GetComponent<UIStateImage>().State = pieceNum < evolution.CostPieces ? 0 : 1;
                if (pieceNum < evolution.CostPieces)
                {
                    m_ProgressBar.GetComponent<UIStateImage>().State = 0;
                    m_ProBarFXState.gameObject.SetActive(false);
                }
                else
                {
                    m_ProgressBar.GetComponent<UIStateImage>().State = 1;
                    m_ProBarFXState.gameObject.SetActive(true);
                    m_ProBarFXState.State = 0;
                }

                m_PieceText.text = pieceNum + "/" + evolution.CostPieces;

                // The cost panel applies only while the level is within the tier and below the
                // skin's top level. Otherwise cost state 2 is shown.
                if (m_EvolutionInfo.MaxLevel >= level &&
                    level != EvolutionData.GetSkinMaxLevel(skinId))
                {
                    m_PriceText.text = evolution.CostCoins.ToString();
                    // State 0 applies when the skin's own pieces suffice. State 1 applies when
                    // universal pieces make up the gap: cost 20, own 12 and universal 10 give 22,
                    // which is at least 20. Otherwise the button is grey and leveling is refused.
                    if (pieceNum >= evolution.CostPieces)
                    {
                        m_CostState.State = 0;
                        m_CanLvUp = true;
                        SetGray(false);
                    }
                    else if (pieceNum + allPieceNum >= evolution.CostPieces)
                    {
                        m_CostState.State = 1;
                        m_CanLvUp = true;
                    }
                    else
                    {
                        m_CostState.State = 0;
                        SetGray(true);
                        m_CanLvUp = false;
                    }
                    m_LevelUpperCanFx.SetActive(m_CanLvUp);
                }
                else
                {
                    m_CostState.State = 2;
                }

                m_ObtainState.State = 0;

            }
            else
            {
                // At level 0 the plus sign is removed from both formats, and only the base lengths
                // are shown without the growth numbers.
                m_EnterLengthText.text = string.Format(Localization.EvolutionEnterLength.Replace("+",string.Empty), info.EnterLength);
                m_RespawnLengthText.text = string.Format(Localization.EvolutionRespawnLength.Replace("+",string.Empty), info.RespawnLength);
                m_AddEnterLengthText.gameObject.SetActive(false);
                m_AddRespawnLengthText.gameObject.SetActive(false);
                m_ObtainState.State = 1;
            }
        }
        else
        {
            m_ObtainState.State = 2;
        }
    }

    void SetGray(bool gray)
    {
        // Every Image under the coin button swaps between the grey and the normal material.
        Image[] imgs = m_CostCoinBtn.GetComponentsInChildren<Image>();
        if (!gray)
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].material = m_OptimizedMaterial;
            }
        }
        else
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].material = m_GrayMaterial;
            }
        }
    }

    void UpdateSkinInfo(int skinId)
    {
        m_SkinID = skinId;

        int level = 0;

        GameMessages.SkinInfo item = LocalPlayerDatabase.FindSkinsOwnedItemInfo(skinId);

        // Only owned skins load stored accessories. An unowned skin is previewed with all four
        // slots empty.
        if (item != null)
        {
            level = item.level;
            m_SkinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID);
            m_DecorationID = m_SkinRelation.ornamentID;
            m_HangWidgetID = m_SkinRelation.pendantID;
            m_WingsID = m_SkinRelation.wingsID;
            m_TailPipeID = m_SkinRelation.tailPipeID;
        }
        else
        {
            m_DecorationID = 0;
            m_HangWidgetID = 0;
            m_WingsID = 0;
            m_TailPipeID = 0;
        }

        m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime, 0, 0);
        m_SlitherPreview.SlitherBody.SetHangWidget(m_HangWidgetID);
        m_SlitherPreview.SlitherBody.SetDecorationID(m_DecorationID);
        m_SlitherPreview.SlitherBody.SetTailPipeID(m_TailPipeID);
        m_SlitherPreview.SlitherBody.SetWingsID(m_WingsID);

        SetSkinEvolutions(skinId);
        UpdateSnakeData(skinId, level);
    }

    void ShowEvoltionFx()
    {
        if (m_SnakeEvoltionFx.activeSelf)
        {
            HideEvolutionFx();
        }
        // An effect already showing is turned off first so that it restarts. Invoke by name hides
        // it again after 4 seconds, and the list re-scrolls to the first locked milestone.
        m_SnakeEvoltionFx.SetActive(true);
        Invoke("HideEvolutionFx", 4.0f);
        ScrollToLastActivePoint();
    }

    void HideEvolutionFx()
    {
        m_SnakeEvoltionFx.SetActive(false);
    }

    /// <summary>
    /// Clears all four effects, shows the special effect when evolve is true or the normal one
    /// otherwise, along with both length-grow effects. After 2 seconds, HideLevelUpEffect hides
    /// them all, including the can-level-up hint.
    /// </summary>
    IEnumerator ShowLevelUpEffect(bool evolve)
    {
        m_EnterLengthGrowFx.SetActive(false);
        m_RespawnLengthGrowFx.SetActive(false);
        m_LevelUpperSpecialFx.SetActive(false);
        m_LevelUppernNormalFx.SetActive(false);
        if (evolve)
        {
            m_LevelUpperSpecialFx.SetActive(true);
        }
        else
        {
            m_LevelUppernNormalFx.SetActive(true);
        }
        m_EnterLengthGrowFx.SetActive(true);
        m_RespawnLengthGrowFx.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        HideLevelUpEffect();
    }

    void HideLevelUpEffect()
    {
        m_LevelUpperCanFx.SetActive(false);
        m_EnterLengthGrowFx.SetActive(false);
        m_RespawnLengthGrowFx.SetActive(false);
        m_LevelUpperSpecialFx.SetActive(false);
        m_LevelUppernNormalFx.SetActive(false);
    }
}

//质量框
public class QualityFrame : MonoBehaviour
{
    public Text m_NameText;
    public UIStateItem m_QualityState;
    public List<Color> m_ColorList;

    /// <summary>
    /// Item qualities are shifted down by one before use, because SetQualityAndName uses the value
    /// both as the state and as an index into m_ColorList.
    /// </summary>
    public void SetQualityAndNameByItemId(int itemId)
    {
        DropItem item = LocalResources.DropItemTable.Find(itemId);
        if (item != null)
        {
            SetQualityAndName(item.Name, item.Quality - 1);
        }
        else
        {
            Debug.LogError("找不到相应的物品信息:" + itemId);
        }
    }

    public void SetQualityAndName(string displayName, int quality)
    {
        m_QualityState.State = quality;
        m_NameText.text = displayName;
        // quality must be a valid index into m_ColorList.
        m_NameText.color = m_ColorList[quality];
    }
}
