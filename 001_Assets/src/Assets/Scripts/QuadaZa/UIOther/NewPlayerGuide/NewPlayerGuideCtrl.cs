/*
 * Attaches a new-player guide hint, made of a tip bubble and/or a pointing finger, to a UI object
 * and uses inspector-set triggers to decide when to show it, hide it and record it as done. Each
 * lifecycle hook and the optional button click run the same three checks in order: show, hide,
 * then mark. The static NeedShow holds the per-GuideType rules, built from NewPlayerGuideManager
 * marks and from lobby, player and adornment state. Tip and finger objects are created once
 * through ConfirmCtrl and are afterwards only toggled active.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using GameMessages;
using System.Collections.Generic;

/// <summary>
/// Lifecycle moment at which a show, hide or mark step runs; None matches no hook, so that step
/// never runs.
/// </summary>
public enum GuideTrigger
{
    None,
    Awake,
    Start,
    OnEnable,
    Update,
    OnDestroy,
    Disable,
    OnClicked
}

/// <summary>
/// Each value is a single bit, so NewPlayerGuideManager can store every finished guide in one
/// integer mask.
/// </summary>
public enum GuideType
{
    Lobby_LuckyToyButtonOpen = 1,
    Lobby_SkinTimeOut =2,
    Lobby_UseSkin = 4,
    Lobby_SkinCanCompose = 8,
    Garderobe_ComposeSkin = 16,
    Lobby_JoinBattleUseNewSkin = 32,
    Garderobe_UseSkin = 64,
    Garderobe_UseSkinAfterCompose = 128,
    Lobby_GotoDrawForeverSkin = 256,
    InGame_NewSkin = 512,

    Lobby_GetNewPendant = 1024,
    Garderobe_UseNewPendant = 2048,
    Lobby_JoinBattleUseNewPendant = 4096,
    CommonReward_GetNewPendant = 8192,
    Garderobe_FirstUsePendant = 16384,
    Garderobe_SkinEvolution =32768,
    Lobby_SkinEvolution =65536,
}

public class NewPlayerGuideCtrl : MonoBehaviour
{
    public bool m_ShowTip = false;
    public Transform m_TipParent;
    /// <summary>
    /// Text and placement for the tip created by ConfirmCtrl. The position is relative to
    /// m_TipParent, and the scale is applied after creation.
    /// </summary>
    public string m_TipText = string.Empty;
    public Vector3 m_TipPos = new Vector3(0, 120, 0);
    public Vector3 m_TipScale = new Vector3(1, 1, 1);

    public bool m_ShowFinger = false;
    public Transform m_FingerParent;
    public Vector3 m_FingerPos = new Vector3(0, 0, 0);
    public Vector3 m_FingerScale = new Vector3(1, 1, 1);

    public bool m_EnableEffectCtrl = true;

    public GuideTrigger m_ShowGuideTime = GuideTrigger.None;
    public GuideTrigger m_SetGuideValueTime = GuideTrigger.None;
    public GuideTrigger m_HideGuideTime = GuideTrigger.None;
    public GuideType m_GuideType;

    /// <summary>
    /// Optional button whose click runs the OnClicked trigger checks; the listener is wired in
    /// Awake.
    /// </summary>
    public Button m_CallBackButton;

    private AdornmentTemplate adornmentTemplate;
    /// <summary>
    /// Created lazily on the first show and reused afterwards; Hide only deactivates them.
    /// </summary>
    private GameObject m_TipObj;
    private GameObject m_FingerObj;

    private void Awake()
    {
        adornmentTemplate = GetComponentInParent<AdornmentTemplate>();
        if(m_CallBackButton != null)
        {
            m_CallBackButton.onClick.AddListener(OnClicked);
        }
        // Showing from Awake, Start and OnEnable is deferred to the end of the frame by a
        // coroutine. The hide check just below therefore runs first, and TryShow re-checks
        // NeedShow when the coroutine resumes.
        if (m_ShowGuideTime == GuideTrigger.Awake)
        {
            StartCoroutine("Show");
        }
        // Hides when this hook is the hide trigger and the guide is still needed, or in any case
        // when the guide is not needed.
        if ((m_HideGuideTime == GuideTrigger.Awake && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        // The mark is written only while the guide is still needed, so a guide already recorded is
        // not sent again.
        if (m_SetGuideValueTime == GuideTrigger.Awake && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void Start()
    {
        if (m_ShowGuideTime == GuideTrigger.Start)
        {
            StartCoroutine("Show");
        }
        if ((m_HideGuideTime == GuideTrigger.Start && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.Start && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void OnEnable()
    {
        if (m_ShowGuideTime == GuideTrigger.OnEnable)
        {
           StartCoroutine("Show");
        }
        if ((m_HideGuideTime == GuideTrigger.OnEnable && NeedShow())||!NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.OnEnable && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void OnDisable()
    {
        // Disable, Update, OnDestroy and click triggers show immediately instead of through the
        // coroutine.
        if (m_ShowGuideTime == GuideTrigger.Disable)
        {
            TryShow();
        }
        if ((m_HideGuideTime == GuideTrigger.Disable && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.Disable && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void Update()
    {
        // With the Update trigger the checks run every frame, so the hint follows changes in
        // NeedShow without any other call.
        if (m_ShowGuideTime == GuideTrigger.Update) 
        {
            TryShow();
        }
        if ((m_HideGuideTime == GuideTrigger.Update && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.Update && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void OnDestroy()
    {
        if (m_ShowGuideTime == GuideTrigger.OnDestroy) 
        {
            TryShow();
        }
        if ((m_HideGuideTime == GuideTrigger.OnDestroy && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.OnDestroy && NeedShow())
        {
            SetGuideMark();
        }
    }

    private void OnClicked()
    {
        if (m_ShowGuideTime == GuideTrigger.OnClicked) 
        {
            TryShow();
        }
        if ((m_HideGuideTime == GuideTrigger.OnClicked && NeedShow()) || !NeedShow())
        {
            Hide();
        }
        if (m_SetGuideValueTime == GuideTrigger.OnClicked && NeedShow())
        {
            SetGuideMark();
        }
    }

    IEnumerator Show()
    {
        // Waiting for the end of the frame means NeedShow is checked against state as it stands
        // once the frame's other updates have run.
        yield return Yielders.EndOfFrame;
        TryShow();
    }

    /// <summary>
    /// When the guide is needed, shows whichever of the tip and finger is enabled in the inspector;
    /// otherwise hides both.
    /// </summary>
    void TryShow()
    {
        if (NeedShow())
        {
            if (m_ShowTip)
            {
                ShowTip();
            }
            if (m_ShowFinger)
            {
                ShowFinger();
            }
        }
        else
        {
            Hide();
        }
    }

    private bool NeedShow()
    {
        if(m_GuideType == GuideType.Garderobe_FirstUsePendant)
        {
            NewPlayerGuideCtrl.NeedShow(m_GuideType, null);
        }
        return false;
    }

    /// <summary>
    /// Every returning case requires this guide's own mark to be unset. GetMark returns true when
    /// settings are missing or the player is not new, so every rule yields false for such players;
    /// types not listed fall to false.
    /// </summary>
    public static bool NeedShow(GuideType guideType, object param = null)
    {
        switch (guideType)
        {
            case GuideType.Lobby_LuckyToyButtonOpen:
            case GuideType.Lobby_SkinTimeOut:
            case GuideType.Garderobe_ComposeSkin:
            case GuideType.Garderobe_UseSkin:
            case GuideType.CommonReward_GetNewPendant:
            case GuideType.Garderobe_FirstUsePendant:
            case GuideType.Garderobe_SkinEvolution:
                // These types depend only on their own mark.
                return !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Lobby_UseSkin:
                // Lobby rules also need the LobbySkinPanel instance with its state item in a
                // particular state; with no panel they give false.
                return LobbySkinPanel.Instance != null
                    && LobbySkinPanel.Instance.m_GarderobeStateItem.State == (int)GarderobeItemState.UnUsedNewSkin
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Lobby_SkinEvolution:
                return LobbySkinPanel.Instance != null
                    && LobbySkinPanel.Instance.m_GarderobeStateItem.State == (int)GarderobeItemState.SkinCanUpgrade
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Lobby_SkinCanCompose:
                return LobbySkinPanel.Instance != null
                    && LobbySkinPanel.Instance.m_GarderobeStateItem.State == (int)GarderobeItemState.ConditionCanComposite
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Lobby_JoinBattleUseNewSkin:
                if (LocalPlayerDatabase.PlayerInfo != null)
                {
                    // With skin 10103 equipped this is false. With another skin it is true only
                    // once Garderobe_UseSkin is marked and this guide is not. Null player info
                    // falls through to false.
                    return LocalPlayerDatabase.PlayerInfo.currentSkin.skinID != 10103
                        && NewPlayerGuideManager.GetMark(GuideType.Garderobe_UseSkin)
                        && !NewPlayerGuideManager.GetMark(guideType);
                }
                break;
            case GuideType.Lobby_GotoDrawForeverSkin:
                // Chained guide: true only after both earlier guides are marked and before this
                // one is.
                return NewPlayerGuideManager.GetMark(GuideType.Lobby_LuckyToyButtonOpen)
                    && NewPlayerGuideManager.GetMark(GuideType.Lobby_SkinTimeOut)
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.InGame_NewSkin:
                // False in witness mode or with skin 10103 equipped.
                return !GameRuntimeMP.WitnessMode
                    && LocalPlayerDatabase.PlayerInfo.currentSkin.skinID != 10103
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Lobby_GetNewPendant:
                return LobbySkinPanel.Instance != null
                    && LobbySkinPanel.Instance.m_GarderobeStateItem.State == (int)GarderobeItemState.UnusedNewPendant
                    && !NewPlayerGuideManager.GetMark(guideType);
            case GuideType.Garderobe_UseNewPendant:
                // The caller must pass the AdornmentTemplate; a null or differently typed param
                // returns false. The item must be an owned pendant whose red point is active.
                AdornmentTemplate a = param as AdornmentTemplate;
                if (a != null)
                {
                    return a.m_AdornmentType == AdornmentType.Pendant
                          && LocalPlayerDatabase.IsPendantOwned(a.m_ItemID)
                          && a.m_RedPoint.activeSelf
                          && !NewPlayerGuideManager.GetMark(guideType);
                }
                break;
            case GuideType.Lobby_JoinBattleUseNewPendant:
                if (LocalPlayerDatabase.PlayerInfo != null)
                {
                    // Finds the current skin's relation entry. The result is true only if that
                    // entry has a pendant id above 0 and Lobby_JoinBattleUseNewSkin is already
                    // marked.
                    var b = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.skinRelation, p => p.skinID == LocalPlayerDatabase.PlayerInfo.currentSkin.skinID);
                    return NewPlayerGuideManager.GetMark(GuideType.Lobby_JoinBattleUseNewSkin) 
                        && b != null && b.pendantID > 0
                        && !NewPlayerGuideManager.GetMark(guideType);
                }
                break;
            case GuideType.Garderobe_UseSkinAfterCompose:
                // Needs both Garderobe_UseSkin and Garderobe_ComposeSkin to be marked.
                return NewPlayerGuideManager.GetMark(GuideType.Garderobe_UseSkin)
                    && NewPlayerGuideManager.GetMark(GuideType.Garderobe_ComposeSkin)
                    && !NewPlayerGuideManager.GetMark(guideType);
            default:
                break;
        }
        return false;
    }

    private void ShowTip()
    {
        // Creation needs ConfirmCtrl.Inst. Without it nothing is created or shown, and a later
        // show tries again.
        if (m_TipObj == null && ConfirmCtrl.Inst != null)
        {
            m_TipObj = ConfirmCtrl.Inst.CreateTip(m_TipText, m_TipParent, m_TipPos);
            m_TipObj.transform.localScale = m_TipScale;
        }
        if (m_TipObj != null)
        {
            // The effect controller on the tip is switched by m_EnableEffectCtrl on every show,
            // not only at creation.
            m_TipObj.GetComponent<UIEffectController>().enabled = m_EnableEffectCtrl;
            m_TipObj.SetActive(true);
        }
    }

    private void ShowFinger()
    {
        if (m_FingerObj == null && ConfirmCtrl.Inst != null)
        {
            m_FingerObj = ConfirmCtrl.Inst.CreateFinger(m_FingerParent, m_FingerPos);
            m_FingerObj.transform.localScale = m_FingerScale;
        }
        if (m_FingerObj != null)
        {
            m_FingerObj.GetComponent<UIEffectController>().enabled = m_EnableEffectCtrl;
            m_FingerObj.SetActive(true);
        }
    }

    void SetGuideMark()
    {
        // Records the guide as done in the manager, which also sends the updated mask over HTTP.
        NewPlayerGuideManager.SetMark(m_GuideType);
    }

    /// <summary>
    /// Deactivates rather than destroys, so a later show reuses the same objects.
    /// </summary>
    void Hide()
    {
        if (m_FingerObj != null)
        {
            m_FingerObj.SetActive(false);
        }
        if (m_TipObj != null)
        {
            m_TipObj.SetActive(false);
        }
    }
}
