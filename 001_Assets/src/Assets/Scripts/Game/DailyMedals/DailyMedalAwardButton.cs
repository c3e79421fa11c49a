/*
 * Shows the player's progress toward a daily medal target and lets them open a reward box once the
 * target is reached. On start it subscribes to LocalPlayerDatabase.OnDailyMedalChanged, then
 * either requests medal info or draws the info already cached. Each change queues cup values from
 * GameRuntimeMP.DailyMedalCups. Update plays one effect per queued cup, spaced by the m_waiting
 * flag and Invoke timers, and the progress bar steps forward one medal per effect. When the last
 * cup plays, or nothing is queued, OnEffEnd draws the final state and fires OnDailyMedalEffEnd
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameMessages;
using System.Collections;


public class DailyMedalAwardButton : MonoBehaviour
{
    /// <summary>
    /// OnEffEnd clears this callback right after invoking it, so a listener runs once per
    /// assignment.
    /// </summary>
    public Delegates.VoidCallback OnDailyMedalEffEnd;

    public BoxOpenUI m_BoxOpenUI;

    public UIProgressImage m_progressImage;
    public Text m_ProcessText;
    public UIStateItem m_StateItem;
    public int m_maxMedals;

    public GameObject m_Tips;
    public Text m_TipsText;

    public RectTransform m_FxRect;
    public GameObject m_DailyMedalsFx;

    /// <summary>
    /// Cup values waiting for an effect. Each value is one larger than the UIStateImage state it
    /// sets.
    /// </summary>
    private Queue<int> m_cupsList = new Queue<int>();
    private int m_TotalMedalNum;
    private HttpResponseDailyMedalAward m_awardInfo;
    /// <summary>
    /// Medal count currently on screen while effects play. It trails m_TotalMedalNum by one step
    /// per played cup.
    /// </summary>
    private int m_PreMedalsNum;
    /// <summary>
    /// Set when an effect starts and cleared by SetWaitingFalse 0.4 s later, so effects start at
    /// least 0.4 s apart.
    /// </summary>
    private bool m_waiting = false;


    private void Start()
    {
        m_Tips.SetActive(false);
        m_cupsList.Clear();
        // In offline mode no subscription is made and no info is loaded, so the button keeps its
        // prefab state.
        if (OfflineManager.Inst.IsOffline) return;
        LocalPlayerDatabase.OnDailyMedalChanged += UpdateState;
        if (LocalPlayerDatabase.DailyMedalsInfo == null)
            RefreshDailyMedalInfo();
        else
            Initialize();

    }

    private void Update()
    {
        if (m_cupsList.Count > 0 && !m_waiting)
        {
            if (m_DailyMedalsFx == null) return;
            // When only the last cup remains, OnEffEnd is scheduled at 1.2 s. That is after this
            // cup's progress step at 1 s, so the final state overwrites the stepped display.
            if (m_cupsList.Count == 1)
                Invoke("OnEffEnd",1.2f);
            m_waiting = true;
            //播放特效
            GameObject go = Instantiate(m_DailyMedalsFx, m_FxRect, false);
            // Queued values are one-based; for example, a queued 3 sets image state 2.
            int cup = m_cupsList.Dequeue()-1;
            go.GetComponentInChildren<UIStateImage>().State = cup;
            Invoke("SetProcessVaule" , 1f);
            Invoke("SetWaitingFalse", 0.4f);
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnDailyMedalChanged -= UpdateState;
    }


    void Initialize()
    {
        var info = LocalPlayerDatabase.DailyMedalsInfo;
        if (info == null)
            return;
        m_awardInfo = LocalPlayerDatabase.DailyMedalsInfo;
        // Both counts start equal, so there is no stepping to do until new cups arrive.
        m_PreMedalsNum = info.dailyMedalNum;
        m_TotalMedalNum = info.dailyMedalNum;
        SetState(info.dailyMedalNum, info.hadReceive);
    }


    /// <summary>
    /// Below m_maxMedals it shows the count and the progress; at or above it, hadReceive chooses
    /// CanClick or HadReceived, and the progress text is left unchanged. For example, with a target
    /// of 5, a count of 3 shows "3/5", and a count of 5 with hadReceive false gives CanClick.
    /// </summary>
    void SetState(int curCount, bool hadReceive)
    {
        if (curCount < m_maxMedals)
        {
            m_StateItem.State = (int)DailyMedalState.Normal;
            m_progressImage.m_Progress = curCount;
            m_ProcessText.text = curCount + "/" + m_maxMedals;

        }
        else
        {
            if (hadReceive == false)
            {
                m_StateItem.State = (int)DailyMedalState.CanClick;
            }
            else
            {
                m_StateItem.State = (int)DailyMedalState.HadReceived;
            }
        }
    }

    public void RefreshDailyMedalInfo()
    {
        LocalPlayerDatabase.RefreshDailyMedalInfo();
    }


    void UpdateState()
    {
        m_awardInfo = LocalPlayerDatabase.DailyMedalsInfo;
        if (m_awardInfo != null)
        {
            m_TotalMedalNum = m_awardInfo.dailyMedalNum;
            var cups = GameRuntimeMP.DailyMedalCups;
            // Effects are queued only when new cups were reported and the award is not yet taken.
            // Otherwise the final state is drawn at once.
            if (cups.Count > 0 && !m_awardInfo.hadReceive)
            {
                for (int i = 0; i < cups.Count; i++)
                {
                    m_cupsList.Enqueue((int)cups[i]);
                }
            }
            else
            {
                OnEffEnd();
            }

        }
        else
        {
            OnEffEnd();
        }
    }

    void SetProcessVaule()
    {
        // Example: shown count 2, total 4, two cups queued. The first call shows 3; the second
        // reaches 4, which is not below the total, so nothing is drawn, and OnEffEnd later draws 4
        // through SetState.
        m_PreMedalsNum += 1;
        if (m_PreMedalsNum < m_TotalMedalNum)
        {
            m_progressImage.m_Progress = m_PreMedalsNum;
            m_ProcessText.text = m_PreMedalsNum + "/" + m_maxMedals;
        }
    }

    void SetWaitingFalse()
    {
        m_waiting = false;
    }


    public void OnNoCompleteClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
            return;
        }
        if (m_awardInfo == null)
            return;
        // The tip shows how many medals are still missing; for example, a target of 5 with 3
        // earned gives 2.
        m_TipsText.text = string.Format(Localization.TipsDailyMedalsAward, m_maxMedals - m_TotalMedalNum);
        m_Tips.SetActive(true);
        Invoke("SetTipsDisable", 2f);
    }

    public void OnCompleteClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
            return;
        }
        if (m_awardInfo == null)
            return;
        // When the box flow finishes, OnCompleteReceiveAward reloads the medal info.
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_awardInfo.boxID, BoxType.DailyMedals, OnCompleteReceiveAward);

    }

    void OnDailyMedalAwardClick()
    {
        if (m_awardInfo == null)
            return;
        // Shows the same tip as OnNoCompleteClick, but only below the target and without the
        // offline check.
        if (m_TotalMedalNum < m_maxMedals)
        {
            m_TipsText.text = string.Format(Localization.TipsDailyMedalsAward, m_maxMedals - m_TotalMedalNum);
            m_Tips.SetActive(true);
            Invoke("SetTipsDisable", 2f);
        }
    }


    void OnCompleteReceiveAward()
    {
        RefreshDailyMedalInfo();
    }

    void SetTipsDisable()
    {
        m_Tips.SetActive(false);

    }
    void OnEffEnd()
    {
        var info = LocalPlayerDatabase.DailyMedalsInfo;
        if (info != null)
            SetState(info.dailyMedalNum, info.hadReceive);
        if (OnDailyMedalEffEnd != null)
        {
            OnDailyMedalEffEnd.Invoke();
            OnDailyMedalEffEnd = null;
        }
    }

    public bool IsDailyMedalNotReach
    {
        get
        {
            // Returns false when no info is loaded.
            return LocalPlayerDatabase.DailyMedalsInfo != null && LocalPlayerDatabase.DailyMedalsInfo.dailyMedalNum < m_maxMedals;
        }
    }

}
