/*
 * Request with no fields beyond the shared login ones; the response reports a gameMode and a
 * matchMode.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30025)]
    public class HttpRequestExistGame : HttpRequestCommon<HttpResponseExistGame>
    {
    }

    [Serializable]
    public class HttpResponseExistGame : HttpResponseBase
    {
        public int gameMode;

        public int matchMode;
    }
}
