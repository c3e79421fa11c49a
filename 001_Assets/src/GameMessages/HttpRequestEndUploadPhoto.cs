/*
 * Request that finishes a photo upload by id; the response returns an id, icon and full URLs and a
 * review state.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30021)]
    public class HttpRequestEndUploadPhoto : HttpRequestCommon<HttpResponseEndUploadPhoto>
    {
        public int id;
    }

    [Serializable]
    public class HttpResponseEndUploadPhoto : HttpResponseBase
    {
        public int id;
        public string iconURL;
        public string fullURL;
        public int reviewState;
    }
}
