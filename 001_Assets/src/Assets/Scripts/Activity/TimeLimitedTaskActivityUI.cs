/*
 * Shows one activity page of time-limited tasks for m_moduleID. SetModuleID, returning to the
 * activity lobby and each successful claim call ReSetInfo, which asks LocalPlayerDatabase to
 * refresh task info. OnRefreshInfo then copies the shared info and loads the activity text if it
 * is not cached, so that RefreshUI can draw the date range, the sorted task rows, the description
 * and the help button. Claiming a task sends a receive request and, on success, shows the rewards.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class TimeLimitedTaskActivityUI : ActivityLobbyPage
{
    private HttpResponseTimeLimitedTaskActivityInfos m_taskInfo;
    public Text m_Date;
    public TimeLimitedTaskItem m_RewardItem;
    public CommonRewardPopupUI m_CommonRewardUI;
    public CommonHelpUI m_CommonHelpUI;
    public Button m_HelpButton;
    public Text m_DescriptionText;
    /// <summary>
    /// A pool of rows that grows to the largest task count seen and never shrinks; unused rows are
    /// hidden.
    /// </summary>
    private System.Collections.Generic.List<TimeLimitedTaskItem> m_RewardList;
    /// <summary>
    /// The time entry from settings whose moduleID matches this page; it is set by RefreshTime.
    /// </summary>
    private ActivityTime m_time;

    private void Awake()
    {
        m_RewardList = new System.Collections.Generic.List<TimeLimitedTaskItem>();
        ActivityLobby.Inst.OnComeBack += ReSetInfo;
    }

    private void OnDestroy()
    {
        ActivityLobby.Inst.OnComeBack -= ReSetInfo;
    }

    /// <summary>
    /// Listeners are removed before adding so that enabling the page again does not stack duplicate
    /// handlers.
    /// </summary>
    private void OnEnable()
    {
        m_HelpButton.onClick.RemoveAllListeners();
        m_HelpButton.onClick.AddListener(OnHelpBtnClick);
    }

    private void ReSetInfo()
    {
        LocalPlayerDatabase.RefreshTimeLimitedTaskInfo(m_moduleID, OnRefreshInfo);
    }

    public override void SetModuleID(int moduleID)
    {
        base.SetModuleID(moduleID);
        ReSetInfo();
    }

    private void OnRefreshInfo()
    {
        m_taskInfo = LocalPlayerDatabase.TimeLimitedTaskActitvityInfos;
        // The activity text is fetched only once. When it is missing, RefreshUI runs as the fetch
        // callback; otherwise it runs right away.
        if (LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage == null)
        {
            LocalPlayerDatabase.RefreshTimeLimitedTaskTextMessage(RefreshUI);
        }
        else
        {
            RefreshUI();
        }

        ModuleStatusTip.Inst.RefreshStatus();
    }

    private void RefreshTime()
    {
        // Scans every entry, so the last match wins. If none match, m_time keeps its earlier value
        // and is null only before any match.
        for (int i = 0; i < LocalPlayerDatabase.Settings.timeLimitedTaskTime.Length; i++)
        {
            if (LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].moduleID == m_moduleID)
                m_time = LocalPlayerDatabase.Settings.timeLimitedTaskTime[i];
        }
    }

    private void RefreshUI()
    {
        if (m_taskInfo == null)
        {
            Debug.LogError("TimeLimitedTaskActivityUI RefreshUI Error:m_taskInfo value is null,moduleID = " + m_moduleID);
            return;
        }
        RefreshTime();
        if (m_time == null)
        {
            Debug.LogError("TimeLimitedTaskActivityUI RefreshUI Error:m_time value is null,moduleID = " + m_moduleID);
            return;
        }
        m_Date.text = UITimeText.FormatDateTime(m_time.beginDate)+"-"+UITimeText.FormatDateTime(m_time.endDate);

        // All pooled rows are hidden first, so rows beyond the new task count stay hidden.
        for (int i = m_RewardList.Count - 1; i >= 0; i--)
        {
            m_RewardList[i].gameObject.SetActive(false);
        }

        // Each entry is stamped with its server position so that myComparer can keep server order
        // among tasks with equal status, since List.Sort is not stable.
        for (int i = 0; i < m_taskInfo.infoList.Length; i++)
        {
            m_taskInfo.infoList[i].index = i;
        }

        var temp = new System.Collections.Generic.List<TimeLimitedTaskInfo>(m_taskInfo.infoList);
        temp.Sort(new myComparer());

        for (int i = 0; i < temp.Count; i++)
        {
            if (m_RewardList.Count <= i)
            {
                // New rows are cloned from the template under the same parent.
                m_RewardList.Add(Instantiate(m_RewardItem.gameObject, m_RewardItem.transform.parent).GetComponent<TimeLimitedTaskItem>());
            }
            var info = temp[i];
            m_RewardList[i].SetInfo(info.taskID, info.taskType, info.awardItems, info.completedTimes, info.targetTimes, info.receiveStatus);
            m_RewardList[i].OnGetButtonClick = OnGetBtnClick;
            m_RewardList[i].gameObject.SetActive(true);
        }

        // The help button shows only when a matching module entry has a non-empty help title.
        m_HelpButton.gameObject.SetActive(false);
        if (LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage != null)
        {
            var textInfo = LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage;
            for (int i = 0; i < textInfo.moduleID.Length; i++)
            {
                if (textInfo.moduleID[i] == m_moduleID)
                {
                    m_DescriptionText.text = textInfo.descriptionText[i];
                    if (!string.IsNullOrEmpty(textInfo.helpTitleText[i]))
                    {
                        m_HelpButton.gameObject.SetActive(true);
                    }
                }
            }
        }

    }

    private void OnGetBtnClick(int taskID)
    {
        HttpRequestTimeLimitedTaskActivityReceive msg = new HttpRequestTimeLimitedTaskActivityReceive();
        msg.taskID = taskID;
        msg.moduleID = m_moduleID;

        GameHttpManager.Inst.Send<HttpResponseTimeLimitedTaskActivityReceive>(msg, (response) =>
        {
            OnShowReward(msg.taskID, response);

        });

    }


    public void OnJumpBack()
    {
        ReSetInfo();
    }


    private void OnShowReward(int taskID, HttpResponseTimeLimitedTaskActivityReceive response)
    {
        // Any nonzero success value shows nothing and skips the reload.
        if (response.success != 0) return;

        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_CommonRewardUI, OnRewardShowComplete);
        ItemInfo[] items = response.items;
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                popup.AddDropItem(items[i]);
            }
        }

        // Reloads the task info so the claimed row shows its new state.
        ReSetInfo();
    }

    void OnRewardShowComplete()
    {
    }

    private void OnHelpBtnClick()
    {
        var popup = CommonHelpUI.Show(m_CommonHelpUI);
        if (LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage != null)
        {
            var textInfo = LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage;
            for (int i = 0; i < textInfo.moduleID.Length; i++)
            {
                if (textInfo.moduleID[i] == m_moduleID)
                {
                    m_DescriptionText.text = textInfo.descriptionText[i];
                    popup.SetMessage(textInfo.helpTitleText[i], textInfo.helpText[i]);
                }
            }

        }
    }

    /// <summary>
    /// Sorts by receiveStatus ascending, then by server index. For example, statuses [2,1,1] at
    /// indexes 0,1,2 sort to index 1, index 2, index 0.
    /// </summary>
    public class myComparer : System.Collections.Generic.IComparer<TimeLimitedTaskInfo>
    {
        public int Compare(TimeLimitedTaskInfo x, TimeLimitedTaskInfo y)
        {
            //判断优先级，领取状态优先
            if (x.receiveStatus != y.receiveStatus)
                return x.receiveStatus.CompareTo(y.receiveStatus);

            return x.index.CompareTo(y.index);
        }
    }
}
