/*
 * Defines the union match messages: room, team and member-status queries, team actions such as
 * applying, agreeing, inviting, accepting and kicking, match status, cancel and start, and a UDP
 * server lookup. Requests name their reply type through HttpRequestCommon. The team actions use
 * HttpResponseBase itself, so their replies carry only the common fields. The status, cancel and
 * start requests all share HttpResponseUnionMatchStatus as their reply.
 */
using System;
using LightNet;

namespace GameMessages
{
	/// <summary>
	/// Knockout stage state: round is a UnionMatchType, and groups and scores are separate arrays
	/// returned together.
	/// </summary>
	[Serializable]
	public class UnionMatchKnockout
	{
		public int startTimestamp;
		public UnionMatchType round;
		public KnockoutUnion[] groups;
		public int[] scores;
	}

	[Serializable]
	[LightNet.MessageID(30618)]
	public class HttpRequestUnionMatchRoomInfo : HttpRequestCommon<HttpResponseUnionMatchRoomInfo>
	{

	}

	public class HttpResponseUnionMatchRoomInfo : HttpResponseBase
	{
		public UnionMatchPreliminary preliminary;
		public UnionMatchKnockout knockout;
	}

	[Serializable]
	public class UnionMatchTeamMember
	{
		public HeadInfo head;
		public int grade;
		public bool captain;
		public UnionJob unionJob;
		public TeamMemberStatus status;
	}

    /// <summary>
    /// Per-member online state with an expiry stamp; roleID is a uint like the targetRoleID fields
    /// of the team requests.
    /// </summary>
    [Serializable]
    public class UnionMemberStatus
    {
        public uint roleID;                    
        public int expiredTs;                  
        public UnionMatchOnlineStatus status;  
    }

	[Serializable]
	[LightNet.MessageID(30619)]
	public class HttpRequestUnionMatchTeam : HttpRequestCommon<HttpResponseUnionMatchTeam>
	{

	}

	public class HttpResponseUnionMatchTeam : HttpResponseBase
	{
		public UnionMatchTeamMember[] members;
	}

	[Serializable]
	[LightNet.MessageID(30620)]
	public class HttpRequestUnionMatchApplyBattle : HttpRequestCommon<HttpResponseBase>
	{

	}

	[Serializable]
	[LightNet.MessageID(30621)]
	public class HttpRequestUnionMatchAgreeBattle : HttpRequestCommon<HttpResponseBase>
	{
		public uint targetRoleID;
	}

	[Serializable]
	[LightNet.MessageID(30622)]
	public class HttpRequestUnionMatchInviteForBattle : HttpRequestCommon<HttpResponseBase>
	{
		public uint targetRoleID;
	}

	[Serializable]
	[LightNet.MessageID(30627)]
	public class HttpRequestUnionMatchAcceptInvite : HttpRequestCommon<HttpResponseBase>
	{
	}

	[Serializable]
	[LightNet.MessageID(30623)]
	public class HttpRequestUnionMatchKickoutFromTeam : HttpRequestCommon<HttpResponseBase>
	{
		public uint targetRoleID;
	}

    [Serializable]
    [LightNet.MessageID(30624)]
    public class HttpRequestUnionMatchMemberStatus : HttpRequestCommon<HttpResponseUnionMatchMemberStatus>
    {

    }

	
    public class HttpResponseUnionMatchMemberStatus : HttpResponseBase
    {
        public UnionMemberStatus[] members;
        /// <summary>
        /// onlineCount and inRoomCount are totals sent beside the members array, and
        /// refreshInterval comes from the server in the same reply.
        /// </summary>
        public int onlineCount;
        public int inRoomCount;
        public int refreshInterval;		                       

    }

	[Serializable]
	public class UnionMatchInviter
	{
		public HeadInfo head;
		public int unionID;
	}

	[Serializable]
    [LightNet.MessageID(30625)]
    public class HttpRequestUnionMatchStatus : HttpRequestCommon<HttpResponseUnionMatchStatus>
    {

    }

    [Serializable]
    public class HttpResponseUnionMatchStatus : HttpResponseBase
    {
        /// <summary>
        /// status is a MatchStatus enum, and waitingMS is an int returned with it.
        /// </summary>
        public MatchStatus status;
        public int waitingMS;
    }

    [Serializable]
    [LightNet.MessageID(30626)]
    public class HttpRequestUnionMatchCancel : HttpRequestCommon<HttpResponseUnionMatchStatus>
    {
    }

    [Serializable]
    [LightNet.MessageID(30628)]
    public class HttpRequestUdpServer : HttpRequestCommon<HttpResponseUdpServer>
    {
    }

    [Serializable]
    public class HttpResponseUdpServer : HttpResponseBase
    {
        /// <summary>
        /// The host comes as an ip string and a separate int port.
        /// </summary>
        public string ip;
        public int port;
    }

    [Serializable]
    [LightNet.MessageID(30629)]
    public class HttpRequestUnionMatchStart : HttpRequestCommon<HttpResponseUnionMatchStatus>
    {
    }
}
