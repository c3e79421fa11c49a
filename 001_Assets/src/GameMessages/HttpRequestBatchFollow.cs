/*
 * Request that sends several role IDs to follow in one call; its response lists role IDs in the
 * same uint form. Like every HttpRequestCommon request, it copies auth and device fields from the
 * login data when it is constructed.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30032)]
    public class HttpRequestBatchFollow : HttpRequestCommon<HttpResponseBatchFollow>
    {
        public uint[] followRoleID;
    }

    [Serializable]
    public class HttpResponseBatchFollow : HttpResponseBase
    {
        public uint[] followRoleID;     //uint32， 之前已有关注关系或转变为关注关系的ID
    }
}
