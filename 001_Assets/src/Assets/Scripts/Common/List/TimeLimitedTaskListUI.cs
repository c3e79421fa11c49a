/*
 * Shows a reusable list of time-limited tasks for one module id, using the same row pool and
 * ordering as the activity page. Reloads are requested through m_Dirty: enabling, coming back to
 * the UI, a changed module id and a successful claim each set the flag. Update turns it into at
 * most one ReSetInfo per frame. ReSetInfo fetches task info for the module, RefreshUI lays out the
 * sorted rows, and an optional callback runs when a reward popup completes.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class TimeLimitedTaskListUI : UIEventListener
{
    public TimeLimitedTaskItem m_RewardItem;
    public CommonRewardPopupUI m_CommonRewardUI;

    private HttpResponseTimeLimitedTaskActivityInfos m_taskInfo;
    private int m_ModuleID;
    private System.Collections.Generic.List<TimeLimitedTaskItem> m_RewardList = new System.Collections.Generic.List<TimeLimitedTaskItem>();
    private Delegates.VoidCallback m_OnRewardShowComplete;


    /// <summary>
    /// Several requests in one frame merge into a single reload in the next Update.
    /// </summary>
    private bool m_Dirty;

    private void MakeDirty()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            m_Dirty = false;
            ReSetInfo();
        }
    }

    private void OnEnable()
    {
        MakeDirty();
    }

    public override void OnComeBackUI()
    {
        MakeDirty();
    }


    public void SetModuleID(int moduleID, Delegates.VoidCallback onRewardShowCompelte = null)
    {
        // Passing the current id does nothing, so the callback is not replaced either.
        if (m_ModuleID != moduleID)
        {
            m_ModuleID = moduleID;
            m_OnRewardShowComplete = onRewardShowCompelte;
            MakeDirty();
        }
    }

    void ReSetInfo()
    {
        // m_ModuleID starts at 0, so nothing loads until a positive id is set.
        if (m_ModuleID > 0)
        {
            LocalPlayerDatabase.RefreshTimeLimitedTaskInfo(m_ModuleID, OnRefreshInfo);
        }
    }

    void OnRefreshInfo()
    {
        m_taskInfo = LocalPlayerDatabase.TimeLimitedTaskActitvityInfos;
        RefreshUI();
    }

    void RefreshUI()
    {
        if (m_taskInfo == null)
        {
            Debug.LogError("TimeLimitedTaskListUI RefreshUI Error:m_taskInfo value is null,moduleID = " + m_ModuleID);
            return;
        }

        // All pooled rows are hidden first, so rows beyond the new count stay hidden.
        for (int i = m_RewardList.Count - 1; i >= 0; i--)
        {
            m_RewardList[i].gameObject.SetActive(false);
        }

        // Each entry is stamped with its server position so the comparer keeps server order among
        // equal statuses.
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
                m_RewardList.Add(Instantiate(m_RewardItem.gameObject, m_RewardItem.transform.parent).GetComponent<TimeLimitedTaskItem>());
            }
            var info = temp[i];
            m_RewardList[i].SetInfo(info.taskID, info.taskType, info.awardItems, info.completedTimes, info.targetTimes, info.receiveStatus);
            m_RewardList[i].OnGetButtonClick = OnGetBtnClick;
            m_RewardList[i].gameObject.SetActive(true);
        }
    }


    private void OnGetBtnClick(int taskID)
    {
        HttpRequestTimeLimitedTaskActivityReceive msg = new HttpRequestTimeLimitedTaskActivityReceive();
        msg.taskID = taskID;
        msg.moduleID = m_ModuleID;

        GameHttpManager.Inst.Send<HttpResponseTimeLimitedTaskActivityReceive>(msg, (response) =>
        {
            OnShowReward(msg.taskID, response);
        });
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

        // The reload waits for the next Update instead of running at once.
        MakeDirty();
    }

    /// <summary>
    /// Runs the callback given to SetModuleID, if one was given.
    /// </summary>
    void OnRewardShowComplete()
    {
        if (m_OnRewardShowComplete != null)
        {
            m_OnRewardShowComplete();
        }
    }


    /// <summary>
    /// Sorts by receiveStatus ascending, then by server index, the same way as the activity page.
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
