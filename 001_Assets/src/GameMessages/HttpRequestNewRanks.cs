/*
 * Ranking request by rankType, tabType, a string param, a count and an ID range. The response
 * gives the player's own rank and an array of RankMsgInfo rows.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30585)]
    public class HttpRequestNewRanks : HttpRequestCommon<HttpResponseNewRanks>
    {
        public int rankType;
        public int tabType;
        public string param;
        public int num;
        public int startID;
        public int endID;
    }

    [Serializable]
    public class HttpResponseNewRanks : HttpResponseBase
    {
        public int selfRank;
        public RankMsgInfo[] infos;
    }

    [Serializable]
    public class RankMsgInfo
    {
        /// <summary>
        /// Each row carries a role ID, a rank, three int parameters and head info.
        /// </summary>
        public uint roleID;
        public int rank;
        public int param1;
        public int param2;
        public int param3;
        public HeadInfo headInfo;
    }
}
