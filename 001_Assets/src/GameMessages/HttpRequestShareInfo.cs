/*
 * Request with no fields of its own; the response returns three share reward counters and a
 * newDiamonds value, all ints.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30026)]
    public class HttpRequestShareInfo : HttpRequestCommon<HttpResponseShareInfo>
    {
    }

    [Serializable]
    public class HttpResponseShareInfo : HttpResponseBase
    {
        public int todayGetShareReward;
        public int allCanGetShareReward;
        public int allGetShareReward;

        public int newDiamonds;
    }
}
