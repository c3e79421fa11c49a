/*
 * A request under id 30523 that sends a union id, num, startID and endID. Its response gives an
 * onlineMembers count and UnionMemberInfo entries holding head info, grade, UnionJob, weekly and
 * season liveness, GamePlayMode and OnlineStatus.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class UnionMemberInfo
	{
		public HeadInfo player;
		public int grade;
		public UnionJob curUnionJob;
		public int weekPerLiveness;
		public int seasonPerLiveness;
		public GamePlayMode gameMode;
		public OnlineStatus status;
	}

	[Serializable]
	[MessageID(30523)]
	public class HttpRequestUnionMembersList : HttpRequestCommon<HttpResponseUnionMembersList>
	{
		public int requestUnionID;
		public int num;
		public int startID;
		public int endID;
	}

	public class HttpResponseUnionMembersList : HttpResponseBase
	{
		public int onlineMembers;
		public UnionMemberInfo[] unionMembersList;
	}
}
