/*
 * Request and response messages for a returning-player event: a limited-time gift and its claim, a
 * seven-day login award, task-progress rewards and a lucky-skin offer. Each request carries its
 * PROTOCAL id through MessageID and derives from HttpRequestCommon<T>, where T names the response
 * class its reply is read into. Each response derives from HttpResponseBase and adds only the
 * payload. Requests with no fields of their own send only what the base class carries. Array
 * fields start as null until a reply fills them, so readers must allow for a reply that leaves
 * them out.
 */
using Protocal;
using System;
using System.Security;
using UnityEngine;
using LightNet;
using System.Security.Cryptography;
using UnityEngine.UI;
using Mono.Xml;

namespace GameMessages
{
    public class HttpResponsePendantDownActivityBuyAll : HttpResponseBase
    {
        public ItemInfo[] items = null;
    } 

    /// <summary>
    /// 获取 回归限时礼包活动时间 和是否领取过礼包
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReturnAwards)]
    [Serializable]
    public class HttpRequestReturnAwards : HttpRequestCommon<HttpResponseReturnAwards>
    {
        
    }


    public class HttpResponseReturnAwards : HttpResponseBase
    {
        public ActivityTime time = null;  // 回归活动开启时间
        /// <summary>
        /// Whether the returning-player gift has already been claimed, as the request summary
        /// describes.
        /// </summary>
        public bool got;
        public ItemInfo[] awards = null;
    }


    /// <summary>
    /// 领取 回归限时礼包
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReceiveReturnAwards)]
    [Serializable]
    public class HttpRequestReceiveReturnAwards : HttpRequestCommon<HttpResponseReceiveReturnAwards>
    {

    }


    public class HttpResponseReceiveReturnAwards : HttpResponseBase
    {
        public ItemInfo[] items = null;
    }


    /// <summary>
    /// 回归7天登陆/领取奖励
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReturn7DayAwards)]
    [Serializable]
    public class HttpRequestReturn7DayAwards : HttpRequestCommon<HttpResponseReturn7DayAwards>
    {

    }


    public class HttpResponseReturn7DayAwards : HttpResponseBase
    {
        public ActivityTime time = null;
        public int skinItemID;
    }


    /// <summary>
    /// 回归任务信息
    /// </summary>
    [Serializable]
    public class ReturnTaskProInfo: ItemInfo
    {
        /// <summary>
        /// Active-point threshold for this tier. It pairs with curActivePoint in
        /// HttpResponseReturnTasksInfo, which carries the player's current total, while isGot marks
        /// a tier already claimed.
        /// </summary>
        public int needActivePoint;
        public bool isGot;

    }


    /// <summary>
    /// 获取回归任务活动信息
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReturnTasksInfo)]
    [Serializable]
    public class HttpRequestReturnTasksInfo : HttpRequestCommon<HttpResponseReturnTasksInfo>
    {

    }


    public class HttpResponseReturnTasksInfo : HttpResponseBase
    {
        public ActivityTime time = null;
        public ReturnTaskProInfo[] progressInfos = null;
        public int curActivePoint;
    }


    /// <summary>
    /// 领取任务奖励
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReceiveTaskProAward)]
    [Serializable]
    public class HttpRequestReceiveTaskProAward : HttpRequestCommon<HttpReponseReceiveTaskProAward>
    {
        /// <summary>
        /// Chooses which progress entry's award to claim. The granted items come back in the info
        /// array of the reply.
        /// </summary>
        public int progress;
    }


    public class HttpReponseReceiveTaskProAward : HttpResponseBase
    {
        public ItemInfo[] info;
    }


    /// <summary>
    /// 幸运大方活动相关信息
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReturnLucky)]
    [Serializable]
    public class HttpRequestReturnLucky : HttpRequestCommon<HttpResponseReturnLucky>
    {
        
    }


    public class HttpResponseReturnLucky : HttpResponseBase
    {
        public ActivityTime time = null;
        /// <summary>
        /// Skins on offer in the lucky event. skinItemIDPurchased reports the one already bought.
        /// </summary>
        public int[] skinItemIDs;
        public int skinItemIDPurchased;

    }


    /// <summary>
    /// 选择幸运皮肤
    /// </summary>
    [MessageID((ushort)PROTOCAL.HttpRequestReturnSelectSkin)]
    [Serializable]
    public class HttpRequestReturnSelectSkin : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// The chosen skin from skinItemIDs. The reply carries only the base response fields.
        /// </summary>
        public int skinItemID;
    }
}
