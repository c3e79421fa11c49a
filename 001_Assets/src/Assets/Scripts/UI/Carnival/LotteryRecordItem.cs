/*
 * Displays one row of wheel reward history: who won and what was won. A "you" label replaces the
 * name for the local role. For super rewards, an image and amount replace the reward text and
 * time. Rows are pooled and reused, so SetInfo resets the visible state each time and restarts the
 * repeating time check.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotteryRecordItem : UIMaskItem
{
    public Text m_AccountNameText;
    public Text m_YouText;
    public Text m_RewardText;
    public GameObject m_TimeObject;
    public Text m_TimeText;
    public Text m_TimeBackText;
    public Text m_SurperRewardNum;
    public PlayerSpaceButton m_SpaceButton;
    public UIStateImage m_SurperRewardImage;
    public int[] m_SurperRewardIDs;

    private int m_Time;
    private const int MiniteSecs = 60;
    private const int HourSecs = 3600;
    private const int DaySecs = 86400;

    public virtual void SetInfo(GameMessages.WheelRewardInfo info)
    {
        SetInfo(info.roleID, info.roleName, info.itemID, info.itemCount, info.time, info.isSuperReward);
    }

    public void SetInfo(uint id, string name , int itemID, int itemCount, int time, bool surperReward = false)
    {
        if (m_SpaceButton != null)
        {
            m_SpaceButton.SetPlayerID(id);
        }

        m_AccountNameText.text = name;
        // Compares with the logged-in role ID, so the player's own records show the "you" label.
        bool isSelf = id == LocalPlayerDatabase.LoginInfo.roleID;
        m_YouText.gameObject.SetActive(isSelf);
        m_AccountNameText.gameObject.SetActive(!isSelf);

        m_Time = time;
        BeginCheckTime();

        if (surperReward)
        {
            for (int index = 0; index < m_SurperRewardIDs.Length; index++)
            {
                // The matching position in m_SurperRewardIDs picks the image state, so the array
                // order must follow the states of m_SurperRewardImage.
                if (itemID == m_SurperRewardIDs[index])
                {
                    m_RewardText.gameObject.SetActive(false);;
                    m_TimeObject.gameObject.SetActive(false);
                    m_SurperRewardImage.State = index;
                    m_SurperRewardImage.gameObject.SetActive(true);
                    m_SurperRewardNum.text = "(" + StringUtility.FormatAmount(itemCount) + ")";
                }
            }
        }
        else
        {
            m_RewardText.gameObject.SetActive(true);
            m_TimeObject.gameObject.SetActive(true);
            m_SurperRewardImage.gameObject.SetActive(false);
        }

        DropItem dropItem = LocalResources.DropItemTable.Find(itemID);
        if (dropItem != null)
        {
            string itemCountString = string.Empty;
            // The count suffix is added only above one, so a count of 1 shows just the item name.
            if (itemCount > 1)
            {
                itemCountString = " (" + StringUtility.FormatAmount(itemCount) + ")";
            }
            m_RewardText.text = dropItem.Name + itemCountString;
        }
        else
        {
            Debugger.LogError("找不到该物品:" + itemID);
        }
    }

    private void BeginCheckTime()
    {
        // Cancels earlier repeats so a reused row never runs two timers. The interval follows the
        // record's age: hourly when over a day old, each minute when over an hour, otherwise each
        // second. For example, a record 7200 seconds old repeats every 60 seconds.
        CancelInvoke();
        int repeatTime = 1;
        int secs = UtcTimeStamp.Now - m_Time;
        if (secs > DaySecs)
        {
            repeatTime = HourSecs;
        }
        else if (secs > HourSecs)
        {
            repeatTime = MiniteSecs;
        }
        InvokeRepeating("CheckTime", repeatTime, repeatTime);
    }

    private void CheckTime()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
    }

}
