/*
 * Messages for the jackpot wheel: reading the status and round counts of its three tiers,
 * refreshing the public or personal reward lists, spinning once, and changing a description. The
 * flush and click requests each carry only an int type. Both flush replies share the
 * WheelRewardInfo array shape.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotWheelInfo)]
	public class HttpRequestJackpotWheelInfo : HttpRequestCommon<HttpResponseJackpotWheelInfo>
	{
		public HttpRequestJackpotWheelInfo()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotWheelInfo : HttpResponseBase
	{
		//roundStatus: {
		//-1: "未开始",
		//0: "可抽奖",
		//1: "已抽奖",
		//2: "补充下一轮"
		//},
		public int normalStatus;
		/// <summary>
		/// Each tier's status uses the roundStatus codes listed above, so -1 means not started and
		/// 2 means the next round is being refilled.
		/// </summary>
		public int luxuryStatus;
		public int supremacyStatus;
		public int normalRemainRound;
		public int luxuryRemainRound;
		public int supremacyRemainRound;
		/// <summary>
		/// Remaining and needed round counts come as one field per tier, in the same order as the
		/// three status fields.
		/// </summary>
		public int normalNeedRound;
		public int luxuryNeedRound;
		public int supremacyNeedRound;
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotWheelFlushRewardPublic)]
	public class HttpRequestJackpotWheelFlushRewardPublic : HttpRequestCommon<HttpResponseJackpotWheelFlushRewardPublic>
	{
		public int type;

		public HttpRequestJackpotWheelFlushRewardPublic()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotWheelFlushRewardPublic : HttpResponseBase
	{
		public WheelRewardInfo[] rewardList;
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotWheelFlushRewardMy)]
	public class HttpRequestJackpotWheelFlushRewardMy : HttpRequestCommon<HttpResponseJackpotWheelFlushRewardMy>
	{
		public int type;

		public HttpRequestJackpotWheelFlushRewardMy()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotWheelFlushRewardMy : HttpResponseBase
	{
		public WheelRewardInfo[] rewardList;
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotWheelClick)]
	public class HttpRequestJackpotWheelClick : HttpRequestCommon<HttpResponseJackpotWheelClick>
	{
		public int type;

		public HttpRequestJackpotWheelClick()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotWheelClick : HttpResponseBase
	{
		/// <summary>
		/// Result of one spin: the grid cell hit, the item and count won, and how many spins
		/// remain.
		/// </summary>
		public int gridID;
		public int itemID;
		public int itemCount;
		public int remainTimes;
	}
	//幸运转盘 - 修改描述
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangeDescription)]
	public class HttpRequestChangeDescription: HttpRequestCommon<HttpResponseBase>
	{
		public string description;

		public HttpRequestChangeDescription()
		{
		}
	}
}
