/*
 * A generic reward claim: a reward type plus ordered parameters are sent, and the granted items
 * come back in that order.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestCommonRewardReceive)]
    public class HttpRequestCommonRewardReceive : HttpRequestCommon<HttpResponseCommonRewardReceive>
    {
        public int rewardTypeID;    // 领取奖励的类型
        public int[] rewardParams;    // 领取奖励的参数【第一版是容错的，但是需要按顺序记录哦】
    }     

    [Serializable]
    public class HttpResponseCommonRewardReceive : HttpResponseBase
    {
        public ItemInfo[] items;// 会按照reward[]的顺序给与
    }
}
