/*
 * Lists the exchange tasks of one activity module. SetModuleID requests task info. OnRefreshInfo
 * caches that info and fetches the description texts once if they are missing, and RefreshUI then
 * builds the rows. Rows are pooled in m_RewardList, cloned from m_RewardItem, and ordered by
 * receive status and then server order. Claiming a task sends a receive request, shows the
 * returned items and requests task info again, which rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ExchangeTaskActivityUI : ActivityLobbyPage
{
	public class myComparer : IComparer<GameMessages.ExchangeTaskInfo>
	{
		public myComparer()
		{
		
		}

		/// <summary>
		/// Orders rows by ascending receiveStatus, then by the index RefreshUI assigns before
		/// sorting, which keeps server order among ties. For example, statuses [2,0,0] sort as
		/// items 1, 2, 0.
		/// </summary>
		public int Compare(GameMessages.ExchangeTaskInfo x, GameMessages.ExchangeTaskInfo y)
		{
			if(x.receiveStatus != y.receiveStatus)
			{
				return x.receiveStatus.CompareTo(y.receiveStatus);
			}
			else
			{
				return x.index.CompareTo(y.index);
			}
		}
	}

    private GameMessages.HttpResponseExchangeTaskActivityInfos m_taskInfo;
    public Text m_Date;
    public ExchangeTaskItem m_RewardItem;
    public CommonRewardPopupUI m_CommonRewardUI;
    public CommonHelpUI m_CommonHelpUI;
    public Button m_HelpButton;
    public Text m_DescriptionText;
    private List<ExchangeTaskItem> m_RewardList;
    private GameMessages.ActivityTime m_time;

    void Awake()
    {
        m_RewardList = new List<ExchangeTaskItem>();
    }

    void OnEnable()
    {
        m_HelpButton.onClick.RemoveAllListeners();
        m_HelpButton.onClick.AddListener(OnHelpBtnClick);
    }

    public override void SetModuleID(int moduleID)
    {
        base.SetModuleID(moduleID);
        LocalPlayerDatabase.RefreshExchangeTaskInfo(m_moduleID, OnRefreshInfo);
    }

    void OnRefreshInfo()
    {
        m_taskInfo = LocalPlayerDatabase.ExchangeTaskActivityInfos;

        if (LocalPlayerDatabase.MyExchangeTaskActivityTextMessage == null)
        {
            LocalPlayerDatabase.RefreshExchangeTaskTextMessage(RefreshUI);
        }
        else
        {
            RefreshUI();
        }
        //发送通知
        ModuleStatusTip.Inst.RefreshStatus();
    }

    private void RefreshTime()
    {
        // The last entry matching the module wins; with no match, m_time keeps its previous value,
        // which is null on first use.
        for (int i = 0; i < LocalPlayerDatabase.Settings.exchangeTaskTime.Length; ++i)
        {
            if (LocalPlayerDatabase.Settings.exchangeTaskTime[i].moduleID == m_moduleID)
            {
                m_time = LocalPlayerDatabase.Settings.exchangeTaskTime[i];
            }
        }
    }

    private void RefreshUI()
    {
		if(m_taskInfo == null)
		{
			Debug.LogError("ExchangeTaskActivityUI RefreshUI Error:m_RewardItem value is null,moduleID = " + m_moduleID);
			return;
		}

        RefreshTime();

        if (m_time == null)
        {
            Debug.LogError("ExchangeTaskActivityUI RefreshUI Error:m_time value is null,moduleID = " + m_moduleID);
            return;
        }

        m_Date.text = UITimeText.FormatDateTime(m_time.beginDate) + '-' + UITimeText.FormatDateTime(m_time.endDate);

        // Hides every pooled row first so rows beyond the current task count stay hidden.
        for (int i = 0; i < m_RewardList.Count; ++i)
        {
            m_RewardList[i].gameObject.SetActive(false);
        }

        // Writes positions into the cached task objects, giving the comparer a stable tiebreak.
        for(int i = 0;i<m_taskInfo.infoList.Length;++i)
        {
			m_taskInfo.infoList[i].index = i;
        }

		List<GameMessages.ExchangeTaskInfo> list = new List<GameMessages.ExchangeTaskInfo>(m_taskInfo.infoList);
		list.Sort(new myComparer());
        for (int i = 0; i < list.Count; ++i)
        {
            //取出或者生成
            if (m_RewardList.Count <= i)
            {
                m_RewardList.Add(Instantiate(m_RewardItem.gameObject, m_RewardItem.transform.parent).GetComponent<ExchangeTaskItem>());
            }

            var info = list[i];

            m_RewardList[i].SetTaskInfo(info);
            // The callback is reassigned on every refresh, including on reused rows.
            m_RewardList[i].OnGetButtonClick = OnGetBtnClick;

            m_RewardList[i].gameObject.SetActive(true);
        }
        // descriptionText and helpTitleText are parallel to moduleID; the help button shows only
        // when the matching entry has a non-empty help title.
        m_HelpButton.gameObject.SetActive(false);
        if (LocalPlayerDatabase.MyExchangeTaskActivityTextMessage != null)
        {
            var textInfo = LocalPlayerDatabase.MyExchangeTaskActivityTextMessage;
            for (int i = 0; i < textInfo.moduleID.Length; ++i)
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
        GameMessages.HttpRequestExchangeTaskActivityReceive msg = new GameMessages.HttpRequestExchangeTaskActivityReceive();
        msg.taskID = taskID;
        msg.moduleID = m_moduleID;
        // The callback captures msg so that OnShowReward receives the claimed task id.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseExchangeTaskActivityReceive>(
            msg,
            delegate (GameMessages.HttpResponseExchangeTaskActivityReceive response)
            {
                OnShowReward(msg.taskID, response);
            },
            null, null, true);
    }

    private void OnHelpBtnClick()
    {
        var dlg = CommonHelpUI.Show(m_CommonHelpUI);
        if (LocalPlayerDatabase.MyExchangeTaskActivityTextMessage != null)
        {
            var textInfo = LocalPlayerDatabase.MyExchangeTaskActivityTextMessage;
            for (int i = 0; i < textInfo.moduleID.Length; ++i)
            {
                if (textInfo.moduleID[i] == m_moduleID)
                {
                    m_DescriptionText.text = textInfo.descriptionText[i];
                    dlg.SetMessage(textInfo.helpTitleText[i], textInfo.helpText[i]);
                }
            }
        }
    }

    private void OnShowReward(int taskID, GameMessages.HttpResponseExchangeTaskActivityReceive response)
    {
        // A nonzero success value skips both the popup and the refresh.
        if (response.success != 0)
        {
            return;
        }

        var dlg = CommonRewardPopupUI.Show(m_CommonRewardUI, OnRewardShowComplete);

        var itemList = response.items;
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                dlg.AddDropItem(itemList[i]);
            }
        }
        // Task info is requested again right away, not after the popup closes.
        LocalPlayerDatabase.RefreshExchangeTaskInfo(m_moduleID, OnRefreshInfo);
    }

    private void OnRewardShowComplete()
    {

    }
}
