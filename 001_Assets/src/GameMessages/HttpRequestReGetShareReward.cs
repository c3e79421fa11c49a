/*
 * Request carrying another account name and a phone string, answered by a response with only the
 * base error fields.
 */
using System;

namespace GameMessages
{
    /// <summary>
    /// 补领奖励请求
    /// </summary>
    [Serializable]
    [LightNet.MessageID(30027)]
    public class HttpRequestReGetShareReward : HttpRequestCommon<HttpResponseReGetShareReward>
    {
        public string otherAccount;
        public string otherPhone;
    }
}
