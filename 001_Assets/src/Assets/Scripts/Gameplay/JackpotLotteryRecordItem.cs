/*
 * A jackpot-specific record item that adds nothing to LotteryRecordItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotLotteryRecordItem : LotteryRecordItem
{
}
