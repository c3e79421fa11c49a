/*
 * Request sending one advice string; the reply has only the base error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30009)]
    public class HttpRequestSubmitAdvice : HttpRequestCommon<HttpResponseBase>
    {
        public string advice;
    }
}
