using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30030)]
    public class HttpRequestHeartbeat : HttpRequestCommon<HttpResponseHeartbeat>
    {
        /// <summary>
        /// nowTime and startTime have no initializer, so the caller must fill both before sending.
        /// </summary>
        public int nowTime;
        public int startTime;
    }

    [Serializable]
    public class HttpResponseHeartbeat : HttpResponseBase
    {
        public int refreshModuleStatus;         //1 request player info refresh
                                                //2 request global config refresh
                                                //3 request status refresh
    }
}
