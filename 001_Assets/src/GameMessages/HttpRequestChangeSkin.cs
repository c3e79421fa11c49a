/*
 * Request to switch the skin in use by type, skinID and usingID; the response returns a type and a
 * skinID of the same kinds.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30006)]
    public class HttpRequestChangeSkin : HttpRequestCommon<HttpResponseChangeSkin>
    {
        public int type;     //0为皮肤，1为试用卡
        public int skinID;
        public int usingID;  //0为使用当前皮肤，-1为取下皮肤
    }


    [Serializable]
    public class HttpResponseChangeSkin : HttpResponseBase
    {
        public int type;     //0为皮肤，1为试用卡
        public int skinID;
    }
}
