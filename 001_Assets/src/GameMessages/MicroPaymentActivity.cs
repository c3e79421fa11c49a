/*
 * Defines messages for several paid and task activities: micro-payment goods, cumulative recharge
 * rewards, group buy, the gold tree, exchange and time-limited task modules, diamond shoot, and
 * recharge feedback with picture upload. Each request names its reply type through
 * HttpRequestCommon and is routed by its LightNet MessageID. The exchange and time-limited task
 * groups share one pattern: an info request and a receive request keyed by moduleID and taskID,
 * plus a text request whose reply carries the descriptive strings. The only logic here is the
 * expiry countdown computed on the micro-payment reply.
 */
using System;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30680)]
    public class HttpRequestMicroPaymentActivityInfos : HttpRequestCommon<HttpResponseMicroPaymentActivityInfos>
    {

    }

    public class HttpResponseMicroPaymentActivityInfos : HttpResponseBase
    {
        public MicroPaymentActivityInfo[] infos;
        /// <summary>
        /// Absolute stamp on the UtcTimeStamp scale; any negative value makes expiredTimeLeft
        /// return -1.
        /// </summary>
        public int expiredTimeStamp;  

        /// <summary>
        /// This is recomputed on every read from the stored stamp and UtcTimeStamp.Now, so it
        /// counts down without a new reply. A negative stamp gives -1; otherwise the difference is
        /// clamped at 0. Example: a stamp of 1000 gives 60 at Now 940 and 0 at Now 1100, and a
        /// stamp of -5 gives -1 whatever the time.
        /// </summary>
        public int expiredTimeLeft
        {
            get { return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now); }
        }
    }

    /// <summary>
    /// isPay is a bool on each entry, so every offer in infos carries its own bought state beside
    /// its item list.
    /// </summary>
    [Serializable]
    public class MicroPaymentActivityInfo
    {
        public int goodsId;
        public string mainName;
        public int mainItemId;
        public ItemInfo[] items;
        public bool isPay;
    }

    [Serializable]
    [LightNet.MessageID(30681)]
    public class HttpRequestCumulationRechargeInfos : HttpRequestCommon<HttpResponseCumulationRechargeInfos>
    {

    }

    public class HttpResponseCumulationRechargeInfos : HttpResponseBase
    {
        public int recharge;
        /// <summary>
        /// recharge is a single total while hadReceive is an array; the receive request below sends
        /// one index at a time.
        /// </summary>
        public int[] hadReceive;
    }

    [Serializable]
    [LightNet.MessageID(30682)]
    public class HttpRequestCumulationRechargeReceive : HttpRequestCommon<HttpResponseCumulationRechargeReceive>
    {
        public int index;
    }

    public class HttpResponseCumulationRechargeReceive : HttpResponseBase
    {
        public ItemInfo[] item;
    }

	[Serializable]
    [LightNet.MessageID(30683)]
    public class HttpRequestGruopBuyInfos : HttpRequestCommon<HttpResponseGroupBuyInfo>
    {

    }

    public class HttpResponseGroupBuyInfo : HttpResponseBase
    {
        public int totalProgress;
        public int purchasesNum;
        /// <summary>
        /// canReceivedTimes is an array of counts returned beside the single totalProgress and
        /// purchasesNum values.
        /// </summary>
        public int[] canReceivedTimes;
    }

	[Serializable]
    [LightNet.MessageID(30684)]
    public class HttpRequestOpenGruopBuyBox : HttpRequestCommon<HttpResponseOpenGroupBuyBox>
    {
		public int requestRewardID;
    }

    public class HttpResponseOpenGroupBuyBox : HttpResponseBase
    {
        public ItemInfo[] items;
    }

	[Serializable]
    [LightNet.MessageID(30685)]
    public class HttpRequestGoldTreeActivityInfos : HttpRequestCommon<HttpResponseGoldTreeActivityInfos>
    {

    }

    public class HttpResponseGoldTreeActivityInfos : HttpResponseBase
    {
        public int oncePrice;
		public int multiplePrice;
		public int multipleTimes;
		public int residueTimes;
		public int totalTimes;
	}

	[Serializable]
    [LightNet.MessageID(30686)]
    public class HttpRequestRockGoldTree : HttpRequestCommon<HttpResponseRockGoldTree>
    {
		/// <summary>
		/// count is the only input of the shake request; the reply adds critTimes next to the
		/// granted items.
		/// </summary>
		public int count;
    }

    public class HttpResponseRockGoldTree : HttpResponseBase
    {
        public ItemInfo[] items;
		public int critTimes;
	}

	[Serializable]
    [LightNet.MessageID(30687)]
    public class HttpRequestExchangeTaskActivityInfos : HttpRequestCommon<HttpResponseExchangeTaskActivityInfos>
    {
		/// <summary>
		/// moduleID selects the task module; the same value is sent again with the receive request.
		/// </summary>
		public int moduleID;
    }

    public class HttpResponseExchangeTaskActivityInfos : HttpResponseBase
    {
        public ExchangeTaskInfo[] infoList;
	}

	[Serializable]
	public class ExchangeTaskInfo
	{
		public int taskID;
		public ItemInfo[] questItems;
		public int[] itemRequestCount;
		public ItemInfo awardItem;
		public int receivedTimes;
		public int totalTimes;
		public int receiveStatus;
		public int index;//手机表中的序号
	}

	[Serializable]
    [LightNet.MessageID(30688)]
    public class HttpRequestExchangeTaskActivityReceive : HttpRequestCommon<HttpResponseExchangeTaskActivityReceive>
    {
		public int moduleID;
		/// <summary>
		/// moduleID and taskID together address one task; taskID matches the taskID field of
		/// ExchangeTaskInfo from the info reply.
		/// </summary>
		public int taskID;
    }

    public class HttpResponseExchangeTaskActivityReceive : HttpResponseBase
    {
		public int success;	//0成功 -1没有该任务 -2次数已经达到上限 -3价格表中没有对应的价格
		public ItemInfo[] items;
	}
	
	[Serializable]
    [LightNet.MessageID(30691)]
    public class HttpRequestExchangeTaskActivityTextMessage : HttpRequestCommon<HttpResponseExchangeTaskActivityTextMessage>
    {
    }

	[Serializable]
    public class HttpResponseExchangeTaskActivityTextMessage : HttpResponseBase
    {
		/// <summary>
		/// Four arrays come back together with no per-module object; the time-limited text reply
		/// has the same shape.
		/// </summary>
		public int[] moduleID;
		public string[] descriptionText;
		public string[] helpTitleText;
		public string[] helpText;
	}

	[Serializable]
    [LightNet.MessageID(30689)]
    public class HttpRequestTimeLimitedTaskActivityInfos : HttpRequestCommon<HttpResponseTimeLimitedTaskActivityInfos>
    {
		/// <summary>
		/// Same moduleID keying as the exchange task info request, with a TimeLimitedTaskInfo list
		/// in reply.
		/// </summary>
		public int moduleID;
    }

	[Serializable]
    public class HttpResponseTimeLimitedTaskActivityInfos : HttpResponseBase
    {
		public TimeLimitedTaskInfo[] infoList;
    }

	[Serializable]
	public class TimeLimitedTaskInfo
	{
		public int taskID;
		public int taskType;
		public ItemInfo[] awardItems;
		public int completedTimes;
		public int targetTimes;
		public int receiveStatus;
		public int index;//手机表中的序号
	}

	[Serializable]
    [LightNet.MessageID(30690)]
	public class HttpRequestTimeLimitedTaskActivityReceive : HttpRequestCommon<HttpResponseTimeLimitedTaskActivityReceive>
	{
		public int moduleID;
		public int taskID;
	}

	public class HttpResponseTimeLimitedTaskActivityReceive : HttpResponseBase
	{
		public int success;	//0成功 -1没有该任务 -2次数已经达到上限 -3任务条件表中没有对应的条件 -4taskType错误
		public ItemInfo[] items;
	}

	[Serializable]
    [LightNet.MessageID(30692)]
	public class HttpRequestTimeLimitedTaskActivityTextMessage : HttpRequestCommon<HttpResponseTimeLimitedTaskActivityTextMessage>
	{
	}

[Serializable]
	public class HttpResponseTimeLimitedTaskActivityTextMessage : HttpResponseBase
	{
		public int[] moduleID;
		public string[] descriptionText;
		public string[] helpTitleText;
		public string[] helpText;
	}

	[Serializable]
    [LightNet.MessageID(30700)]
    public class HttpRequestDiamondShootInfo : HttpRequestCommon<HttpResponseDiamondShootInfo>
    {

    }

    [Serializable]
    public class HttpResponseDiamondShootInfo : HttpResponseBase 
    {
        public int totalAward;         
        public int oncePrice;          
        public int residueTimes;       
        public int[] awardArray;       
    }

    [Serializable]
    [LightNet.MessageID(30701)]
    public class HttpRequestDiamondShootAwardList : HttpRequestCommon<HttpResponseDiamondShootAwardList>
    {

    }

    [Serializable]
    public class HttpResponseDiamondShootAwardList : HttpResponseBase
    {
        public DiamondShootInfo[] awardInfos;   
    }

    [Serializable]
    public class DiamondShootInfo
    {
        public string playerName;
        public int diamond;
        public int time;
		public int roleID;
    }


    [Serializable]
    [LightNet.MessageID(30702)]
    public class HttpRequestDiamondShootAward : HttpRequestCommon<HttpResponseDiamondShootAward>
    {

    }

    public class HttpResponseDiamondShootAward : HttpResponseBase
    {
        public int awardLevel; //奖励掉落配置对应Level
    }

	//三周年客户端反馈问题的发送物品支付未到账的
	[Serializable]
    public class FeedbackInfo
	{
		public string qq;
		public string time;
		public string[] picUrls;
	}

	/// <summary>
	/// Its reply type is HttpResponseBase itself, so the answer carries only the common response
	/// fields.
	/// </summary>
	[Serializable]
    [LightNet.MessageID(30706)]
	public class HttpRequestFeedbackRechargeError : HttpRequestCommon<HttpResponseBase>
	{
		public string qq;
		public string time;
		public string[] picUrls;
	}

	/// <summary>
	/// The reply returns only a url and a sign string; type chooses between the uses listed beside
	/// it.
	/// </summary>
	[Serializable]
    [LightNet.MessageID(30707)]
	public class HttpRequestStartUploadPicture : HttpRequestCommon<HttpResponseStartUploadPicture>
	{
		public int type; //0 - 问题反馈, 1 - 图片修正
	}

	[Serializable]
    public class HttpResponseStartUploadPicture : HttpResponseBase
	{
		public string url;
		public string sign;
	}
}
