/*
 * Request sending IP, area, provinceID and cityID, all as strings; the reply has only the base
 * error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30048)]
    public class HttpRequestSaveIpAndArea : HttpRequestCommon<HttpResponseBase>
    {
        public string IP;
        public string area;
        public string provinceID;
        public string cityID;
    }
}
