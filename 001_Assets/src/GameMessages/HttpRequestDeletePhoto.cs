/*
 * Request to delete one photo by id; the reply carries only errorCode and errorMsg.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30024)]
    public class HttpRequestDeletePhoto : HttpRequestCommon<HttpResponseBase>
    {
        public int id;
    }
}
