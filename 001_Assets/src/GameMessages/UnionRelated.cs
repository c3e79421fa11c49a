/*
 * Data and messages for unions: shared public and member summaries, then requests for member role
 * IDs, recommended lists, search, creating, joining, changing the icon or notice, and reading a
 * player's union. Recommendation and search results both come back as UnionRecommendInfo, which
 * wraps UnionPublicInfo with a hadSubmit field. The join, icon and notice replies declare no
 * fields of their own.
 */
using System;
using LightNet;

namespace GameMessages
{
    [Serializable]
    public class UnionMemberBriefInfo
    {
        public string icon;
        public int headBox;
        /// <summary>
        /// A uint, matching roleIDs in HttpResponseUnionMemberRoleIDs.
        /// </summary>
        public uint playerID;
    }
    [Serializable]
    public class UnionPublicInfo
    {
        public int id;
        public string name;
        public int grade;
        public int members;
        public string notice;
		public string icon;
		/// <summary>
		/// Brief info for members; the member count is kept in the separate int field members.
		/// </summary>
		public UnionMemberBriefInfo[] membersInfo;
        /// <summary>
        /// An int rather than a bool, like showNeedReview on the list request.
        /// </summary>
        public int needReview;
    }
    [Serializable]
    public class UnionRecommendInfo
	{
		public UnionPublicInfo unionInfo;
		/// <summary>
		/// An int used as a flag, like the other yes/no fields in this file.
		/// </summary>
		public int hadSubmit;
	}
	/// <summary>
	/// 获取当前公会成员的玩家Id
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpUnionMemberRoleIDs)]
	public class HttpRequestUnionMemberRoleIDs : HttpRequestCommon<HttpResponseUnionMemberRoleIDs>
	{
		public HttpRequestUnionMemberRoleIDs()
		{
		}
    }
    public class HttpResponseUnionMemberRoleIDs : HttpResponseBase
    {
		public uint[] roleIDs;
    }
	/// <summary>
	/// 获取推荐公会
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpUnionItemList)]
	public class HttpRequestUnionItemList : HttpRequestCommon<HttpResponseUnionItemList>
	{
        public int showNeedReview;//展示需要工会长审核的工会
		public HttpRequestUnionItemList()
		{
		}
    }
    public class HttpResponseUnionItemList : HttpResponseBase
    {
		public UnionRecommendInfo[] unionItemList;
    }
	/// <summary>
	/// 搜索公会
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpSearchUnion)]
	public class HttpRequestSearchUnion : HttpRequestCommon<HttpResponseSearchUnion>
	{
        /// <summary>
        /// Search text, read as a level or as a name depending on type.
        /// </summary>
        public string searchUnion;
        public int type;//1.公会等级 2.公会名字
		public HttpRequestSearchUnion()
		{
		}
    }
    public class HttpResponseSearchUnion : HttpResponseBase
    {
		public UnionRecommendInfo[] searchUnionInfo;
    }
	/// <summary>
	/// 玩家创建公会
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpCreateUnion)]
	public class HttpRequestCreateUnion : HttpRequestCommon<HttpResponseCreateUnion>
	{
        public string name;
        /// <summary>
        /// Create sends name, icon and notice, the same text fields that UnionPublicInfo returns.
        /// </summary>
        public string icon;
        public string notice;
		public HttpRequestCreateUnion()
		{
		}
    }
    public class HttpResponseCreateUnion : HttpResponseBase
    {
        public int unionID;//创建公会的Id
    }
	/// <summary>
	/// 玩家加入公会
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpJionUnion)]
    public class HttpRequestJionUnion : HttpRequestCommon<HttpResponseJionUnion>
	{
        public int unionID;//加入公会的Id
		public HttpRequestJionUnion()
		{
		}
    }
    public class HttpResponseJionUnion : HttpResponseBase
    {
		
    }
	/// <summary>
	/// 公会会长修改公会头像
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpChangeUnionIcon)]
	public class HttpRequestChangeUnionIcon : HttpRequestCommon<HttpResponseChangeUnionIcon>
	{
		/// <summary>
		/// New icon as a string, in the same form as icon in UnionPublicInfo.
		/// </summary>
		public string unionIcon;
		public HttpRequestChangeUnionIcon()
		{
			
		}
	}

	public class HttpResponseChangeUnionIcon : HttpResponseBase
	{
		
	}

	/// <summary>
	/// 公会会长修改修改公会公告
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpChangeUnionNotice)]
	public class HttpRequestChangeUnionNotice : HttpRequestCommon<HttpResponseChangeUnionNotice>
	{
		public string unionNotice;
		public HttpRequestChangeUnionNotice()
		{
			
		}
	}

	public class HttpResponseChangeUnionNotice : HttpResponseBase
	{
		
	}

	/// <summary>
	/// 获取玩家工会信息
	/// </summary>
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpPlayerUnionInfo)]
    public class HttpRequestPlayerUnionInfo : HttpRequestCommon<HttpResponsePlayerUnionInfo>
	{
        /// <summary>
        /// ID of the union whose info is requested.
        /// </summary>
        public int requestUnionID;
		public HttpRequestPlayerUnionInfo()
		{
		}
    }
}
