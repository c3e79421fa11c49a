/*
 * Request sending flowers to a receiver role ID with a free flag and a count.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30042)]
    public class HttpRequestSendFlower : HttpRequestCommon<HttpResponseBase>
    {
        public uint receiverRoleID;
        public byte free;        //bool  0表示非免费2表示免费  接口已定义为byte
        public int count;        //1否则为2
    }
}
