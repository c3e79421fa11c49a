/*
 * Dress-level rewards and ranking. The first request lists levels whose awards can be claimed, the
 * second claims one level and returns its items, and the third fetches ranks starting from the
 * player.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestDressLevelAwards)]
    public class HttpRequestDressLevelAwards : HttpRequestCommon<HttpResponseDressLevelAwards>
    {
        
    }

    [Serializable]
    public class HttpResponseDressLevelAwards : HttpResponseBase
    {
        public int[] canReceiveLevels;//可领取奖励的等级
    } 

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestReceiveDressLevelAwards)]
    public class HttpRequestReceiveDressLevelAwards : HttpRequestCommon<HttpResponseReceiveDressLevelAwards>
    {
        /// <summary>
        /// One of the canReceiveLevels values returned by HttpRequestDressLevelAwards.
        /// </summary>
        public int level;
    } 
 
    [Serializable]
    public class HttpResponseReceiveDressLevelAwards : HttpResponseBase
    {
        public ItemInfo[] awards;
    } 
    
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestDressLevelRanksNearMe)]
    public class HttpRequestDressLevelRanksNearMe : HttpRequestCommon<HttpResponseDressLevelRanksNearMe>
    {

    }

    [Serializable]
    public class HttpResponseDressLevelRanksNearMe : HttpResponseBase
    {
        public RankMsgInfo[] ranks;//自己往下的10名排行
    }  
}
