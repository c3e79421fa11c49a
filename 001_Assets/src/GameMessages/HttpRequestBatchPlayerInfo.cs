using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30019)]
    public class HttpRequestBatchPlayerInfo : HttpRequestCommon<HttpResponseBatchPlayerInfo>
    {
        public uint[] requestedRoleID;     //additional player ids whose information are requested
    }

    [Serializable]
    public class HttpResponseBatchPlayerInfo : HttpResponseBase
    {
        public uint[] requestedRoleID;      //player ids of [info]
        /// <summary>
        /// Read info with requestedRoleID by index, as that field's comment ties them together.
        /// </summary>
        public PlayerPublicInfo[] info;
        public int[] status;
        public int[] gameMode;
    }
}
