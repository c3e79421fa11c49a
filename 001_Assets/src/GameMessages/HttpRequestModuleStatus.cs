/*
 * Request listing module numbers; the response returns module, status and subModuleID arrays, and
 * nothing in the type keeps their lengths equal.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30031)]
    public class HttpRequestModuleStatus : HttpRequestCommon<HttpResponseModuleStatus>
    {
        public int[] module;
    }

    [Serializable]
    public class HttpResponseModuleStatus : HttpResponseBase
    {
        public int[] module;
        public int[] status;
        public int[] subModuleID;
    }
}
