/*
 * Request carrying openID and openKey. Its response holds one BlueVipInfo with a platform ID,
 * three vip flags and a level.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30050)]
    public class HttpRequestBlueVip : HttpRequestCommon<HttpResponseBlueVip>
    {
        public string openID;
        public string openKey;
    }

    [Serializable]
    public class BlueVipInfo
    {
        // int：吃货平台 普通用户从登陆请求openId、openKey获取 蓝钻从请求获取用户详情的接口获取
        //  bool：是否蓝钻用户 蓝钻从请求获取用户详情的接口获取 
        //  bool：是否超蓝 超级蓝钻从请求获取用户详情的接口获取
        //  bool：是否年费蓝钻
        //  int：用户等级
        public int pfID;
        /// <summary>
        /// isVip, isSuperVip and isYearVip are independent bools; the type does not make one imply
        /// another.
        /// </summary>
        public bool isVip;
        public bool isSuperVip;
        public bool isYearVip;
        public int vipLevel;
    }

    [Serializable]
    public class HttpResponseBlueVip : HttpResponseBase
    {
        public BlueVipInfo info;
    }
}
