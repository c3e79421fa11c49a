/*
 * Message types for matching into a battle-royale room, cancelling that match, reading glory-road
 * progress, claiming a grade reward and unlocking a box position. Each request class names its
 * reply type through the generic argument of HttpRequestCommon and takes its numeric ID from the
 * MessageID attribute, so each request is tied to its reply type when the code compiles. The
 * cancel request repeats the grade and area fields of the match request. Both of those replies
 * return the room ID as a uint.
 */
using System;
using LightNet;

namespace GameMessages
{
	/// <summary>
	/// 主界面战局，匹配请求
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.BattleRoyale)]
	public class HttpRequestBattleRoyale : HttpRequestCommon<HttpResponseBattleRoyale>
	{
        public int grade;// 匹配玩家设定场次大于等于该字段且最接近的房间
        public int areaID;// V3 + IOS 需求: 区域ID

        public HttpRequestBattleRoyale()
		{
		}
	}
	[Serializable]
	public class HttpResponseBattleRoyale : HttpResponseBase
	{
		public uint roomId; // 房间ID
		public int waitingMS;// 等待时长
		public int waitingCount; // 等待人数
		public int totalCount; // 总人数
	}

	/// <summary>
	/// 主界面战局，取消匹配
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.BattleRoyaleCancelMatch)]
	public class HttpRequestBattleRoyaleCancelMatch : HttpRequestCommon<HttpResponseBattleRoyaleCancelMatch>
	{
        public int grade;// 匹配玩家设定场次大于等于该字段且最接近的房间
        public int areaID; //V3 + IOS 需求: 区域ID
        public HttpRequestBattleRoyaleCancelMatch()
		{
		}
	}
	[Serializable]
	public class HttpResponseBattleRoyaleCancelMatch : HttpResponseBase
	{
		public uint roomId; // 房间ID
        public bool success; // 是否成功取消匹配，false：表示服务器检测到
	}

	/// <summary>
	/// 战局首页获取荣耀之路信息
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.GloryRoadInfo)]
	public class HttpRequestGloryRoadInfo : HttpRequestCommon<HttpResponseGloryRoadInfo>
	{
		public HttpRequestGloryRoadInfo()
		{
		}
	}
	[Serializable]
	public class HttpResponseGloryRoadInfo : HttpResponseBase
	{
        public int[] receivedGrades;// 已领取的场次列表{30}
        public int bestGrade;// 最大可领取的场次
        public int currentGrade;// 当前完成场次
        public int[] notYetReceiveGrades;// 还没领取场次
	}

	/// <summary>
	/// Claims the reward for one grade; the reply echoes receiveGrade, so it can be matched to the
	/// grade that was asked for.
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.GradeReward)]
	public class HttpRequestGradeReward : HttpRequestCommon<HttpResponseGradeReward>
	{
        public int receiveGrade;// 需要领取的场次大小(3,5,10,20,30)
		public HttpRequestGradeReward()
		{
		}
	}
	[Serializable]
	public class HttpResponseGradeReward : HttpResponseBase
	{
        public int receiveGrade;// 已经领取的场次大小
        public int itemID;// 领取的物品ID
        public int itemCount;// 领取的物品数量
	}

	/// <summary>
	/// Asks to unlock one box slot; the reply carries a boxPosition field of the same name and
	/// type.
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.BoxUnlockPosition)]
	public class HttpRequestBoxUnlockPosition : HttpRequestCommon<HttpResponseBoxUnlockPosition>
	{
		public int boxPosition;
		public HttpRequestBoxUnlockPosition()
		{
		}
	}
	[Serializable]
	public class HttpResponseBoxUnlockPosition : HttpResponseBase
	{
		public int boxPosition;
	}
}
