/*
 * Fills one shoot history row with the record's role name and item count.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondShootRecordItem : LotteryRecordItem
{
    public Text m_Text;

    public override void SetInfo(GameMessages.WheelRewardInfo info)
    {
        m_Text.text = string.Format(Localization.DiamondShootHistoryStr, info.roleName, info.itemCount.ToString());
    }
}
