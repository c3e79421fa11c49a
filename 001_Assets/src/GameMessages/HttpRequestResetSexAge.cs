/*
 * Request setting sex and age as ints; the response returns sex and age values of the same kinds.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30011)]
    public class HttpRequestResetSexAge : HttpRequestCommon<HttpResponseResetSexAge>
    {
        public int sex;
        public int age;
    }

    [Serializable]
    public class HttpResponseResetSexAge : HttpResponseBase
    {
        public int sex;
        public int age;
    }
}
