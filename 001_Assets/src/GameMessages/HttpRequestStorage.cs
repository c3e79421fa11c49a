/*
 * Two requests for stored key-value data. One sets a single field to a value. The other asks for
 * several fields at once and gets back a values array.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30040)]
    public class HttpRequestSetStorage : HttpRequestCommon<HttpResponseBase>
    {
        public string field;
        public string value;
    }

    [Serializable]
    [LightNet.MessageID(30041)]
    public class HttpRequestGetStorage : HttpRequestCommon<HttpResponseGetStorage>
    {
        public string[] fields;
    }

    [Serializable]
    public class HttpResponseGetStorage : HttpResponseBase
    {
        public string[] values;
    }
}
