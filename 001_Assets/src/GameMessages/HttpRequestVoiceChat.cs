/*
 * Request with no fields of its own, answered with only the base error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30047)]
    public class HttpRequestVoiceChat : HttpRequestCommon<HttpResponseBase>
    {
    }
}
