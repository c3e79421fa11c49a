/*
 * Request with no fields of its own that opens a photo upload; the response returns an id, icon
 * and full upload URLs and a sign.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30020)]
    public class HttpRequestStartUploadPhoto : HttpRequestCommon<HttpResponseStartUploadPhoto>
    {
    }

    [Serializable]
    public class HttpResponseStartUploadPhoto : HttpResponseBase
    {
        public int id;
        public string uploadIconURL;
        public string uploadFullURL;
        public string sign;
    }
}
