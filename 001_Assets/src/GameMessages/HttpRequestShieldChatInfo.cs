/*
 * Request to shield one role ID, sending chat record strings with it.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30125)]
    public class HttpRequestShieldChatInfo : HttpRequestCommon<HttpResponseBase>
    {
        public uint shieldedRoleID;
        public string[] chatRecord;
    }
}
