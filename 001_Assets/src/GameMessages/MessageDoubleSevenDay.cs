/*
 * Status and claim messages for the two double-seven-day gift boxes. The status reply gives one
 * 0/1 claimed flag per box, and the claim request picks a box by type.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestDoubleSevenDay)]
    public class HttpRequestDoubleSevenDay : HttpRequestCommon<HttpResponseDoubleSevenDay>
    {

    }

    [Serializable]
    public class HttpResponseDoubleSevenDay : HttpResponseBase
    {
        public int sHeadBoxGiftState;//骷髅礼包状态，0未领取，1已领取 
        public int rHeadBoxGiftState;//鬼火礼包状态，0未领取，1已领取 
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestReceiveDoubleSevenDay)]
    public class HttpRequestReceiveDoubleSevenDay : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// Values 1 and 2 match the two state fields in HttpResponseDoubleSevenDay.
        /// </summary>
        public int type;// 1 骷髅礼包 2 鬼火礼包
    }    
}
