/*
 * Sends a playerRoleID under id 30562; its response gives harvestHistory, level, public info and
 * WishingTree entries. Each tree keeps helpRoleIDs and stealRoleIDs as List<uint>, the only lists
 * in this file, which is why System.Collections.Generic is imported.
 */
using System;
using System.Collections.Generic;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30562)]
	public class HttpRequestWishingTreePublicInfo : HttpRequestCommon<HttpResponseWishingTreePublicInfo>
	{
		public uint playerRoleID;
	}

	public class HttpResponseWishingTreePublicInfo : HttpResponseBase
	{
		public int harvestHistory;
		public int level;
		public PlayerPublicInfo publicInfo;
		public WishingTree[] wishingTrees;
	}

	[Serializable]
	public class WishingTree
	{
		public int plantTime;
		public int output;
		public List<uint> helpRoleIDs;
		public List<uint> stealRoleIDs;
	}
}
