/*
 * Messages for the cloth gift store: fetching the store list, buying a gift and opening one.
 * ClothGiftStoreInfo describes one gift, and its two properties work out from price, discount
 * type, stock and expiry whether the gift shows as discounted or free. The limited type
 * (disCountType 3) adds the rule that stock must remain, checked with boughtCount < totalCount.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;
namespace GameMessages
{
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestClothGiftStoreInfo)]
    public class HttpRequestClothGiftStoreInfo : HttpRequestCommon<HttpResponseClothGiftStoreInfo>
    {

    }

    [Serializable]
    public class HttpResponseClothGiftStoreInfo : HttpResponseBase
    {
        public ClothGiftStoreInfo[] infos = null;
    }

    [Serializable]
    public class ClothGiftStoreInfo
    {
        public int clothGiftID;
        public int dropItemID;
        public bool isNew;
        public int realPrice;//0为免费
        public int price;//原价
        public int disCountType;//1是普通打折,2为限时折扣，有开始时间的跟结束时间,3为限量,领取完后失效
        public int boughtCount;
        public int totalCount;
        public int expiredTimeStamp; //<0 表示无限时间
        public int discountExpiredTimeStamp;//限时折扣的结束时间,<0 表示无限时间		
        public RandomItemInfo[] items;//24朵花
        public RandomItemInfo[] extraItems;//多出来的彩蛋物品。服务器买过几次之后把彩蛋给玩家，彩蛋物品的概率当前是写死的，每次在增加
        public int showPriority;//我的外观界面，点击墙面，读取优先级最高的给玩家展示

        // 是否折扣
        public bool IsDiscount
        {
            get
            {
                // An expired limited-time discount turns off the discount before any price check.
                // A negative stamp never expires.
                if (discountExpiredTimeStamp >= 0 && discountExpiredTimeStamp < UtcTimeStamp.Now)
                {
                    return false;
                }
                // Limited gifts also need stock left. For example, type 3 with realPrice 50, price
                // 100 and 5 of 5 bought gives false, while 4 of 5 bought gives true.
                return (disCountType != 3 && realPrice < price) ||
                    (disCountType == 3 && realPrice < price && boughtCount < totalCount);
            }
        }

        // 是否免费
        public bool IsFree
        {
            get
            {
                // Free means realPrice 0, and limited gifts also need stock left. A sold-out
                // limited gift still counts as free when its list price is 0, so type 3 with price
                // 0 and 3 of 3 bought gives true. Unlike IsDiscount, this ignores
                // discountExpiredTimeStamp.
                return
                    (disCountType != 3 && realPrice == 0) ||
                    (disCountType == 3 && realPrice == 0 && boughtCount < totalCount) ||
                    (disCountType == 3 && price == 0 && boughtCount >= totalCount);
            }
        }
    }

    [Serializable]
    public class RandomItemInfo
    {
        public int itemID;
        public int itemCountMin;
        public int itemCountMax;
    }


    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestBuyClothGiftInfo)]
    public class HttpRequestBuyClothGiftInfo : HttpRequestCommon<HttpResponseBuyClothGiftInfo>
    {
        public int clothGiftID;
        public int buyCount; //增加购买数量,限量的才会增加
    }


    [Serializable]
    public class HttpResponseBuyClothGiftInfo : HttpResponseBase
    {
        public ItemInfo[] items;
    }
      
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestOpenClothGift)]
    public class HttpRequestOpenClothGift : HttpRequestCommon<HttpResponseBase>
    {

    }
    
}
