/*
 * Cloth-activity messages and a few unrelated reward and routing requests. The activity info reply
 * bundles three sections (special award, discount gift, free award), each with its own
 * ActivityTime. The select, special-award and free-gift requests act on those sections, and the
 * select reply returns updated A/B counts. The file also holds ad-watch and encourage-login awards
 * and HttpRequestServerPath, which derives from HttpRequestBase rather than HttpRequestCommon.
 * GameMessageRoute.GetURL always sends that request to its default URL.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestClothActivityInfo)]
    public class HttpRequestClothActivityInfo : HttpRequestCommon<HttpResponseClothActivityInfo>
    {

    }

    [Serializable]
    public class HttpResponseClothActivityInfo : HttpResponseBase
    {
        public int ClothTypeID;
        public ClothActivitySpecialAwardInfo specialAwardInfo;
        public ClothActivityDiscountGiftInfo discountGiftInfo;
        public ClothActivityFreeAwardInfo freeAwardInfo;
    }

    [Serializable]
    public class ClothActivitySpecialAwardInfo
    {
        public int[] receiveStatus; //领取宠物奖励状态, 0为尚未领取, 1已领取Cloth+i
        public ActivityTime time;  // 时间很好处理的
    }

    [Serializable]
    public class ClothActivityDiscountGiftInfo
    {
        public int goodsID;// 供充值接口直接使用
        public bool isBuy; //是否购买过
        public ActivityTime time;// 时间很好处理的折扣礼包时间
    }

    [Serializable]
    public class ClothActivityFreeAwardInfo
    {
        public int aSelectCount; //选择A宠物物品的次数
        public int bSelectCount; //选择B宠物物品的次数
        /// <summary>
        /// Here a single int status, unlike the per-cloth receiveStatus array in
        /// ClothActivitySpecialAwardInfo.
        /// </summary>
        public int receiveStatus; //是否领取过免费福利
        public ActivityTime time; // 时间	
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestClothActivitySelect)]
    public class HttpRequestClothActivitySelect : HttpRequestCommon<HttpResponseClothActivitySelect>
    {
        public int select; // 1选择A 2 选择B
        /// <summary>
        /// How many times to apply the selection.
        /// </summary>
        public int count;
    }

    public class HttpResponseClothActivitySelect : HttpResponseBase
    {
        /// <summary>
        /// Updated counts, matching the aSelectCount and bSelectCount fields of
        /// ClothActivityFreeAwardInfo.
        /// </summary>
        public int aSelectCount;
        public int bSelectCount;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestClothActivitySpecialAwardReceive)]
    public class HttpRequestClothActivitySpecialAwardReceive : HttpRequestCommon<HttpResponseClothActivitySpecialAwardReceive>
    {
        public int clothID;
    }

    [Serializable]
    public class HttpResponseClothActivitySpecialAwardReceive : HttpResponseBase
    {
        public ItemInfo[] items;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestClothActivityFreeGiftReceive)]
    public class HttpRequestClothActivityFreeGiftReceive : HttpRequestCommon<HttpResponseClothActivityFreeGiftReceive>
    {
    }

    [Serializable]
    public class HttpResponseClothActivityFreeGiftReceive : HttpResponseBase
    {
        public ItemInfo[] items;
    }

    //观看广告拿奖励
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestAdAward)]
    public class HttpRequestAdAward : HttpRequestCommon<HttpResponseAdAwardData>
    {
        public int adType;//广告类型
        public int dlgCloseType; // 关闭类型
    }

    public class HttpResponseAdAwardData : HttpResponseBase
    {
        public ItemInfo[] awardItems;
    }

    //鼓励
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestencourageLoginAward)]
    public class HttpRequestencourageLoginAward : HttpRequestCommon<HttpResponseencourageLoginAward>
    {
        public int type;
        public int skinID;
    }

    [Serializable]
    public class HttpResponseencourageLoginAward : HttpResponseBase
    {
        public ItemInfo[] awardItems;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestServerPath)]
    public class HttpRequestServerPath : HttpRequestBase<HttpResponseServerPath>
    {
        public string openID;
        public int pfID;
        /// <summary>
        /// Filled from Application.version when the object is built, so each request reports the
        /// running build's version without the caller setting it.
        /// </summary>
        public string version = Application.version;
    }

    [Serializable]
    public class HttpResponseServerPath : HttpResponseBase
    {
        /// <summary>
        /// Server path returned to the client after login routing.
        /// </summary>
        public string serverPath;
    }
}
