/*
 * Plays the end-of-season summary as a series of steps set up in the inspector. Start hides the
 * action buttons, requests a refresh if no summary is cached, and then continues in Initialize.
 * Initialize fills the old and new grade badges, the reward box and the rank percentage. NextStep
 * moves m_CurrentStep forward, fires that step's UnityEvent, sets the bubble text for steps 0 to
 * 3, and schedules itself again when nextDelay is positive. A step with no delay waits for an
 * outside call, such as the box-open callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GradeSummaryUI : MonoBehaviour
{
    [Serializable]
    public class StepParam
    {
        /// <summary>
        /// Seconds before the next step runs by itself; 0 or less holds the sequence until NextStep
        /// is called again.
        /// </summary>
        public float nextDelay;

        public UnityEvent action;
    }

    public StepParam[] m_StepParams;

    public GradeItem m_OldGradeItem;

    public GradeItem m_NewGradeItem;

    public BoxSprite m_Box;

    public BoxOpenUI m_BoxOpenUI;

    public UIPopup m_SharePreviewUI;

    public GameObject m_ShareButton;

    public GameObject m_OpenNewSeasonButton;

    public GameObject m_OpenBoxButton;

    public Text m_EvaluationTxt;

    public Text m_BubbleTxt;

    public GameObject m_OldGradeEffect;

    public GameObject m_OldGradeUpEffect;

    public GameObject m_FlyEffect;

    public Animator m_FlyAnimator;

    private int m_CurrentStep;

    private void Start()
    {
        m_OpenBoxButton.SetActive(value: false);
        m_OldGradeUpEffect.SetActive(value: false);
        m_ShareButton.SetActive(value: false);
        m_OpenNewSeasonButton.SetActive(value: false);
        if (LocalPlayerDatabase.GradeSummaryInfo == null)
        {
            LocalPlayerDatabase.RefreshGradeSummary(Initialize, true);
        }
        else
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        m_OldGradeItem.SetGrade(LocalPlayerDatabase.GradeSummaryInfo.lastGrade);
        m_NewGradeItem.SetGrade(LocalPlayerDatabase.GradeSummaryInfo.newGrade);
        m_Box.SetBoxId(LocalPlayerDatabase.GradeSummaryInfo.boxID, null);
        m_EvaluationTxt.text = LocalPlayerDatabase.GradeSummaryInfo.rank.value + "%";
        // Starts at -1 so the first NextStep lands on step 0.
        m_CurrentStep = -1;
        NextStep();
    }

    public void NextStep()
    {
        // With 5 steps, the call after step 4 raises the index to 5; later calls return here and
        // change nothing.
        if (m_CurrentStep >= m_StepParams.Length)
        {
            return;
        }
        m_CurrentStep++;
        if (m_CurrentStep < m_StepParams.Length)
        {
            StepParam stepParam = m_StepParams[m_CurrentStep];
            // The step's event runs before the bubble text is set.
            stepParam.action.Invoke();
            string text = string.Empty;
            switch (m_CurrentStep)
            {
                case 0:
                    {
						int currentSummaryTimeStamp = LocalPlayerDatabase.GradeSummaryInfo.currentSummaryTimeStamp;
                        // Uses the summary timestamp with a -18000 offset passed to GetDate; if
                        // there is no timestamp, it falls back to one month before now.
                        DateTime date = currentSummaryTimeStamp > 0 ? UtcTimeStamp.GetDate(currentSummaryTimeStamp, -18000) : UtcTimeStamp.NowDateTime.AddMonths(-1);
                        string arg = $"{date.Year}{Localization.Year}{date.Month}{Localization.Month}";
                        text = string.Format(Localization.WordSeasonOverTips1, arg);
                        break;
                    }
                case 1:
                    {
                        GradeMappingInfo gradeMapping;
                        GradeInfo gradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.GradeSummaryInfo.lastGrade, out gradeMapping);
                        text = gradeInfo.SeasonEndTips;
                        break;
                    }
                case 2:
                    text = Localization.WordSeasonOverTips2;
                    break;
                case 3:
                    {
                        GradeMappingInfo gradeMapping;
                        GradeInfo gradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.GradeSummaryInfo.newGrade, out gradeMapping);
                        text = string.Format(Localization.WordSeasonOverTips3, gradeInfo.Name);
                        // Snaps to zero scale, then grows over 0.3 s after a 1 s delay; the rank
                        // panel's TweenScale is turned off so only DOTween drives its scale.
                        m_ShareButton.transform.parent.DOScale(0f, 0f);
                        m_ShareButton.transform.parent.DOScale(1f, 0.3f).SetDelay(1f);
                        m_EvaluationTxt.transform.parent.GetComponent<TweenScale>().enabled = false;
                        m_EvaluationTxt.transform.parent.DOScale(0f, 0f);
                        m_EvaluationTxt.transform.parent.DOScale(1f, 0.3f).SetDelay(1f);
                        break;
                    }
            }
            m_BubbleTxt.text = text;
            // A zero delay means this step waits for a button or callback to call NextStep.
            if (stepParam.nextDelay > 0f)
            {
                // Invoke looks the method up by name, so renaming NextStep would silently break
                // the chain.
                Invoke("NextStep", stepParam.nextDelay);
            }
        }
    }

    public void AnimateShowBoxButton()
    {
        TweenAnchorPosition component = m_OldGradeItem.GetComponent<TweenAnchorPosition>();
        if (component != null)
        {
            component.enabled = true;
        }
        TweenScale component2 = m_OldGradeItem.GetComponent<TweenScale>();
        if (component2 != null)
        {
            component2.enabled = true;
        }
        m_OldGradeItem.GetComponent<Animator>().enabled = false;
        m_OldGradeEffect.SetActive(value: false);
        m_FlyEffect.SetActive(value: false);
        // Waits for the position tween's delay plus duration, so CompleteMoving starts when the
        // badge arrives.
        Invoke("CompleteMoving", component.m_Duration + component.m_Delay);
    }

    private void CompleteMoving()
    {
        m_OldGradeUpEffect.SetActive(value: true);
        m_FlyEffect.SetActive(value: true);
        m_FlyAnimator.enabled = true;
        // The open-box button appears 1.5 s after the landing effects start.
        Invoke("EnableBoxButton", 1.5f);
    }

    private void EnableBoxButton()
    {
        m_OpenBoxButton.SetActive(value: true);
    }

    public void OnOpenClicked()
    {
        // When opening finishes, the callback saves the receipt time under this key and then moves
        // to the next step.
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, LocalPlayerDatabase.GradeSummaryInfo.boxID, GameMessages.BoxType.GradeSummary, delegate
        {
            LocalPlayerDatabase.SetPrefValue("LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY", UtcTimeStamp.Now);
            NextStep();
        });
    }

    public void EnableShareButton()
    {
        // Sharing needs sharing enabled and a last grade that is not the negative locked value;
        // the new-season button shows either way.
        if (LocalPlayerDatabase.EnableSharing && LocalPlayerDatabase.GradeSummaryInfo.lastGrade >= 0)
        {
            m_ShareButton.SetActive(value: true);
            m_OpenNewSeasonButton.SetActive(value: true);
        }
        else
        {
            m_OpenNewSeasonButton.SetActive(value: true);
        }
    }

    public void OnShare()
    {
        LocalPlayerDatabase.OnFbShare();
    }

    public void OnOpenNewSeason()
    {
        GoBack();
    }

    private void GoBack()
    {
        GetComponent<UIPage>().GoBack();
    }
}
