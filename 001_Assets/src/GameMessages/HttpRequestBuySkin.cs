/*
 * Request naming a skin by id and type; the response returns the resulting SkinInfo.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30005)]
    public class HttpRequestBuySkin : HttpRequestCommon<HttpResponseBuySkin>
    {
        public int id;
        public int type;
    }

    [Serializable]
    public class HttpResponseBuySkin : HttpResponseBase
    {
        public SkinInfo skin;
    }
}
