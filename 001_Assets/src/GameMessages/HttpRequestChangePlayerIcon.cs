using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30023)]
    public class HttpRequestChangePlayerIcon : HttpRequestCommon<HttpResponseBase>
    {
        public int id;          //set 0 to unset
        /// <summary>
        /// This defaults to 1, so a caller that leaves type unset sends private.
        /// </summary>
        public int type = 1;    //0 for public, 1 for private
    }
}
