/*
 * Request that searches by an account name string. The response returns role IDs, two status
 * arrays, game modes and public infos as separate arrays, so one reply can hold several matches.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30017)]
    public class HttpRequestSearchAccount : HttpRequestCommon<HttpResponseSearchAccount>
    {
        public string searchAccountName;
    }

    [Serializable]
    public class HttpResponseSearchAccount : HttpResponseBase
    {
        public uint[] roleID;
        public int[] status;
        public int[] lastestStatus;
        public int[] gameMode;
        public PlayerPublicInfo[] publicInfos;
    }
}
