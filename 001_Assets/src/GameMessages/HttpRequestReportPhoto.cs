/*
 * Request reporting a photo by reason, id, URL and accused role ID; its response type adds nothing
 * to the base error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30123)]
    public class HttpRequestReportPhoto : HttpRequestCommon<HttpResponseReportPhoto>
    {
        public int reasonId;              //1xxx 为图片原因 2xxx为聊天原因 3xxx为其他原因
        public int photoId;
        public string photoUrl;
        public uint accusedRoleId;
    }

    [Serializable]
    public class HttpResponseReportPhoto : HttpResponseBase
    {
    }
}
