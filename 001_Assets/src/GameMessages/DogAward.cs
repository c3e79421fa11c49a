/*
 * Declares the request and reply messages of a tribute and award feature. Each request carries a
 * LightNet MessageID and names its reply type through the HttpRequestCommon generic argument, and
 * the reply classes carry no ID of their own.
 */
using System;
using LightNet;


namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30671)]
    public class HttpRequestDogInfo : HttpRequestCommon<HttpResponseDogInfo>
    {

    }

    public class HttpResponseDogInfo : HttpResponseBase 
    {
        public int hadTributeTimes;
        public int tributeTimes;
        public int cost;
    }

    [Serializable]
    [LightNet.MessageID(30672)]
    public class HttpRequestDogDoTribute : HttpRequestCommon<HttpResponseDogDoTribute>
    {

    }

    public class HttpResponseDogDoTribute : HttpResponseBase
    {
    }

    [Serializable]
    [LightNet.MessageID(30673)]
    public class HttpRequestDogAwardIndex : HttpRequestCommon<HttpResponseDogAwardIndex>
    {
    }

    public class HttpResponseDogAwardIndex : HttpResponseBase
    {
        /// <summary>
        /// canReceive is a single int while hadReceive is an array, so one reply can report several
        /// past claims at once.
        /// </summary>
        public int canReceive;
        public int[] hadReceive;
    }

    [Serializable]
    [LightNet.MessageID(30674)]
    public class HttpRequestDogReceiveAward : HttpRequestCommon<HttpResponseDogReceiveAward>
    {
        public int index;
    }

    public class HttpResponseDogReceiveAward : HttpResponseBase
    {
        public ItemInfo[] item;
    }
}
