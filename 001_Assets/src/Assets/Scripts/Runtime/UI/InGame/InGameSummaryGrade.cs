/*
 * Builds the grade section of the end-of-game summary from GameRuntimeMP.GameRewards. SetInfo
 * picks one of three layouts. The first is a locked state when grade-up is locked. The second is
 * the InGameSummaryGradeDown view when the first condition's medal has type 3. The third is a
 * condition list with a slide-in tween sequence and a grade effect from the old grade to the new
 * one. With one condition or an unchanged grade, several tween delays are shortened together so
 * their relative timing stays aligned. ReadyShowNextButton tells the parent page it may show its
 * next button and pops the grade-up page once. The ad methods grant a diamond reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameSummaryGrade : MonoBehaviour
{
    public InGameSummaryGradeDown m_GradeDown;
    public Transform m_Bg;
    public UIStateItem m_TipsItem;
    public InGameGradeEffect m_GradeEffect;
    public UIStateItem[] m_GradeConditions;
    public GameObject m_SkipButton;
    public UIStateItem m_GradeDisable;
    public Button m_ShareButton;
    public UIPopup m_PreviewUI;
    public GameObject m_AdButton;
    public Text m_AdCountTxt;
    public CommonRewardPopupUI m_CommonRewardPopupUI;
    public UIPopup m_GradeUpPage;

    /// <summary>
    /// Set only when both the grade number and its mapped GradeId rose; ReadyShowNextButton
    /// consumes and clears it.
    /// </summary>
    private bool m_IsGradeUp ;

    void Start()
    {
        if (Application.isPlaying)
        {
            SetInfo(GameRuntimeMP.GameRewards);
        }
    }

    void SetInfo(GameMessages.HttpResponseGameRewards rewards)
    {
        // All three buttons start hidden and each path re-enables only what it needs; with null
        // rewards they stay hidden.
        m_AdButton.SetActive(false);
        m_SkipButton.SetActive(false);
        m_ShareButton.gameObject.SetActive(false);

        if (rewards == null)
        {
            return;
        }

        // The ad button appears only if the availability check succeeds, and its label shows the
        // award value.
        AdSDKManager.Inst.CheckHasAd(GameMessages.ADawardType.AD_SUMMARY_DIAMOND, () =>
        {
            GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_SUMMARY_DIAMOND);
            m_AdCountTxt.text = "x" + adInfo.awardValue;
            m_AdButton.SetActive(true);
        },
        () =>
        {
            m_AdButton.SetActive(false);
        }); 


	// Locked layout: the root state is 1. m_GradeDisable gets state 2 for the evening lock,
	// otherwise 1 in MessMode and 0 elsewhere. No animation runs, so ReadyShowNextButton is called
	// at once.
	if(rewards.gradeUpLockedInEvening || rewards.gradeUpLocked)
	{
		GetComponent<UIStateItem>().State = 1;
		m_GradeDisable.State = (rewards.gradeUpLockedInEvening? 2 : (GameRuntimeMP.MessMode? 1 : 0));
        
        if (rewards.gradeUpLockedInEvening)
        {
            m_GradeDisable.ActiveText.text = Localization.GradeLockedInEveningTips;
        }
		
		ReadyShowNextButton();
        m_GradeEffect.transform.parent.gameObject.SetActive(false);
		return;
	}


        if(IsGradeDown(rewards.upgradeInfos))
        {
            m_GradeDown.gameObject.SetActive(true);
            m_GradeDown.SetInfo(rewards.upgradeInfos, rewards.newGrade);
            m_Bg.gameObject.SetActive(false);
            m_GradeEffect.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            UIStateItem item = GetComponent<UIStateItem>();
            item.State = 0;
            // The wait on the active condition panel starts before the tween delays below are
            // changed.
            item.ActiveObject.GetComponent<WaitCallback>().StartWait();
            // Each slot is filled from the upgradeInfos entry at the same index, and surplus slots
            // have their parent hidden. State 0 marks a completed condition, 1 an incomplete one.
            for (int i = 0; i < m_GradeConditions.Length; i++)
            {
                if (i >= rewards.upgradeInfos.Length)
                {
                    m_GradeConditions[i].transform.parent.gameObject.SetActive(false);
                    continue;
                }

                GameMessages.UpGradeInfo info = rewards.upgradeInfos[i];
                if (info != null && info.ids != null && m_GradeConditions[i] != null)
                {
                    m_GradeConditions[i].State = (info.completed ? 0 : 1);
                    // One-id conditions use the medal's own Tips2 or Tips3 format with one
                    // required value. Two-id conditions use a shared localized format with two
                    // values and two medal names. Other lengths leave the text as it was.
                    if (info.ids.Length == 1)
                    {
                        MedalInfo medalInfo = LocalResources.MedalTable.Get(info.ids[0]);
                        string fmt = info.completed ? medalInfo.Tips2 : medalInfo.Tips3;
                        m_GradeConditions[i].ActiveText.text = string.Format(fmt, info.requireValues[0]);
                    }
                    else if (info.ids.Length == 2)
                    {
                        MedalInfo info1 = LocalResources.MedalTable.Get(info.ids[0]);
                        MedalInfo info2 = LocalResources.MedalTable.Get(info.ids[1]);
                        string fmt = (info.completed ? Localization.GradeUpConditionTips : Localization.NotGradeUpConditionTips);

                        string tips = string.Format(fmt, info.requireValues[0], info1.Name, info.requireValues[1], info2.Name);
                        m_GradeConditions[i].ActiveText.text = tips;
                    }
                }
            }

            TweenAnchorPosition tap = m_GradeEffect.transform.parent.GetComponent<TweenAnchorPosition>();

            float delay = tap.m_Delay;

            // True when newGrade equals the grade the player has stored, meaning the grade did not
            // change.
            bool reduces = LocalPlayerDatabase.PlayerInfo.publicInfo.grade == rewards.newGrade;
            if (reduces || rewards.upgradeInfos.Length == 1)
            {
                // Slot index 1 is used below, so at least two slots are required.
                if (m_GradeConditions.Length >= 2)
                {
                    TweenAlpha ta1 = m_GradeConditions[1].GetComponent<TweenAlpha>();
                    // The second condition's fade starts 0.8 s earlier.
                    ta1.Tween.SetDelay(ta1.Tween.Delay() - 0.8f).Restart();
                    // The shift p is 2 for one condition with no grade change, 1.1 for one
                    // condition with a changed grade, and 1.6 for several conditions with no grade
                    // change. Example: with m_Delay 3 and one condition after a rise, the slide
                    // starts at 1.9 s.
                    float p = (rewards.upgradeInfos.Length == 1 ? (reduces ? 2f : 1.1f) : 1.6f);

                    delay -= p;
                    tap.Tween.SetDelay(delay).Restart();

                    WaitCallback wc = m_GradeEffect.transform.parent.GetComponent<WaitCallback>();
                    if (wc != null)
                    {
                        wc.m_WaitTime -= p;
                        wc.StartWait();
                    }

                    TweenAnchorPosition ta2 = m_GradeConditions[1].transform.parent.parent.GetComponent<TweenAnchorPosition>();
                    ta2.Tween.SetDelay(ta2.m_Delay - p).Restart();

                    // The wait, the slide tweens and the grade effect all move by the same p so
                    // they stay in step.
                    m_GradeEffect.StartDelay(m_GradeEffect.m_AnimateDelay - p);
                }
            }

            // The background slides to y −108 over the effect slide's duration, starting at the
            // possibly shortened delay.
            m_Bg.DOLocalMoveY(-108f, tap.m_Duration).SetDelay(delay);
            // The local player's stored grade is taken as the grade before this game and compared
            // with newGrade.
            int oldGrade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;

            m_GradeEffect.SetGrade(oldGrade, rewards.newGrade);
            if (rewards.newGrade > oldGrade)
            {
                m_SkipButton.SetActive(true);

                GradeMappingInfo oldGradeInfo;
                LocalResources.GetGradeInfo(oldGrade, out oldGradeInfo);

                GradeMappingInfo newGradeInfo;
                LocalResources.GetGradeInfo(rewards.newGrade, out newGradeInfo);

                // Rising within the same GradeId group does not set the flag, so no grade-up popup
                // is shown.
                m_IsGradeUp = oldGradeInfo.GradeId < newGradeInfo.GradeId;
            }

            if (m_TipsItem != null)
            {
                // Tips show state 0 after a rise and state 1 otherwise.
                m_TipsItem.State = (rewards.newGrade > oldGrade) ? 0 : 1;
            }
        }
    }

    public void ForceFinishConditionAnimation()
    {
        UIStateItem item = GetComponent<UIStateItem>();
        // Acts only in the normal condition layout, and only while the effect container's local y
        // is at least 832.
        if (item.State == 0)
        {
            if (m_GradeEffect.transform.parent.localPosition.y >= 832)
            {
                TweenAlpha[] alphas = item.ActiveObject.GetComponentsInChildren<TweenAlpha>();
                for (int i = 0; i < alphas.Length; i++)
                {
                    // Running fades and scales are killed and snapped to full alpha and unit
                    // scale, so the conditions appear finished at once.
                    alphas[i].Tween.Kill();
                    alphas[i].GetComponent<CanvasGroup>().alpha = 1;
                }

                TweenScale[] scales = item.ActiveObject.GetComponentsInChildren<TweenScale>();
                for (int i = 0; i < scales.Length; i++)
                {
                    scales[i].Tween.Kill();
                    scales[i].transform.localScale = Vector3.one;
                }

                TweenAnchorPosition tap = item.ActiveObject.GetComponent<TweenAnchorPosition>();
                // Restart(false) replays the slide without its start delay.
                tap.Tween.Restart(false);
                m_Bg.DOKill();
                m_Bg.DOLocalMoveY(-108f, tap.m_Duration).Play();
                Transform asp = m_GradeEffect.transform.parent;
                WaitCallback wc = asp.GetComponent<WaitCallback>();

                // The wait is cut to 0.3 s and the grade effect starts after 0.5 s, replacing the
                // longer timings from SetInfo.
                wc.m_WaitTime = 0.3f;
                wc.StartWait();

                TweenAnchorPosition aspTap = asp.GetComponent<TweenAnchorPosition>();
                aspTap.Tween.Restart(false);
                m_GradeEffect.StartDelay(0.5f);
            } 
        }
    }

    public void ReadyShowNextButton()
    {
        InGameSummaryPageUI ui = GetComponentInParent<InGameSummaryPageUI>();
        if (ui != null)
        {
            // Setting this to true fires the parent page's callback if it was false before.
            ui.ReadyShowNextButton = true;
        }
        m_SkipButton.SetActive(false);

        if(m_GradeUpPage != null)
        {
            // The flag is cleared after the popup, so the grade-up page and share button appear at
            // most once per rise.
            if(m_IsGradeUp)
            {
                UILobby.Current.Popup(m_GradeUpPage);
                m_IsGradeUp = false;
                m_ShareButton.gameObject.SetActive(GameRuntimeMP.EnableShareInGame);
            }   
        }
    }

    public void OnShare()
    {
        LocalPlayerDatabase.OnFbShare();
    }

    private bool IsGradeDown(GameMessages.UpGradeInfo[] infos)
    {
        
        // Null or empty infos count as not down. Otherwise the result depends on whether the first
        // id of the first condition maps to a medal of type 3.
        if (infos != null && infos.Length > 0)
        {
            MedalInfo medalInfo = LocalResources.MedalTable.Get(infos[0].ids[0]);
            if (medalInfo != null)
            {
                return medalInfo.Type == 3;
            }
        }
        return false;
    }

    public void OnShowAD()
    {
        AdSDKManager.Inst.ShowAd(GameMessages.AdScene.GETFREESKIN, () =>
        {
            // PlayerPrefs keys are prefixed with the role id. Each watched ad increments the count
            // and records the current time stamp.
            int day_count = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_AD_SUMMARY_DIAMOND_Count");
            PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "_AD_SUMMARY_DIAMOND_Time", UtcTimeStamp.Now);
            PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "_AD_SUMMARY_DIAMOND_Count", day_count + 1);
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)GameMessages.Button.SUMMARY_DIAMOND_AD).ToString(), Application.identifier);
            m_AdButton.SetActive(false);
            // The award id and the ReceiveAdAward callback are passed as they stand.
            LocalPlayerDatabase.ReceiveAdAward(13, ReceiveAdAward);
        }, null);
    }

    public void ReceiveAdAward()
    {
        GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_SUMMARY_DIAMOND);
        // Decrements the cached remaining count, shows the award value in the reward popup, and
        // then refreshes the player's assets.
        adInfo.adCntTdy--;
        CommonRewardPopupUI ui = CommonRewardPopupUI.Show(m_CommonRewardPopupUI);
        DropItem dropItem = LocalResources.DropItemTable.Get(2);
        ui.AddItem(dropItem, adInfo.awardValue, 0, 0, null, null);
        LocalPlayerDatabase.RefreshAssetsInfo();
    }
}
