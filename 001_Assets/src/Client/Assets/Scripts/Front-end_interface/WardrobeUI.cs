/*
 * Runs the wardrobe screen: it picks a residence and skin in a separately instantiated slider,
 * shows that skin's details, and toggles a side layout box by tweening the preview camera
 * viewport, the background and several UI groups. Static fields written by Show or SetOpenBoxState
 * before the page opens decide which skin is preselected and whether OpenBox opens the layout box
 * on entry. Unity lifecycle drives the sequence: Awake builds the slider and subscribes to events,
 * Start schedules the layout box creation, and OnEnterUI selects the residence. The residence
 * change handler then positions the slider, while Update polls the slider index to refresh the
 * details and play the scroll sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WardrobeUI : UIEventListener
{
    public static Delegates.VoidCallback OnUsingSkin;
    public static Delegates.VoidCallback OnUsingOrnament;
    public static Delegates.VoidCallback OnUsingPendant;
    public static Delegates.VoidCallback OnUsingTailPipe;
    public static Delegates.VoidCallback OnUsingWings;
    /// <summary>
    /// Read by OpenBox to choose the layout box tab on entry; written only through SetOpenBoxState,
    /// and reset to None on disable and exit.
    /// </summary>
    public static GameMessages.LayoutBoxState m_OpenBoxState = GameMessages.LayoutBoxState.None;
    /// <summary>
    /// Chooses which skin InitSelectdResidence and OnResidenceChanged preselect: the lobby dress
    /// skin, the current GarderobeUI skin, or the default open-wardrobe skin.
    /// </summary>
    public static GameMessages.WardrobeOpenState m_OpenType;

    /// <summary>
    /// When true, InitSelectdResidence ignores the open-wardrobe skin ID, and OnResidenceChanged
    /// takes GarderobeUI.m_NowSelectingSkinID instead.
    /// </summary>
    public static bool forceToMySkin = false;
    /// <summary>
    /// One-shot flag: OnResidenceChanged uses GarderobeUI.m_NowSelectingSkinID once and then sets
    /// this back to false.
    /// </summary>
    public static bool forceToSelectedSkin = false;
    /// <summary>
    /// JumpToNowResidenceSkin acts only when its skin is in the same residence as this ID.
    /// </summary>
    public static int nowSelectingSkinID = 0;
    public AudioItem m_SlithersSliderSrollSound;
    public AudioItem m_LayoutBoxMoveSound;

    /// <summary>
    /// Slider index whose details are currently shown; Update refreshes whenever the slider
    /// differs, and a value of -1 suppresses the scroll sound for that refresh.
    /// </summary>
    private int m_SelectedSlitherIndex = -1;

    /// <summary>
    /// Step counter for the first-show animation. InitSelectdResidence raises it from 6 to 7, then
    /// each coroutine step decrements it and moves the slider, so the slider visits 6, 5, ... 0,
    /// which is seven moves.
    /// </summary>
    private int m_ResidenceSkinsCount = 6; // 5 SkinBox +1 rePosition protect

    public DynamicPrefab m_LayoutBoxPrefab;
    public GameObject m_LayoutBoxPanel;
    public GameObject m_PreNextButton;
    public GameObject m_PreButton;
    public GameObject m_NextButton;
    public SlithersSlider m_SlithersSliderPrefab;
    public WardrobeResidence m_WardrobeResidence;
    public WardrobeSkinButtons m_WardrobeSkinButtons;
    public GameObject m_SkinNameGroup;
    public GameObject m_BGTmp;
    public float m_PanBackgroundOffset;
    public float m_InfoOffset;
    public GameObject m_PreviewTxt;
    public Image m_CloseImg;
    public Sprite m_CloseSpr1;
    public Sprite m_CloseSpr2;
    public UIPopup m_PreviewUI;
    public GameObject m_ShowFirstMask;
    public DressLevelAndRankItemUI m_DressLevelAndRankItemUI;

    /// <summary>
    /// Set when the first-show animation starts and nulled when it finishes; a non-null value on
    /// enable means the animation was interrupted by OnDisable.
    /// </summary>
    Coroutine m_FirstMaskCoroutine;

    /// <summary>
    /// Current layout box tab; the Charm tab hides the skin name group at the end of OnClickBox.
    /// </summary>
    GameMessages.LayoutBoxState m_LayoutBoxState = GameMessages.LayoutBoxState.None;
    GameObject m_LayoutBox;

    public SlithersSlider m_SlithersSlider;
    GameMessages.SkinStoreItemInfo m_SelectedItemInfo;
    Camera m_PreviewCamera;

    float m_LastExpireUpdateTime = 0.0f;

    /// <summary>
    /// True while the layout box is open; only OnClickBox flips it.
    /// </summary>
    [HideInInspector]
    public bool m_ShowBox = false;
    Tween m_PreviewTween;

    void Awake()
    {
        // The slider is instantiated without a parent, so it does not follow this object's
        // lifetime; OnEnable, OnDisable and OnDestroy show, hide and destroy it explicitly.
        m_SlithersSlider = Instantiate<SlithersSlider>(m_SlithersSliderPrefab);
        m_SlithersSlider.SetWardrobeUI(this);

        m_BGTmp.SetActive(false);
        m_ShowFirstMask.SetActive(false);
        m_WardrobeSkinButtons.gameObject.SetActive(false);
        m_PreNextButton.gameObject.SetActive(false);
        LocalPlayerDatabase.OnLoginInfoChanged += OnLoginInfoChanged;

        m_WardrobeResidence.OnSelectedChanged += OnResidenceChanged;
        m_WardrobeResidence.m_SlithersSlider = m_SlithersSlider;
        // Cached so SetCameraViewOffset can tween the viewport x when the layout box opens or
        // closes.
        m_PreviewCamera = this.m_SlithersSlider.m_PreviewCamera;
        // Stores the residence table size in PlayerPrefs under a key made from the role ID plus
        // "_ResidenceNum".
        PlayerPrefs.SetString(LocalPlayerDatabase.LoginInfo.roleID + "_ResidenceNum", LocalResources.ResidenceTable.Count.ToString());
        PlayerPrefs.Save();
    }

    void Start()
    {
        OnLoginInfoChanged();
        // The layout box is created 0.2 s later; until then OnClickBox returns early and
        // ShowSelectedItemData skips the box, so the box stays closed.
        Invoke("InitLayoutBox", 0.2f);
    }

    void InitLayoutBox()
    {
        // Guard so repeated calls create only one layout box instance.
        if (m_LayoutBox == null)
        {
            m_LayoutBox = GameObject.Instantiate(m_LayoutBoxPrefab.gameObject);
            m_LayoutBox.transform.SetParent(m_LayoutBoxPanel.transform, false);
            m_LayoutBox.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnLoginInfoChanged -= OnLoginInfoChanged;
        m_WardrobeResidence.OnSelectedChanged -= OnResidenceChanged;

        if (m_SlithersSlider != null)
        {
            Destroy(m_SlithersSlider.gameObject);
        }
    }

    void OnLoginInfoChanged()
    {
        LocalPlayerDatabase.InitStoreInfoData(null);
    }

    void OnEnable()
    {
        // Restores the background pan when the page is re-enabled with the box still open.
        if (m_ShowBox && ChangeBackGround.Inst != null)
            OnTweenImmediately(ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset, 0.3f), true);
        if (m_SlithersSlider != null)
            m_SlithersSlider.gameObject.SetActive(true);

        // OnDisable stops the coroutine without nulling the handle, so re-enabling restarts the
        // animation from the remaining m_ResidenceSkinsCount.
        if (m_FirstMaskCoroutine != null)
            m_FirstMaskCoroutine = StartCoroutine(ShowFristWardrobe());

        if (m_DressLevelAndRankItemUI != null)
        {
            m_DressLevelAndRankItemUI.SetLevelAndRank(DressLevelManager.Inst.CurLevel,
            DressLevelManager.Inst.CurRank, LocalDataCenter.MyRoleID);
        }
    }

    void OnDisable()
    {
        if (ChangeBackGround.Inst != null)
            OnTweenImmediately(ChangeBackGround.Inst.PanBackground(0f, 0.3f), true);
        if (m_SlithersSlider != null)
            m_SlithersSlider.gameObject.SetActive(false);
        // Clears the static open mode while keeping the current skin, so a later open without Show
        // falls back to the default selection path.
        SetOpenBoxState(GameMessages.LayoutBoxState.None, GameMessages.WardrobeOpenState.None, GarderobeUI.m_NowSelectingSkinID);

        if (m_FirstMaskCoroutine != null)
        {
            StopCoroutine(m_FirstMaskCoroutine);
        }

    }

    void TweenResidencesEntry()
    {
        RectTransform headGroupTransForm = m_WardrobeResidence.GetComponent<RectTransform>();
        Vector2 vec = headGroupTransForm.anchoredPosition;
        // Places the residence group off to the left at x = -220, then bounces it back to 0 over
        // 0.8 s.
        vec.x = -220f;
        headGroupTransForm.anchoredPosition = vec;

        m_WardrobeResidence.GetComponent<RectTransform>().DOAnchorPosX(0f, 0.8f, false).SetEase(Ease.OutBounce);
    }

    public override void OnEnterUI(int param = 0)
    {
        InitSelectdResidence();
    }

    /// <summary>
    /// 根据选择外观id确定当前选择的套装
    /// </summary>
    void InitSelectdResidence()
    {
        // Lobby dress and evolution entries select their skin, then call OpenBox after 0.3 s,
        // which is after the 0.2 s layout box creation in Start.
        if (m_OpenType == GameMessages.WardrobeOpenState.LobbyDress)
        {
            m_WardrobeResidence.SelectSkin(LocalPlayerDatabase.GetOpenWardrobeDressSkinID());
            Invoke("OpenBox", 0.3f);
        }
        else if (m_OpenType == GameMessages.WardrobeOpenState.EvolutionUI)
        {
            m_WardrobeResidence.SelectSkin(GarderobeUI.m_NowSelectingSkinID);
            Invoke("OpenBox", 0.3f);
        }
        else
        {
            int skinID = forceToMySkin ? 0 : LocalPlayerDatabase.GetOpenWardrobeSkinID();
            // Priority: a positive GarderobeUI.m_NowSelectingSkinID wins, then the open-wardrobe
            // skin unless forceToMySkin forces 0. For example, forceToMySkin with no GarderobeUI
            // skin gives 0, which falls through to the player's current skin.
            skinID = GarderobeUI.m_NowSelectingSkinID > 0 ? GarderobeUI.m_NowSelectingSkinID : skinID;
            if (skinID > 0)
            {
                GarderobeUI.m_NowSelectingSkinID = skinID;
                m_WardrobeResidence.SelectSkin(skinID);
            }
            else
            {
                GarderobeUI.m_NowSelectingSkinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
                m_WardrobeResidence.SelectSkin(LocalPlayerDatabase.PlayerInfo.currentSkin.skinID);
                // The first-show animation needs all four conditions: the pref not yet set, fewer
                // than two owned skins, the Wearable tab selected, and this object active. The
                // pref is set before the coroutine starts, so it plays only once.
                if (!LocalPlayerDatabase.GetPrefValue("fristShowWardrobe")
                    && LocalPlayerDatabase.PlayerInfo.skinsOwned.Length < 2
                    && GarderobeUI.Instance.m_NowSelecting == GameMessages.GarderobeBtnType.Wearable
                    && this.gameObject.activeSelf)
                {
                    m_ResidenceSkinsCount += 1;
                    m_ShowFirstMask.SetActive(true);
                    LocalPlayerDatabase.SetPrefValue("fristShowWardrobe", true);
                    m_FirstMaskCoroutine = StartCoroutine(ShowFristWardrobe());
                }
            }
        }
        m_WardrobeResidence.MarkDirty();
    }


    /// <summary>
    /// Each level waits 0.8 s, steps the slider, and yields a nested copy of itself until the
    /// counter reaches 0, then hides the mask.
    /// </summary>
    IEnumerator ShowFristWardrobe()
    {
        yield return new WaitForSeconds(0.8f);
        m_ResidenceSkinsCount -= 1;
        m_SlithersSlider.MoveTo(m_ResidenceSkinsCount);
        if (m_ResidenceSkinsCount > 0)
        {
            yield return ShowFristWardrobe();
        }
        else
        {
            m_ShowFirstMask.SetActive(false);
            m_FirstMaskCoroutine = null;
        }
    }

    void OpenBox()
    {
        // Only opens the box; the call has no effect if the box is already shown.
        if (!m_ShowBox)
        {
            OnClickBox(false);
        }

        if (m_OpenType == GameMessages.WardrobeOpenState.LobbyDress)
        {
            ChangeLayoutBoxState(m_OpenBoxState, true);
        }
        else if (m_OpenType == GameMessages.WardrobeOpenState.EvolutionUI)
        {
            ChangeLayoutBoxState(m_OpenBoxState);
        }
    }

    public override void OnExitUI()
    {
        ClearNewSkinStatus();

        // this != null uses Unity's destroyed-object check, so the box is not toggled on a
        // destroyed component.
        if (this != null && m_ShowBox)
        {
            OnClickBox(true);
        }
        ChangeBackGround.Inst.ChangeResidentBackGround(0);
        SetOpenBoxState(GameMessages.LayoutBoxState.None, GameMessages.WardrobeOpenState.None, GarderobeUI.m_NowSelectingSkinID);
    }

    void Update()
    {
        // Polling catches every slider change, whether it comes from dragging, MoveNext or
        // MovePrevious. The old item's new-skin flag is cleared before the new item replaces
        // m_SelectedItemInfo.
        if (m_SlithersSlider.SelectedIndex != m_SelectedSlitherIndex)
        {
            if (m_SelectedSlitherIndex != -1)
            {
                SoundManager.PlayOnce(m_SlithersSliderSrollSound);
            }

            ClearNewSkinStatus();
            ShowSelectedItemData();
        }
        if (LocalPlayerDatabase.WardrobePreviewSkinRelation == null)
        {
            // The activeSelf checks avoid calling SetActive every frame; the preview text is shown
            // exactly while WardrobePreviewSkinRelation is non-null.
            if (m_PreviewTxt.gameObject.activeSelf)
            {
                m_PreviewTxt.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!m_PreviewTxt.gameObject.activeSelf)
            {
                m_PreviewTxt.gameObject.SetActive(true);
            }
        }
    }

    public void JumpToNowResidenceSkin(int skinID)
    {
        int residenceID = m_WardrobeResidence.GetResidenceID(skinID);
        // Returns without moving if skinID belongs to a different residence than
        // nowSelectingSkinID.
        if (m_WardrobeResidence.GetResidenceID(nowSelectingSkinID) != residenceID)
        {
            return;
        }
        if (skinID > 0)
        {
            m_SlithersSlider.SelectedIndex = m_WardrobeResidence.GetSkinIndexInResidence(residenceID, skinID);
        }
    }

    void OnResidenceChanged()
    {
        // With no residence selected, only the default background (0) is restored and the slider
        // is left unchanged.
        if (m_WardrobeResidence.SelectedInfo == null)
        {
            ChangeBackGround.Inst.ChangeResidentBackGround(0);
        }
        else
        {
            ResidenceInfo info = m_WardrobeResidence.SelectedInfo;
            m_SlithersSlider.SetSkinInfo(m_WardrobeResidence.SelectedSkinInfos);
            int skinID = 0;

            if (forceToSelectedSkin)
            {
                skinID = GarderobeUI.m_NowSelectingSkinID;
                forceToSelectedSkin = false;
            }
            else if (forceToMySkin)
            {
                skinID = GarderobeUI.m_NowSelectingSkinID;
            }
            else
            {
                if (m_OpenType == GameMessages.WardrobeOpenState.LobbyDress)
                    skinID = LocalPlayerDatabase.GetOpenWardrobeDressSkinID();
                else if (m_OpenType == GameMessages.WardrobeOpenState.EvolutionUI)
                {
                    skinID = GarderobeUI.m_NowSelectingSkinID;
                }
                else
                    skinID = LocalPlayerDatabase.GetOpenWardrobeSkinID();
            }
            // While the first-show mask is visible, a fixed skin ID overrides every other choice.
            if (m_ShowFirstMask.activeSelf)
            {
                skinID = 12612;
            }
            if (skinID > 0)
            {
                int residenceID = m_WardrobeResidence.GetResidenceID(skinID);
                // A skin from another residence selects index m_SideCount, the lowest index at
                // which the Pre button stays hidden. A skin from this residence selects its own
                // index.
                m_SlithersSlider.SelectedIndex = (residenceID == info.Id) ?
                m_WardrobeResidence.GetSkinIndexInResidence(residenceID, skinID) : m_SlithersSlider.m_SideCount;
            }
            else
            {
                int residenceID = m_WardrobeResidence.GetUsingResidenceID();
                m_SlithersSlider.SelectedIndex = (residenceID == info.Id) ?
                   m_WardrobeResidence.GetUsingSkinIndexInResidence(residenceID) : m_SlithersSlider.m_SideCount;
            }
            m_SelectedSlitherIndex = -1;

            // The +1 keeps 0 free for the default background used when no residence is selected.
            ChangeBackGround.Inst.ChangeResidentBackGround(info.ResidenceBg + 1);
            ShowSelectedItemData();
        }
    }

    void ShowSelectedItemData()
    {
        List<GameMessages.SkinStoreItemInfo> infos = m_WardrobeResidence.SelectedSkinInfos;

        if (infos == null)
        {
            return;
        }
        m_WardrobeSkinButtons.gameObject.SetActive(true);
        m_SelectedSlitherIndex = m_SlithersSlider.SelectedIndex;
        // Indexes the list directly with the slider index, so the slider must hold an index inside
        // SelectedSkinInfos.
        m_SelectedItemInfo = infos[m_SelectedSlitherIndex];
        if (m_LayoutBox != null)
        {
            m_LayoutBox.GetComponent<WardrobeLayoutBox>().SetSkinID(m_SelectedItemInfo.skinID, this);
        }
        m_WardrobeSkinButtons.SetSkinInfo(m_SelectedItemInfo);

        // With 10 infos and m_SideCount 3, Pre shows for indices 4 and above and Next for indices
        // 5 and below; with m_SideCount 0 in the box, Pre shows above 0 and Next below 9.
        m_PreButton.SetActive(m_SelectedSlitherIndex > m_SlithersSlider.m_SideCount);
        m_NextButton.SetActive(m_SelectedSlitherIndex < infos.Count - m_SlithersSlider.m_SideCount - 1);
    }

    public void OnCloseClicked()
    {
        LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        if (m_ShowBox)
        {
            // A pending ornament skin takes precedence over a pending pendant skin.
            int changeSkinID = WardrobeOrnament.m_ChangeOrnamentSkinID != 0
                ? WardrobeOrnament.m_ChangeOrnamentSkinID
                : WardrobePendants.m_ChangePendantSkinID;
            // Asks for confirmation only when the pending skin differs from the worn one. Confirm
            // applies the skin, cancel does not, and both paths clear the pending IDs and close
            // the box.
            if (changeSkinID != 0 && changeSkinID != LocalPlayerDatabase.PlayerInfo.currentSkin.skinID)
            {
                ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.UsingSkinPrompt, changeSkinID,
                () =>
                {
                    m_WardrobeSkinButtons.OnUseClicked();
                    WardrobeOrnament.m_ChangeOrnamentSkinID = 0;
                    WardrobePendants.m_ChangePendantSkinID = 0;
                    // The callback may run after this component is destroyed; Unity's null check
                    // prevents touching it.
                    if (this != null)
                    {
                        OnClickBox(false);
                    }
                },
                () =>
                {
                    WardrobeOrnament.m_ChangeOrnamentSkinID = 0;
                    WardrobePendants.m_ChangePendantSkinID = 0;
                    if (this != null)
                    {
                        OnClickBox(false);
                    }
                });
            }
            else
            {
                OnClickBox(false);
            }
        }
        else
        {
            // With the box closed, the close button leaves the page instead.
            GetComponent<UIPage>().GoBack();
        }
    }

    void OnClickBox(bool isImmediately = false)
    {
        if (this == null || m_LayoutBox == null || m_SlithersSlider == null)
        {
            return;
        }

        m_ShowBox = !m_ShowBox;
        // Screen.width / Screen.height is integer division. For example, 2400x1080 gives 2 and an
        // offset of -0.38, while 1920x1080 gives 1 and an offset of -0.43.
        float offset = Screen.width / Screen.height >= 2 ? -0.38f : -0.43f;

        if (m_ShowBox)
        {
            m_LayoutBox.SetActive(true);
            // Tweens the preview camera viewport x toward the negative offset so the preview moves
            // left and makes room for the box.
            OnTweenImmediately(DOTween.To(
                   () => { return m_PreviewCamera.rect.x; },
                   SetCameraViewOffset,
                   offset, 0.3f
               ), isImmediately);
            OnTweenImmediately(ChangeBackGround.Inst.PanBackground(m_PanBackgroundOffset, 0.3f), isImmediately);

            OnTweenImmediately(m_PreNextButton.GetComponent<RectTransform>().DOLocalMoveX(-450, 0.3f, false), isImmediately);
            OnTweenImmediately(m_PreNextButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(800, 100), 0.3f, false), isImmediately);
            OnTweenImmediately(m_LayoutBox.GetComponent<WardrobeLayoutBox>().m_Center.GetComponent<RectTransform>().DOAnchorPosX(-466, 0.3f, false), isImmediately);
            OnTweenImmediately(m_SkinNameGroup.GetComponent<RectTransform>().DOAnchorPosX(-406, 0.3f, false), isImmediately);

            // m_SideCount is 0 inside the box and 3 outside; it controls the Pre/Next visibility
            // and the fallback index in OnResidenceChanged.
            m_SlithersSlider.m_SideCount = 0;
            m_SlithersSlider.m_IsInLayoutBox = true;
            m_WardrobeSkinButtons.m_InfoGroup.gameObject.SetActive(false);
            m_WardrobeResidence.gameObject.SetActive(false);
            m_CloseImg.sprite = m_CloseSpr2;
        }
        else
        {
            OnTweenImmediately(DOTween.To(
                () => { return m_PreviewCamera.rect.x; },
                    SetCameraViewOffset,
                    0f, 0.3f
                ), isImmediately);
            OnTweenImmediately(ChangeBackGround.Inst.PanBackground(0f, 0.3f), isImmediately);

            OnTweenImmediately(m_PreNextButton.GetComponent<RectTransform>().DOLocalMoveX(0, 0.3f, false), isImmediately);
            OnTweenImmediately(m_PreNextButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1600, 100), 0.3f, false), isImmediately);
            // The box stays active during its slide-out and is deactivated by the completion
            // callback.
            OnTweenImmediately(m_LayoutBox.GetComponent<WardrobeLayoutBox>().m_Center.GetComponent<RectTransform>().DOAnchorPosX(466, 0.3f, false), isImmediately).OnComplete(() =>
            {
                m_LayoutBox.SetActive(false);
            });
            OnTweenImmediately(m_SkinNameGroup.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f, false), isImmediately);

            m_SlithersSlider.m_SideCount = 3;
            m_SlithersSlider.m_IsInLayoutBox = false;
            m_WardrobeSkinButtons.m_InfoGroup.gameObject.SetActive(true);
            m_WardrobeResidence.gameObject.SetActive(true);
            m_WardrobeResidence.OnUpdateCollectProgressStatus();
            m_CloseImg.sprite = m_CloseSpr1;
            // Closing resets the tab, so the name group check below shows the group again.
            m_LayoutBoxState = GameMessages.LayoutBoxState.None;
        }
        SoundManager.PlayOnce(m_LayoutBoxMoveSound);
        // The Pre/Next group is visible only while the box is open.
        m_PreNextButton.SetActive(m_ShowBox);
        ShowSelectedItemData();
        m_SkinNameGroup.SetActive(m_LayoutBoxState != GameMessages.LayoutBoxState.Charm);
    }
    public void ChangeLayoutBoxState(GameMessages.LayoutBoxState state, bool isClick = false)
    {
        m_LayoutBoxState = state;
    }
    public void OnClickDetailBtn()
    {
        // Selecting Charm before opening the box makes OnClickBox hide the skin name group at its
        // end.
        if (m_LayoutBoxState != GameMessages.LayoutBoxState.Charm)
            ChangeLayoutBoxState(GameMessages.LayoutBoxState.Charm, true);
        if (!m_ShowBox)
        {
            OnClickBox();
        }
    }

    public void OnClickDressBtn()
    {
        if (m_LayoutBoxState != GameMessages.LayoutBoxState.Pendant)
        {
            // The dress button uses the Pendant tab, which leaves the skin name group visible when
            // the box opens.
            ChangeLayoutBoxState(GameMessages.LayoutBoxState.Pendant, true);
        }
        if (!m_ShowBox)
        {
            OnClickBox();
        }
    }

    public static Tweener OnTweenImmediately(Tweener tween, bool isImmediately)
    {
        // Complete jumps the tween to its end, so callers snap their UI instantly. A null tween is
        // passed through unchanged.
        if (isImmediately && tween != null) tween.Complete();
        return tween;
    }

    void SetCameraViewOffset(float offset)
    {
        // Camera.rect is a struct, so the copy is modified and assigned back.
        var viewRect = m_PreviewCamera.rect;
        viewRect.x = offset;
        m_PreviewCamera.rect = viewRect;
    }

    void ClearNewSkinStatus()
    {
        // Clears the new-skin marker only for the item being left, and only if it is still marked
        // new.
        if (m_SelectedItemInfo != null && LocalPlayerDatabase.CheckNewSkin(m_SelectedItemInfo.skinID))
        {
            LocalPlayerDatabase.ClearNewSkinAndDress(m_SelectedItemInfo.skinID);
        }
    }

    public bool GetBoxStatus { get { return m_ShowBox; } }

    public void NextSlither()
    {
        m_SlithersSlider.MoveNext();
    }

    public void PreviousSlither()
    {
        m_SlithersSlider.MovePrevious();
    }

    public void PreviewSkill()
    {
        int skillId = m_WardrobeResidence.m_PreviewSkillID;
        UILobby.Current.Popup(m_PreviewUI);

        // The preview uses WardrobeSkinButtons.m_CurrSkinID, not m_SelectedItemInfo, and the skill
        // ID comes from the residence.
        UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().PreviewSkill(skillId, WardrobeSkinButtons.m_CurrSkinID);
        UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().SetState(GameMessages.WardrobePreviewState.Wardrobe);
    }


    /// <summary>
    /// Static so callers can set the entry mode before any WardrobeUI instance exists.
    /// </summary>
    public static void SetOpenBoxState(GameMessages.LayoutBoxState state, GameMessages.WardrobeOpenState openState, int skinID)
    {
        m_OpenType = openState;
        m_OpenBoxState = state;
        GarderobeUI.m_NowSelectingSkinID = skinID;
    }

    public static WardrobeUI Show(WardrobeUI prefab, GameMessages.LayoutBoxState state, GameMessages.WardrobeOpenState openState, int skinID)
    {
        SetOpenBoxState(state, openState, skinID);
        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.Garderobe);
        // Returns the WardrobeUI on whichever page is current after the module jump; GetComponent
        // yields null if that page has none.
        WardrobeUI instance = UILobby.Current.CurrentPage().GetComponent<WardrobeUI>();
        return instance;
    }
}
