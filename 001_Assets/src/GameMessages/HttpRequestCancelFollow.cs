/*
 * Request to stop following one role ID; the reply carries only errorCode and errorMsg.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30016)]
    public class HttpRequestCancelFollow : HttpRequestCommon<HttpResponseBase>
    {
        public uint followRoleID;
    }
}
