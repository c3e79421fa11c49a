/*
 * Defines the gift messages: value and ranking queries, paged news, history and rank lists, and
 * the send, thank, snatch and award-claim actions. Each request names its reply type through
 * HttpRequestCommon and is routed by its LightNet MessageID, 30640 through 30653. Most list
 * replies reuse GiftRecord as their row type, so one shape serves the news, animation, rank,
 * deposit, history and owned-gift lists. Five list requests share a start and end pair for paging,
 * and most requests carry a requestRoleID.
 */
using System;
using LightNet;


namespace GameMessages
{
    /// <summary>
    /// Row type for the gift lists: the giver comes as full head data, while the receiver is known
    /// here only by name.
    /// </summary>
    [Serializable]
    public class GiftRecord
    {
        public HeadInfo giverInfo;
        public string receiverName;
        public int giftID;
        public int giftNum;
        public int thanks;
        public int time;
    }

    /// <summary>
    /// Adds the receiver's numeric ID next to the inherited receiverName, as a uint like the
    /// requestRoleID fields of the requests.
    /// </summary>
    [Serializable]
    public class GiftBroadcastInfo : GiftRecord
    {
        public uint receiverID;            
    }


    [Serializable]
    [LightNet.MessageID(30640)]
    public class HttpRequestGiftValue : HttpRequestCommon<HttpResponseGiftValue>
    {
        public uint requestRoleID;
		public int type;
    }

    public class HttpResponseGiftValue : HttpResponseBase
    {
        /// <summary>
        /// playerInfo is an array of head data returned next to the value totals, which split into
        /// all-time and weekly pairs of received value and giver count.
        /// </summary>
        public HeadInfo[] playerInfo;
        public int giveGiftValue;          
        public int charmValue;             
        public int totalReceiveGiftValue;  
        public int totalGiftGiver;         
        public int weekReceiveGiftValue;   
        public int weekGiftGiver;			
        public int myGiftScore;			
    }

    [Serializable]
    [LightNet.MessageID(30641)]
    public class HttpRequestGiftAwardPage : HttpRequestCommon<HttpResponseGiftAwardPage>
    {
		public int type;
    }

    public class HttpResponseGiftAwardPage : HttpResponseBase
    {
        public int totalValue; 
        public string area;
        public int areaRank;
        public int globalRank;
        /// <summary>
        /// HttpRequestReceiveGiftAward carries an awardID field of the same type, together with the
        /// same type selector as this page request.
        /// </summary>
        public int awardID;
    }

    [Serializable]
    [LightNet.MessageID(30642)]
    public class HttpRequestReceiveGiftAward : HttpRequestCommon<HttpResponseReceiveGiftAward>
    {
		public int type;
        public int awardID;
    }

    public class HttpResponseReceiveGiftAward : HttpResponseBase
    {
        /// <summary>
        /// The explicit null matches the default for a reference field, so items stays null unless
        /// the deserializer fills it.
        /// </summary>
        public ItemInfo[] items = null;
    }

    [Serializable]
    [LightNet.MessageID(30643)]
    public class HttpRequestGiftNews : HttpRequestCommon<HttpResponseGiftNews>
    {
		public uint requestRoleID;
        /// <summary>
        /// start and end bound the slice of records asked for; the same pair recurs in the
        /// animation, rank, deposit and history list requests.
        /// </summary>
        public int start;
        public int end;
    }

    public class HttpResponseGiftNews : HttpResponseBase
    {
        public GiftRecord[] giftNews;
        /// <summary>
        /// These three arrays come back next to giftNews, and the history reply carries the same
        /// three beside its own record list.
        /// </summary>
        public string[] areaList;
        public int[] ageList;
        public int[] giverCreateValue; 
    }

    [Serializable]
    [LightNet.MessageID(30644)]
    public class HttpRequestGiftAniList : HttpRequestCommon<HttpResponseGiftAniList>
    {
		public uint requestRoleID;
        public int start;
        public int end;
    }

    public class HttpResponseGiftAniList : HttpResponseBase
    {
        public GiftRecord[] giftNewsAni;
    }

    [Serializable]
    [LightNet.MessageID(30645)]
    public class HttpRequestGiftRankDetail : HttpRequestCommon<HttpResponseGiftRankDetail>
    {
		/// <summary>
		/// The initializer runs when the request object is built. requestRoleID therefore defaults
		/// to the logged-in role rather than 0 as in the other requests, and a caller wanting
		/// another role must overwrite it after construction.
		/// </summary>
		public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
        public int start;
        public int end;
		public int type;//0新增领取排名1累计领取排名
    }

    public class HttpResponseGiftRankDetail : HttpResponseBase
    {
        public GiftRecord[] playerInfo;
    }

    [Serializable]
    [LightNet.MessageID(30646)]
    public class HttpRequestAboveGiftNews : HttpRequestCommon<HttpResponseAboveGiftNews>
    {
		public uint requestRoleID;
    }

    public class HttpResponseAboveGiftNews : HttpResponseBase
    {
        public GiftRecord[] aboveGiftNews;
    }

    [Serializable]
    [LightNet.MessageID(30647)]
    public class HttpRequestMyGiftDeoptList : HttpRequestCommon<HttpResponseMyGiftDeoptList>
    {
		public uint requestRoleID;
        public int start;
        public int end;
    }

    public class HttpResponseMyGiftDeoptList : HttpResponseBase
    {
        public GiftRecord[] giftDeoptList;
    }

    [Serializable]
    [LightNet.MessageID(30648)]
    public class HttpRequestMyGiftHistoryList : HttpRequestCommon<HttpResponseMyGiftHistoryList>
    {
		public uint requestRoleID;
        public int giftID;
        public int start;
        public int end;
    }

    public class HttpResponseMyGiftHistoryList : HttpResponseBase
    {
        public GiftRecord[] giftHisList;
		public string[] areaList;
        public int[] ageList;
        public int[] giverCreateValue;
    }

    [Serializable]
    [LightNet.MessageID(30649)]
    public class HttpRequestThankForGift : HttpRequestCommon<HttpResponseThankForGift>
    {
        /// <summary>
        /// giftID and time mirror the GiftRecord fields of the same names, and note carries the
        /// free text sent with the request.
        /// </summary>
        public int giftID;
        public int time;
        public string note;
    }

    public class HttpResponseThankForGift : HttpResponseBase
    {

    }

    [Serializable]
    [LightNet.MessageID(30650)]
    public class HttpRequestSendGift : HttpRequestCommon<HttpResponseSendGift>
    {
		public uint requestRoleID;
		public int giftID;
        public int num;
    }

    public class HttpResponseSendGift : HttpResponseBase
    {
        public int myCreateGiftValue;
    }

    [Serializable]
    [LightNet.MessageID(30651)]
    public class HttpRequestSnatchGiftInfo : HttpRequestCommon<HttpResponseSnatchGiftInfo>
    {
		public uint requestRoleID;  
    }

    public class HttpResponseSnatchGiftInfo : HttpResponseBase
    {
        public int time;
        public int quality;
        public int id;
        public string sendername;
    }

    [Serializable]
    [LightNet.MessageID(30652)]
    public class HttpRequestSnatchGift : HttpRequestCommon<HttpResponseSnatchGift>
    {
		public uint requestRoleID;  
        /// <summary>
        /// id has the same type as the id in HttpResponseSnatchGiftInfo; the reply returns received
        /// as an int beside the granted items.
        /// </summary>
        public int id;
    }

    public class HttpResponseSnatchGift : HttpResponseBase
    {
        public int received;
        public ItemInfo[] items;
    }
    [Serializable]
    [LightNet.MessageID(30653)]
    public class HttpRequestMyOwnedGifts : HttpRequestCommon<HttpResponseMyOwnedGifts>
    {

    }

    public class HttpResponseMyOwnedGifts : HttpResponseBase
    {
        public GiftRecord[] ownedGifts;
    }
}
