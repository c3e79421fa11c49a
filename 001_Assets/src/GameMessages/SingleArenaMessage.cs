/*
 * Defines the single arena messages: a season info query, season and first-award claims, an enter
 * request, and matchmaking with its cancel. Each request names its reply type through
 * HttpRequestCommon and is routed by its LightNet MessageID. The info reply's int status fields
 * use the codes listed beside them. The battle and cancel requests both take an areaID, and their
 * replies report a roomId.
 */
using System;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30720)]
    public class HttpRequestSingleArenaInfo : HttpRequestCommon<HttpResponseSingleArenaInfo>
    {
    }

    [Serializable]
    public class HttpResponseSingleArenaInfo : HttpResponseBase
    {
        public int enterArenaStatus;  //0-已经进入过 -1-首次进入需要花费1张券 1-首次进入免费
        public int getAwardStatus;    //0-未领取  -1-已经领取过
        public int matchEndStatus;    //0-赛季未结束 -1-赛季已经结束，领取过当前赛季的奖励后才允许进入下一个赛季
        public int ticketCount;       //实际剩余体验券数
        public int costDiamonds;      //次数用完后要消耗的钻石
        public SingleArenaAward[] awardList; //奖励列表
        public int startTime;        //赛季开启时间
        public int endTime;        //赛季结束时间
        public int winCount;       //总共连胜次数
        public int lostCount;      //总共连败次数
        public int maxWinCount;    //赛季中最大的连胜次数
        public int maxLostCount;   //赛季中最大的连败次数
        /// <summary>
        /// 捐斗士数4个，分别对应  500，1000，1500，2000
        /// </summary>
        public int[] targetCups;
        public bool firstAward;
    }

    /// <summary>
    /// items uses SingleArenaAwardItemInfo with its glow star level, while addItems uses the common
    /// ItemInfo, so the two lists have different shapes.
    /// </summary>
    [Serializable]
    public class SingleArenaAward
    {
        //0-column： level指 将军等级
        public SingleArenaAwardItemInfo[] items;  //1-column 及以上的  5个物品
        public ItemInfo[] addItems; //7-column 及以上的  7个物品

        //8
        public int boxID; //需要开专用的宝箱来奖励
    }

    [Serializable]
    public class SingleArenaAwardItemInfo
    {
        public int itemID;     //物品ID
        public int itemCount;
        public int glow;        //物品的星级
    }

    [Serializable]
    [LightNet.MessageID(30721)]
    public class HttpRequestSingleArenaReceive : HttpRequestCommon<HttpResponseSingleArenaReceive>
    {
    }

    [Serializable]
    public class HttpResponseSingleArenaReceive : HttpResponseBase
    {
        /// <summary>
        /// success is a bool here, unlike the int status codes in the info reply.
        /// </summary>
        public bool success;
        public ItemInfo[] items;
    }

    [Serializable]
    [LightNet.MessageID(30722)]
    public class HttpRequestSingleArenaEnter : HttpRequestCommon<HttpResponseSingleArenaEnter>
    {
    }

    [Serializable]
    public class HttpResponseSingleArenaEnter : HttpResponseBase
    {
        public bool success;
    }

    [Serializable]
    [LightNet.MessageID(30723)]
    public class HttpRequestSingleArenaFirstAwardReceive : HttpRequestCommon<HttpResponseSingleArenaFirstAwardReceive>
    {
    }

    [Serializable]
    public class HttpResponseSingleArenaFirstAwardReceive : HttpResponseBase
    {
        public ItemInfo[] items;
    }

    [Serializable]
    [LightNet.MessageID(30724)]
    public class HttpRequestSingleArenaBattle : HttpRequestCommon<HttpResponseSingleArenaBattle>
    {
        public int areaID;
    }

    [Serializable]
    public class HttpResponseSingleArenaBattle : HttpResponseBase
    {
        /// <summary>
        /// roomId is a uint, the same type the cancel reply returns; waitingMS, waitingCount and
        /// totalCount come back with it.
        /// </summary>
        public uint roomId;
        public int waitingMS;
        public int waitingCount;
        public int totalCount;

    }

    [Serializable]
    [LightNet.MessageID(30725)]
    public class HttpRequestSingleArenaBattleCancel : HttpRequestCommon<HttpResponseSingleArenaBattleCancel>
    {
        /// <summary>
        /// The cancel request repeats the areaID field of the battle request, and its reply returns
        /// a roomId with a success bool.
        /// </summary>
        public int areaID;
    }

    [Serializable]
    public class HttpResponseSingleArenaBattleCancel : HttpResponseBase
    {
        public uint roomId;
        public bool  success;
    }
}
