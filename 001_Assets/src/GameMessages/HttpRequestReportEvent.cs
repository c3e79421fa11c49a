/*
 * Request reporting an event ID with two string parameters; the reply carries only the base error
 * fields.
 */
using System;

namespace GameMessages
{
    //统计测试自定义事件的额外信息
    [Serializable]
    [LightNet.MessageID(30049)]
    public class HttpRequestReportEvent : HttpRequestCommon<HttpResponseBase>
    {
        public int eventID;
        public string param1;
        public string param2;
    }
}
