/*
 * Request that wraps several BatchedMsgInfo entries in one call; the response returns them as an
 * array of strings.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30000)]
    public class HttpRequestBatching : HttpRequestCommon<HttpResponseBatching>
    {
        public BatchedMsgInfo[] requests;
    }

    [Serializable]
    public class HttpResponseBatching : HttpResponseBase
    {
        public String[] responses;
    }
}
