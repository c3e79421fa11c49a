/*
 * Groups store skins by residence, lists the residences in a scrolling roll, and drives the
 * selected residence's collection awards and the panel's slide-in/slide-out animation. Store
 * changes set a dirty flag, and Update then rebuilds through UpdateResidences, which calls
 * IntegrationStoreInfo, builds the sorted m_ResidenceList, feeds it to m_UIRoll and selects a
 * residence. Update also watches the roll; once it settles on a new index, it calls
 * SelectResidence, which runs UpdateSelected to refresh awards, skill icon and joint slots.
 * m_ResidenceSkinInfo (keyed by residence ID) and m_ResidenceList (indexed like the roll) are the
 * shared state every lookup reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using UnityEngine.Events;
using DG.Tweening;
using GameMessages;

public class WardrobeResidence : MonoBehaviour
{
    public AudioItem m_ResidenceSrollSound;

    public AudioItem m_ReceiveSkinSound1;
    public AudioItem m_ReceiveSkinSound2;

    public AudioItem m_ActivationSound;

    /// <summary>
    /// Raised by ChangeDisplayType every time isShow flips, right away and before the slide
    /// animation has finished.
    /// </summary>
    public static Delegates.VoidCallback OnUpdateShowStatus;


    public Toggle m_Toggle;
    public UIRoll m_UIRoll;
    public Material m_GrayMaterial;
    public Material m_DefaultMaterial;
    public Color m_DefaultLableColor;
    public Color m_GrayLableColor;
    //刷新子界面的回调函数
    public Delegates.VoidCallback OnSelectedChanged;
    [HideInInspector]
    public int m_SelectedIndex = -1;
    public ResidenceRes m_ResidenceRes;
    public List<Text> m_CollectAwardText;
    public List<Button> m_CollectAwardReceiveBtn;
    public List<GameObject> m_CollectAward;
    public GameObject m_Bg;
    public Image m_TriangleIcon;
    public GameObject m_RedPoint;

    public List<GameObject> m_CollectAwardIconFX;
    public List<Vector2> m_FlyFxPosion;
    public GameObject m_FlyFx;
    public GameObject m_ButtonActivationFX;

    public GameObject m_Shadow;

    public SkillJiont[] m_JointGroup;

    public GameObject m_Text;
    public GameObject m_Image;

    public GameObject m_InfoGroup;

    public UITipsDialogController m_SkillIconTips;
    public Image m_SkillIcon;
    public Image m_SkillIconKuang;
    public GameObject m_PreviewBtn;
    [HideInInspector]
    public SlithersSlider m_SlithersSlider;

    [HideInInspector]
    public int m_PreviewSkillID;

    ResidenceInfo m_SelectedInfo;

    /// <summary>
    /// Holds ResidenceInfo entries typed as object so the list can be handed to UIRoll.SetInfos;
    /// its order matches the roll's indices, which Update relies on when indexing it with
    /// SelectedIndex.
    /// </summary>
    List<object> m_ResidenceList = new List<object>();
    Tween m_BgTween;
    Tween m_UIRollTween;

    class CompareSkinStoreItemInfo : IComparer<SkinStoreItemInfo>
    {
        /// <summary>
        /// Ascending showPriority first; equal priorities put the higher skinID first, e.g.
        /// (priority 1, id 5) and (priority 1, id 9) sort as 9 then 5.
        /// </summary>
        public int Compare(SkinStoreItemInfo a, SkinStoreItemInfo b)
        {
            if (a.showPriority == b.showPriority)
                return -a.skinID.CompareTo(b.skinID);
            else
                return a.showPriority.CompareTo(b.showPriority);
        }
    }

    class CompareResidenceInfo : IComparer<object>
    {
        /// <summary>
        /// Same rule for residences: ascending ShowPriority, ties broken by higher Id first; both
        /// arguments are cast with as, so every entry must be a ResidenceInfo.
        /// </summary>
        public int Compare(object a, object b)
        {
            ResidenceInfo r0 = a as ResidenceInfo;
            ResidenceInfo r1 = b as ResidenceInfo;
            if (r0.ShowPriority == r1.ShowPriority)
                return -r0.Id.CompareTo(r1.Id);
            else
                return r0.ShowPriority.CompareTo(r1.ShowPriority);
        }
    }

    //按庄园分类的时装信息
    public Dictionary<int, List<SkinStoreItemInfo>> m_ResidenceSkinInfo = new Dictionary<int, List<SkinStoreItemInfo>>();

    /// <summary>
    /// Set by SelectSkin and consumed by the next UpdateResidences, which reselects the residence
    /// holding this skin instead of the one holding the skin in use, then resets it to -1.
    /// </summary>
    int m_SelectedSkinID = -1;
    int m_SelectedResidenceID = -1;
    /// <summary>
    /// Last roll index Update reacted to; it starts at -1, so the first settled selection plays no
    /// scroll sound.
    /// </summary>
    int m_SelectedSlitherIndex = -1;
    /// <summary>
    /// ownedOnly mode last applied by SelectResidence; a dirty rebuild reuses it.
    /// </summary>
    bool m_OwnedOnly;
    /// <summary>
    /// Static and true while the panel is expanded; the red point is only shown while it is false.
    /// </summary>
    public static bool m_WardrobeResidenceShow = true;
    /// <summary>
    /// Lets several store-change events in one frame cause a single rebuild in Update.
    /// </summary>
    bool m_Dirty;
    /// <summary>
    /// Target display state, flipped at once by ChangeDisplayType, while m_WardrobeResidenceShow
    /// only changes when the animation completes.
    /// </summary>
    bool isShow = false;
    void Awake()
    {
        m_Toggle.onValueChanged.AddListener(UpdateResidences);
        LocalPlayerDatabase.OnStoreInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged += UpdateSelected;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += UpdateRedPointStatus;
        m_RedPoint.SetActive(false);

        // Starts the background at x -200, the same position the hide animation ends at.
        m_Bg.GetComponent<RectTransform>().localPosition = new Vector3(-200,0,0);
        m_SkillIconTips.SetTips(Localization.WardrobeTalentLable, null);
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnStoreInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdateSelected;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= UpdateRedPointStatus;
    }

    void OnDisable()
    {

    }
    void OnEnable()
    {
        // While the panel is collapsed, UpdateeDisplayType toggles it open half a second after the
        // object is enabled.
        if(isShow == false)
             Invoke("UpdateeDisplayType", 0.5f);
    }

	public void MarkDirty()
	{
		m_Dirty = true;
	}

    void Update()
    {
        if (m_Dirty)
        {
            UpdateResidences(m_OwnedOnly);
            m_Dirty = false;
        }

        // Reacts only once the roll has nearly settled (SelectedFactor above 0.99) on an index not
        // yet handled, so indices passed over mid-scroll are ignored.
        if (m_UIRoll.SelectedFactor > 0.99f && m_UIRoll.SelectedIndex != m_SelectedSlitherIndex )
        {
            if (m_SelectedSlitherIndex != -1)
            {
                SoundManager.PlayOnce(m_ResidenceSrollSound);
            }
            m_SelectedSlitherIndex = m_UIRoll.SelectedIndex;

            ResidenceInfo info = m_ResidenceList[m_SelectedSlitherIndex] as ResidenceInfo;

            // Passing the toggle's current value keeps the mode unchanged, so the selection only
            // changes when the residence ID differs.
            SelectResidence(info.Id, m_Toggle.isOn);
            
        }
    }

    /// <summary>
    /// A residence entry is listed when its table row has IsCanShow nonzero, or when its skin list
    /// is non-empty; only residences that IntegrationStoreInfo created a key for are considered.
    /// </summary>
    public void UpdateResidences(bool ownedOnly)
    {
        IntegrationStoreInfo(LocalPlayerDatabase.SkinStoreInfo.skins, ownedOnly, m_ResidenceSkinInfo);

        m_ResidenceList.Clear();
        foreach (var item in m_ResidenceSkinInfo)
        {
            var lst = LocalResources.ResidenceTable.Get(item.Key);
            if (lst.IsCanShow != 0 )
                m_ResidenceList.Add(lst);
            else
            {
                if (item.Value.Count > 0)
                    m_ResidenceList.Add(lst);
            }

        }

        m_ResidenceList.Sort(new CompareResidenceInfo());

        m_UIRoll.SetInfos(m_ResidenceList);

        int selectedResidenceID;
        // A pending SelectSkin request wins over the skin in use; both lookups return -1 when the
        // skin is in no residence.
        if (m_SelectedSkinID != -1)
        {
            selectedResidenceID = GetResidenceID(m_SelectedSkinID);
            m_SelectedSkinID = -1;
        }
        else
        {
            selectedResidenceID = GetUsingResidenceID();
        }

        // SelectResidence raises OnSelectedChanged itself when the selection changes, so it is
        // raised here only in the unchanged case, letting sub views refresh after the rebuild
        // either way.
        bool changed = SelectResidence(selectedResidenceID, ownedOnly);
        if (!changed && OnSelectedChanged != null)
            OnSelectedChanged();

        UpdateRedPointStatus();
    }

    /// <summary>
    /// Shows the red point if any listed residence reports a positive count from
    /// CheckNewSkinAndDressOfResidence, stopping at the first one, and only while the panel is
    /// collapsed.
    /// </summary>
    void UpdateRedPointStatus()
    {
        bool hasRedPoint = false;

        foreach (object obj in m_ResidenceList)
        {
            ResidenceInfo info = obj as ResidenceInfo;

            if (LocalPlayerDatabase.CheckNewSkinAndDressOfResidence(info.Id) > 0)
            {
                hasRedPoint = true;
                break;
            }
        }

        // 新家细化 当然选择庄园界面有东西更新 与庄园里有 红点还是要做出区分的
        m_RedPoint.SetActive(hasRedPoint && m_WardrobeResidenceShow == false);
    }

    public void SelectSkin(int skinID)
    {
        m_SelectedSkinID = skinID;
    }

    //选择某个庄园
    public bool SelectResidence(int residenceID,bool ownedOnly)
    {   
        // Fields are stored before UpdateSelected, which reads m_SelectedResidenceID. m_OwnedOnly
        // is assigned before m_Toggle.isOn, so if the toggle's change event re-enters
        // UpdateResidences, the nested call already sees the new mode. The roll index is pushed
        // only after UpdateSelected has computed it.
        if (m_SelectedResidenceID != residenceID || m_OwnedOnly != ownedOnly)
        {
            m_SelectedResidenceID = residenceID;
            m_OwnedOnly = ownedOnly;
            m_Toggle.isOn = ownedOnly;
            UpdateSelected();
            m_UIRoll.SelectedIndex = m_SelectedIndex;
            if (OnSelectedChanged != null)
                OnSelectedChanged();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Also runs on OnPlayerInfoChanged and after an award claim is confirmed. If the selected ID
    /// is not in the list, it leaves m_SelectedInfo null and the index -1 without touching the
    /// award UI.
    /// </summary>
    void UpdateSelected()
    {   
        m_SelectedInfo = null;
        m_SelectedIndex = -1;
        for (int i = 0; i < m_ResidenceList.Count; i++)
        {
            ResidenceInfo info = m_ResidenceList[i] as ResidenceInfo;
            bool selected = info.Id == m_SelectedResidenceID;
            if (selected)
            {
                m_SelectedInfo = info;
                m_SelectedIndex = i;
                // ResidenceBg is 1-based into m_ShadowList; ResidenceBg 1 selects element 0.
                m_SlithersSlider.ChangeShadow(m_ResidenceRes.m_ShadowList[info.ResidenceBg - 1]);
                 // Null lists are passed because only the returned count is needed; it is compared
                 // against each award's Reach.
                 int ownedCount = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(info.Id, null, null);

                // Shared by ref across the award slots, so at most one receive button shows: the
                // first claimable award in order.
                bool isLblColor = false;
                for (int j = 0; j < m_CollectAward.Count; j++)
                {
                    // Slots beyond the residence's Awards are hidden; with 3 slots and 2 awards,
                    // slot 2 is deactivated.
                    if (j < m_SelectedInfo.Awards.Length)
                    {
                        m_CollectAward[j].SetActive(true);
                        ResidenceAwardInfo awardInfo = LocalResources.ResidenceAwardTable.Find(m_SelectedInfo.Awards[j]);
                        ShowCollectAward(awardInfo, m_CollectAward[j], m_CollectAwardText[j], ownedCount , m_CollectAwardReceiveBtn[j], ref isLblColor);
                    }
                    else
                    {
                        m_CollectAward[j].SetActive(false);
                    }
                }
                OnUpdateCollectProgressStatus();
            }
        }
    }

    void ShowCollectAward(ResidenceAwardInfo info, GameObject go, Text collectAwardText, int count, Button receiveBtn,ref bool isLblColor)
    {
        // Text uses the default color once the award has been received, gray before that.
        collectAwardText.color = LocalPlayerDatabase.IsReceiveResidenceAward(info.Id) ? m_DefaultLableColor : m_GrayLableColor;
        if (isLblColor == false)
        {
            // With count 5, Reach values 3, 5 and 8, and none received, slot 0 shows its button;
            // slot 1 is also reachable but stays hidden because the flag is already true.
            isLblColor = count >= info.Reach && !LocalPlayerDatabase.IsReceiveResidenceAward(info.Id);
            receiveBtn.gameObject.SetActive(isLblColor);
        }
        else
        {
            receiveBtn.gameObject.SetActive(false);
        }

        // Below Reach, the localized progress label formatted with Reach is prefixed to Desc; at
        // or above Reach, only Desc is shown.
        collectAwardText.text = count >= info.Reach ? info.Desc : string.Format(Localization.CollectProgressLable, info.Reach) + " " + info.Desc;
        // UpdateSkillState may replace the text, and m_PreviewSkillID keeps the skill ID; if a
        // residence has several skill awards, the last slot processed wins.
        if (info.AwardType == "Skills")
        {
            UpdateSkillState(info,count, collectAwardText);
            m_PreviewSkillID = info.Award;
        }
    }

    void UpdateSkillState(ResidenceAwardInfo info, int count, Text collectAwardText)
    {
        SkillInfo si = LocalResources.SkillTable.Find(info.Award);
       
        if (LocalPlayerDatabase.IsReceiveResidenceAward(info.Id))
        {
            collectAwardText.text = si.DescObtain;
        }
        // The talent tip only shows when the award has been received and the game is not offline.
        m_SkillIconTips.gameObject.SetActive(OfflineManager.Inst.IsOffline ? false : LocalPlayerDatabase.IsReceiveResidenceAward(info.Id));

        m_PreviewBtn.gameObject.SetActive(count < info.Reach);

        // The icon sprite name is AwardIcon with "_s" appended; icon and frame stay on the gray
        // material until the award is received.
        m_SkillIcon.sprite = SpriteSource.Inst.FindSprite( info.AwardIcon + "_s");
        m_SkillIcon.material = (LocalPlayerDatabase.IsReceiveResidenceAward(info.Id)) ? m_DefaultMaterial : m_GrayMaterial;
        m_SkillIconKuang.sprite = SpriteSource.Inst.FindSprite(info.AwardKuang);
        m_SkillIconKuang.material = (LocalPlayerDatabase.IsReceiveResidenceAward(info.Id)) ? m_DefaultMaterial : m_GrayMaterial;
    }

    //按照Residence分类信息
    public void IntegrationStoreInfo(SkinStoreItemInfo[] allSkins, bool ownedOnly, Dictionary<int, List<SkinStoreItemInfo>> residenceSkinInfo)
    {
        // Clears and refills the given dictionary. A skin is kept only if it is a forever
        // purchase, is owned when ownedOnly is set, is not a cloth per ClothManager.IsCoth, is
        // inside its sell window, is not hidden while unowned with no pieces, and its residence is
        // not InDownFrame but is InUpFrame.
        int nowTime = UtcTimeStamp.Now;
        residenceSkinInfo.Clear();
        for (int i = 0; i < allSkins.Length; i++)
        {
            SkinStoreItemInfo p = allSkins[i];
            if (p.expiredTime != StoreData.BuyForeverSec)
                continue;
            if (ownedOnly && !LocalPlayerDatabase.IsSkinOwned(p.skinID))
                continue;

            if (ClothManager.IsCoth(p.skinID))
                continue;

            // A timestamp of zero or less means no bound, and both bounds are inclusive; start 0,
            // end 1000 and now 1200 make isClose false, so the skin is skipped.
            bool isOpen = p.sellStartTimeStamp <= 0 || (p.sellStartTimeStamp > 0 && nowTime >= p.sellStartTimeStamp);
            bool isClose = p.sellEndTimeStamp <= 0 || (p.sellEndTimeStamp > 0 && nowTime <= p.sellEndTimeStamp);

            if (isOpen == false || isClose == false)
                continue;


            SkinInfo skinInfo = LocalResources.SkinTable.Get(p.skinID);
            ResidenceInfo rInfo = LocalResources.ResidenceTable.Find(skinInfo.ResidenceID);

            var haveAnyPiece = LocalPlayerDatabase.IsSkinHaveAnyPiece(p.skinID);
            bool isSkinOwned = LocalPlayerDatabase.IsSkinOwned(p.skinID);
            if (skinInfo.IsCanShow == StoreData.IsCanShowFalse && !isSkinOwned && !haveAnyPiece)
                continue;

            if (LocalPlayerDatabase.InDownFrame(rInfo.Id))
                continue;

            if (!LocalPlayerDatabase.InUpFrame(rInfo.Id))
                continue;

            if (!residenceSkinInfo.ContainsKey(skinInfo.ResidenceID))
                residenceSkinInfo.Add(skinInfo.ResidenceID, new List<SkinStoreItemInfo>());

            List<SkinStoreItemInfo> tempList = residenceSkinInfo[skinInfo.ResidenceID];

            // Drops repeats of the same skinID within one residence, keeping the first occurrence.
            if (FindSkinStoreItemInfo(p.skinID, tempList))
                continue;

            tempList.Add(p);
        }

        //排序
        foreach (var item in residenceSkinInfo)
        {
            // Every residence's list gets the priority/skinID order from CompareSkinStoreItemInfo.
            item.Value.Sort(new CompareSkinStoreItemInfo());
        }
    }

    bool FindSkinStoreItemInfo( int skinID, List<SkinStoreItemInfo> tempList)
    {
        foreach (SkinStoreItemInfo info in tempList)
        {
            if (info.skinID == skinID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the key of the first group containing the skin, in dictionary enumeration order, or
    /// -1.
    /// </summary>
    public int GetResidenceID(int skinID)
    {
        foreach (var item in m_ResidenceSkinInfo)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i].skinID == skinID)
                    return item.Key;
            }
        }
        return -1;
    }
    /// <summary>
    /// residenceID must be a key of m_ResidenceSkinInfo, since the dictionary indexer throws
    /// otherwise; the result is the skin's position in that residence's sorted list.
    /// </summary>
    public int GetSkinIndexInResidence(int residenceID, int skinID)
    {
        List<SkinStoreItemInfo> lst = m_ResidenceSkinInfo[residenceID];
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].skinID == skinID)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Like GetResidenceID, but for the skin currently worn by the player.
    /// </summary>
    public int GetUsingResidenceID()
    {
        foreach (var item in m_ResidenceSkinInfo)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i].skinID == LocalPlayerDatabase.PlayerInfo.currentSkin.skinID)
                    return item.Key;
            }
        }
        return -1;
    }
    public int GetUsingSkinIndexInResidence(int residenceID)
    {
        List<SkinStoreItemInfo> lst = m_ResidenceSkinInfo[residenceID];
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].skinID == LocalPlayerDatabase.PlayerInfo.currentSkin.skinID)
                return i;
        }

        return -1;
    }

    public ResidenceInfo SelectedInfo
    {
        get { return m_SelectedInfo; }
    }

    public List<SkinStoreItemInfo> SelectedSkinInfos
    {
        // Null while nothing is selected, otherwise the sorted skin list of the selected
        // residence.
        get { return m_SelectedInfo != null ? m_ResidenceSkinInfo[m_SelectedResidenceID] : null; }
    }

    public int FindResidenceIndex(int residenceID)
    {
        for (int i = 0; i < m_ResidenceList.Count; i++)
        {
            ResidenceInfo info = m_ResidenceList[i] as ResidenceInfo;
            if (info.Id == residenceID)
                return i;
        }
        // Returns 0 rather than -1 when the ID is absent, so callers land on the first entry.
        return 0;
    }

    /// <summary>
    /// Hiding slides the roll to -310, then repositions it and slides the background to -200.
    /// Showing slides the background to 0, then slides the roll to -50. Completing running tweens
    /// first forces their OnComplete to run before the new sequence starts.
    /// </summary>
    public void ChangeDisplayType(bool canShow)
    {
        if (canShow == isShow)
            return;

        if (isShow)
        {
            m_BgTween.Complete();
            m_UIRollTween.Complete();
            m_UIRollTween = m_UIRoll.GetComponent<RectTransform>().DOAnchorPosX(-310f, 0.4f).SetEase(Ease.InOutQuart).OnComplete(
            () =>
            {
                m_UIRoll.GetComponent<RectTransform>().localPosition = new Vector3(-50, 0, 0);
                // Roll layout values differ between the collapsed state (-200, -0.65) and the
                // expanded state (67, -0.5); raycasts on the roll are only enabled when expanded.
                m_UIRoll.m_LayoutParams.x = -200;
                m_UIRoll.m_OffsetX = -0.65f;
                m_UIRoll.GetComponent<SimpleGraphics>().raycastTarget = false;
                m_TriangleIcon.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
                m_BgTween = m_Bg.GetComponent<RectTransform>().DOAnchorPosX(-200, 0.4f).SetEase(Ease.InOutQuart);
                m_WardrobeResidenceShow = false;
                UpdateRedPointStatus();
            });
        }
        else
        {
            m_UIRollTween.Complete();
            m_BgTween.Complete();
            m_BgTween = m_Bg.GetComponent<RectTransform>().DOAnchorPosX(0f, 0.4f).SetEase(Ease.InOutQuart).OnComplete(
            () =>
            {
                m_UIRoll.GetComponent<RectTransform>().localPosition = new Vector3(-310, 0, 0);
                m_UIRoll.m_LayoutParams.x = 67;
                m_UIRoll.m_OffsetX = -0.5f;
                m_UIRoll.GetComponent<SimpleGraphics>().raycastTarget = true;
                m_TriangleIcon.GetComponent<RectTransform>().localScale = new Vector3(-1,1,1);
                m_Bg.GetComponent<RectTransform>().sizeDelta = new Vector2(220, 870);
                m_UIRollTween = m_UIRoll.GetComponent<RectTransform>().DOAnchorPosX(-50f, 0.4f).SetEase(Ease.InOutQuart);
                m_WardrobeResidenceShow = true;
                UpdateRedPointStatus();
            });
        }
        isShow = !isShow;

        if (OnUpdateShowStatus != null)
            OnUpdateShowStatus();
    }

    public void UpdateeDisplayType()
    {
        ChangeDisplayType(!isShow);
    }

    public void OnClickCollectAward(int index)
    {
        // Builds "awardID|residenceID"; award 12 in residence 3 gives "12|3".
        string param = m_SelectedInfo.Awards[index] + "|" + m_SelectedInfo.Id;
        ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.ConfirmResidenceAward, param, () => { UpdateSelected(); }, null, null);
    }

    public void OnUpdateCollectProgressStatus()
    {
        // Joint slots and the info group show only when this object is active, a residence is
        // selected and its IsCanShow equals IsCanShowTrue; otherwise the text and image
        // placeholders show instead.
        if (gameObject.activeSelf && m_SelectedInfo != null && m_SelectedInfo.IsCanShow == StoreData.IsCanShowTrue)
        {
            SetJoinInfo(true);
            m_Text.SetActive(false);
            m_Image.SetActive(false);
            m_InfoGroup.SetActive(true);
        }
        else
        {
            SetJoinInfo(false);
            m_Text.SetActive(true);
            m_Image.SetActive(true);
            m_InfoGroup.SetActive(false);
        }
    }

    public void OnReceive(Button btn)
    {
        // The button's position in m_CollectAwardReceiveBtn selects the award, FX prefab and slot,
        // so these lists must stay aligned.
        int index = m_CollectAwardReceiveBtn.IndexOf(btn);
        LocalPlayerDatabase.ReceiveResidenceAward(m_SelectedInfo.Awards[index], () =>
        {
            m_Shadow.SetActive(true);
            btn.gameObject.SetActive(false);
            GameObject go = Instantiate(m_CollectAwardIconFX[index]);
            go.transform.SetParent( m_CollectAward[index].transform, false);
            SoundManager.PlayOnce(m_ReceiveSkinSound2);
            // Slots 0 and 1 keep the shadow for 2 seconds and play the first sound after 0.5
            // seconds through a near-instant delayed tween; later slots keep it for 1 second.
            if (index < 2)
            {
                Invoke("HideShadow", 2f);
                go.transform.DOLocalMoveX(0, 0.01f).SetDelay(0.5f).OnComplete(
                   () =>
                   {
                       SoundManager.PlayOnce(m_ReceiveSkinSound1);
                   });
            }
            else
                Invoke("HideShadow", 1f);
        }, onSuccess);
    }
    void HideShadow()
    {
        // After the fade, alpha is reset to 1 so the next SetActive(true) shows the shadow opaque.
        m_Shadow.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(() =>
        {
            m_Shadow.SetActive(false);
            m_Shadow.GetComponent<CanvasGroup>().alpha = 1f;
        });
    }
    
    /// <summary>
    /// Passed to ReceiveResidenceAward as its success callback.
    /// </summary>
    void onSuccess()
    {
        UILobby.Current.ShowTips(Localization.ActivationSuccess);
    }

    /// <summary>
    /// False hides every joint slot. True fills slot i from the i-th ID returned by
    /// CollectSkinsOfResidence, up to the slot count; each slot starts in its disactive state and
    /// switches to active with the skin's quality when that ID also appears in the list from
    /// CollectSkinsOwnedOfResidence.
    /// </summary>
    private void SetJoinInfo(bool isCanShow)
    {
        for (int i = 0; i < m_JointGroup.Length; i++)
        {
            m_JointGroup[i].gameObject.SetActive(isCanShow);
        }

        if (isCanShow == false)
            return;

        List<int> collectSkinIDs = new List<int>();
        List<int> ownedSkinIDs = new List<int>();
        LocalPlayerDatabase.CollectSkinsOwnedOfResidence(m_SelectedResidenceID, collectSkinIDs, null);
        LocalPlayerDatabase.CollectSkinsOfResidence(m_SelectedResidenceID, ownedSkinIDs);

        if (collectSkinIDs != null)
        {
            for (int i = 0; i < m_JointGroup.Length && i < ownedSkinIDs.Count; i++)
            {
                DropItem item = LocalPlayerDatabase.FindDropItemFromTypeId(ownedSkinIDs[i], DropItemType.Skin);
                m_JointGroup[i].m_ActiveEffect.GetComponent<UIStateItem>().State = item.ItemEffectID;
                m_JointGroup[i].m_Head.GetComponent<Image>().sprite = SpriteSource.Inst.FindSprite(item.Icon);
                m_JointGroup[i].SetDisActiveState();
                for (int j = 0; j < collectSkinIDs.Count; j++)
                {
                    int skinID = collectSkinIDs[j];
                    if(skinID == ownedSkinIDs[i])
                    {
                        SkinInfo si = LocalResources.SkinTable.Find(skinID);
                        m_JointGroup[i].SetActiveState(si.Quality);
                        break;
                    }
                }                
            }
        }
    }

}
