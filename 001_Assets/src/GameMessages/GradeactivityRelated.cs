/*
 * Messages for the grade activity: reading its received and claimable reward lists, collecting
 * daily rank awards, and receiving one award by ID. Both award requests get back an ItemInfo array
 * named awards.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.GradeActivity)]
	public class HttpRequestGradeActivity : HttpRequestCommon<HttpResponseGradeActivity>
	{
		public HttpRequestGradeActivity()
		{

		}
	}

	[Serializable]
	public class HttpResponseGradeActivity : HttpResponseBase
	{
		public int [] recivedRewards;         // 已领取奖励
		public int[] canRecivedRewards;       // 可领取
		public int count;                     //领取的是第几个
		public int isRecive;                 // 是否已经领取（2 领取 1未领取）
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.ReiveDailyRankAwards)]
	public class HttpRequestGradeDailyRewards : HttpRequestCommon<HttpResponseGradeDailyRewards>
	{
		public HttpRequestGradeDailyRewards()
		{

		}
	}
	[Serializable]
	public class HttpResponseGradeDailyRewards: HttpResponseBase
	{
		public ItemInfo[] awards;
	}
	[Serializable]
	[MessageID((ushort)GameMessageID.ReceiveAwardById)]
	public class HttpRequestReceiveAward : HttpRequestCommon<HttpResponseReceiveAward>
	{
		/// <summary>
		/// ID of the award to receive; the reply lists the granted items as ItemInfo entries.
		/// </summary>
		public int awardId;
		public HttpRequestReceiveAward()
		{

		}
	}
	[Serializable]
	public class HttpResponseReceiveAward : HttpResponseBase
	{
		public ItemInfo[] awards;
	}
}
