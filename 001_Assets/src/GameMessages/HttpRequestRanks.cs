/*
 * Ranking request by rankType, a count and an ID range; the response returns role IDs, two
 * parameter arrays of doubles, head infos and the player's own rank.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30012)]
    public class HttpRequestRanks : HttpRequestCommon<HttpResponseRanks>
    {
        public int rankType;
        public int num;
        public int startID;
        public int endID;
    }

    [Serializable]
    public class HttpResponseRanks : HttpResponseBase
    {
        public uint[] roleID;    //use uint32 here of db rather than int64
        public double[] param1;
        public double[] param2;
        public int selfRank;
        public HeadInfo[] headInfos;
    }
}
