/*
 * Request naming a photo, another player's ID and an operation type; its response type carries
 * only the base error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30028)]
    public class HttpRequesrPhotoOperate : HttpRequestCommon<HttpResponsePhotoOperate>
    {
        public int stickPhotoId;
        public uint otherPlayerId;           
        public int type;                     //1为添加置顶,2为删除置顶,3为赞,4取消赞,5为标记666以下为空对置顶无意义
    }
}
