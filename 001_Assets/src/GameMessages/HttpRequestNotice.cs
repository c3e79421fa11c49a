/*
 * Request with no fields of its own whose response holds announcement data. It carries title and
 * body text, two contact strings, a version number and a popupType. It also has arrays of graphic
 * notices and notice tabs, and three texts for the advice page.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30008)]
    public class HttpRequestNotice : HttpRequestCommon<HttpResponseNotice>
    {
    }

    [Serializable]
    public class HttpResponseNotice : HttpResponseBase
    {
        //公告弹出框的标题、显示内容
        public string title;
        public string notice;

        public string contact1;
        public string contact2;

        public int noticeVersion;
        public int popupType;//当popupType=1时弹出页面使用noticeTabs包含的图片、标题、公告；

        public GraphicNoticeInfo[] graphicNotices;
        public NoticeTableInfo[] noticeTabs;

        //意见反馈页面显示
        public string adviceTitle;
        public string adviceContent;
        public string adviceContent2;
    }
}
