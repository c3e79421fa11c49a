/*
 * Fills one task row: up to m_TargetItems.Length requirement slots with have/need counts and name
 * tips, the award slot, the exchange count, and the button state taken from receiveStatus.
 * OnGetClick passes the stored task id to the callback that the list page sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeTaskItem : MonoBehaviour
{
    private int m_taskID;
    public ExchangeTaskTargetItem[] m_TargetItems;
    public DropItemUI m_AwardItem;
    public UIStateItem m_Buttons;
    public Text m_ExchangeTimes;

    public Delegates.IntCallback OnGetButtonClick;


    public void SetTaskInfo(GameMessages.ExchangeTaskInfo taskInfo)
    {
        m_taskID = taskInfo.taskID;

		for (int i = 0; i < m_TargetItems.Length; i++)
        {
			m_TargetItems [i].gameObject.SetActive (false);
		}

        // Requirements beyond the slot count are skipped; itemRequestCount is read at the same
        // index as questItems.
        for (int i = 0; i < taskInfo.questItems.Length;i++)
        {
            if(m_TargetItems.Length <= i)
            {
                break;
            }
			m_TargetItems[i].SetInfo(taskInfo.questItems[i].itemID, taskInfo.questItems[i].itemCount, taskInfo.itemRequestCount[i]);

			DropItem targetItem = LocalResources.DropItemTable.Find(taskInfo.questItems[i].itemID);
			m_TargetItems[i].GetComponent<UITipsDialogController>().SetTips(targetItem.Name);

			m_TargetItems[i].gameObject.SetActive (true);
        }

        m_AwardItem.SetInfo(taskInfo.awardItem.itemID, taskInfo.awardItem.itemCount,0);
		DropItem item = LocalResources.DropItemTable.Find(taskInfo.awardItem.itemID);
		m_AwardItem.GetComponent<UITipsDialogController>().SetTips(item.Name);

		// A totalTimes of 0 hides the counter; otherwise it shows received and total times.
		if(taskInfo.totalTimes == 0)
		{
			m_ExchangeTimes.gameObject.SetActive (false);
		}
		else
		{
			m_ExchangeTimes.gameObject.SetActive (true);
			m_ExchangeTimes.text = string.Format (Localization.ExchangeTaskItemTargetStr, taskInfo.receivedTimes.ToString (), taskInfo.totalTimes.ToString ());
		}

        m_Buttons.State = taskInfo.receiveStatus;
    }

    public void OnGetClick()
    {
        OnGetButtonClick(m_taskID);
    }
}
