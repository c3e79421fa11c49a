using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30001)]
    public class HttpRequestLogin : HttpRequestBase<HttpResponseLogin>
    {
        public string openID;
        public string openKey;
        public int pfID;

        public string fbID;

        /// <summary>
        /// version has no initializer here, unlike HttpRequestCommon, which reads
        /// Application.version.
        /// </summary>
        public string version;
        public int lastLoginTimeStamp;

        public string sign;
        public string bundleIdentifier = Application.identifier;//android version process name in the manifest file, ios version bundle id or bundle short version
    }

    [Serializable]
    public class HttpResponseLogin : HttpResponseBase
    {
        public string authKey;//player authKey
        public string accountName;//player name, servers keep other name to support rename feature
        public uint roleID;//account id returned by login server
        public int serverTimeStamp;//server timestamp when client message until server received
        public int lastLoginTimeStamp;//client timestamp from server last record

        public string sign;
    }
}
