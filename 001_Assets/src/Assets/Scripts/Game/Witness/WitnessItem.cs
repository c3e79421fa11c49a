/*
 * Shows one game another player is in, which the local player can join as a spectator. SetInfo
 * fills the head card, picks one headline stat for today and shows a viewer count. While the card
 * is enabled, UpdateLeftTime runs every second and counts down to the game-over stamp. The card
 * deactivates itself when the countdown reaches zero; WitnessUI.CheckList watches for that.
 * OnClickWitness starts the game in witness mode for the stored role ID.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 围观项
/// </summary>
public class WitnessItem : MonoBehaviour
{
    /// <summary>
    /// 头像信息
    /// </summary>
    public HeadItem m_HeadItem;
    /// <summary>
    /// 今天数据
    /// </summary>
    public Text m_TdyDataText;
    /// <summary>
    /// 今日数据值
    /// </summary>
    public Text m_TdyDataNumText;
    /// <summary>
    /// 围观人数
    /// </summary>
    public Text m_WitnessCountText;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public UITimeText m_LeftTimeText;

    private uint m_OtherPlayerID;               // 对方RoleID

    private int m_GameOverTimeStamp;            // 对局结束时间戳

    /// <summary>
    /// These three limits decide which stat SetInfo shows; they can be set in the inspector.
    /// </summary>
    public int m_MaxAccelerateSecTdyLimit = 30;     // 今日最大加速时间

    public int m_MaxContinueKillTdyLimit = 15;      // 今日最大连杀

    public int m_MaxLengthTdyLimit = 25000;         // 今日最大长度

    private void OnEnable()
    {
        // Ticks the countdown every second, starting without delay, and stops in OnDisable.
        InvokeRepeating("UpdateLeftTime", 0, 1);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }
    private void UpdateLeftTime()
    {
        if (m_LeftTimeText != null && m_GameOverTimeStamp >= 0)
        {
            // Clamped to 0, so a past stamp, including the default 0 before SetInfo, gives 0 and
            // hides the card.
            int leftTime = Mathf.Max(0, m_GameOverTimeStamp - UtcTimeStamp.Now);
            m_LeftTimeText.SetTime(leftTime);
            if (leftTime == 0)
            {
                // The inactive card is what WitnessUI.CheckList detects to refresh the list.
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 下发围观详细数据
    /// </summary>
    /// <param name="info">WitnessItemInfo</param>
    public void SetInfo(WitnessItemInfo info)
    {
        m_OtherPlayerID = info.roleID;

        m_GameOverTimeStamp = info.gameOverTime;

        //头像数据
        m_HeadItem.SetInfo(info.roleID, info.publicInfo);

        //今天
        if (info.matchRank > 0)
        {/*指定大奖赛的名次*/
            m_TdyDataText.text = Localization.MatchRankTxt;
            m_TdyDataNumText.text = info.matchRank.ToString();
        }
        else if (info.maxAccelerateSecTdy > m_MaxAccelerateSecTdyLimit
            || (info.maxContinueKillTdy <= m_MaxContinueKillTdyLimit
                && info.maxLengthTdy <= m_MaxLengthTdyLimit))
        {/*码表秒*/
            m_TdyDataText.text = Localization.MaxAccelerateSec;
            m_TdyDataNumText.text = info.maxAccelerateSecTdy + Localization.Second;
        }
        else if (info.maxContinueKillTdy > m_MaxContinueKillTdyLimit)
        {/*最高连杀*/
            m_TdyDataText.text = Localization.MaxContinueKill;
            m_TdyDataNumText.text = info.maxContinueKillTdy.ToString();
        }
        else if (info.maxLengthTdy > m_MaxLengthTdyLimit)
        {/*最大身长*/
            m_TdyDataText.text = Localization.MaxLengthTdy;
            m_TdyDataNumText.text = info.maxLengthTdy.ToString();
        }

        m_WitnessCountText.text = FakeWitnessCount(info.witnessCount).ToString();
    }

    /// <summary>
    /// 伪造观众数量
    /// </summary>
    /// <param name="realCount">实际观众数量</param>
    /// <returns></returns>
    private int FakeWitnessCount(int realCount)
    {
        // Random.Range with ints excludes its maximum. So 3 becomes 4 to 6, 10 becomes 13 to 15,
        // and 20 or more becomes about 1.3 times the count, truncated, plus 1 to 4.
        if (realCount < 5)
        {
            return realCount += Random.Range(1, 4);
        }
        else if (realCount < 20)
        {
            return realCount + Random.Range(3, 6);
        }
        else
        {
            return (int)(realCount * 1.3f) + Random.Range(1, 5);
        }
    }
    /// <summary>
    /// 点击围观
    /// </summary>
    public void OnClickWitness()
    {
        // Joins the stored player's game as a witness; the callback reports the witness event for
        // the daily task.
        EnterMainGame.Inst.StartGame(m_OtherPlayerID, JoinType.JOIN_WITNESS, null, 0, 0, GamePlayMode.SINGLE, () =>
        {
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.WITNESS, ((int)DailyTaskEvent.WITNESS).ToString(), string.Empty);
        }, null, 0, 0, string.Empty, 0);
    }
}
