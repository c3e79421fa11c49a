/*
 * Declares most of the HTTP message contracts: boxes and ads, team invites and rooms, matches, the
 * wheel, mail, shop, VIP, quests, login and activity rewards, payment orders and the IRC channel
 * and union servers. Each request class derives from HttpRequestCommon, with its reply type as the
 * generic argument, and carries a MessageID attribute; replies extend HttpResponseBase. Requests
 * typed to the bare HttpResponseBase get back no fields beyond the base. ADdataInfo and
 * OtherVipInfo are plain data records nested inside replies, not messages of their own.
 */
namespace GameMessages
{
    using LightNet;
    using System;

    /// <summary>
    /// Declares no fields of its own, so anything it sends comes from HttpRequestCommon; the same
    /// holds for every empty request class below.
    /// </summary>
    [MessageID(30070), Serializable]
    public class HttpRequestBoxList : HttpRequestCommon<HttpResponseBoxList>
    {
    }

    [Serializable]
    public class HttpResponseBoxList : HttpResponseBase
    {
        /// <summary>
        /// Box slots are addressed by an int position, which the unlock, speed-up and
        /// open-by-position requests send as boxPosition.
        /// </summary>
        public BoxItemInfo[] boxList;
        public ADdataInfo[] adDataInfos;
        public int[] lockedBoxPositionList;
    }

    /// <summary>
    /// Plain data record with no MessageID and no HttpResponseBase parent; it travels as an element
    /// of HttpResponseBoxList.adDataInfos.
    /// </summary>
    [Serializable]
    public class ADdataInfo
    {
        /// <summary>
        /// Typed as the ADawardType enum, while HttpRequestReceiveAdAward.type is a plain int.
        /// </summary>
        public ADawardType type;
        public int adCntTdy;
        public int awardMultiple;
        public int awardValue;
        public int awardValue2;
    }

    [MessageID(30071), Serializable]
    public class HttpRequestBoxUnlock : HttpRequestCommon<HttpResponseBoxUnlock>
    {
        public int boxPosition;
        public bool ad;
    }

    [Serializable]
    public class HttpResponseBoxUnlock : HttpResponseBase
    {
        public int boxPosition;
        /// <summary>
        /// Unlock and speed-up replies declare identical fields, boxPosition and an int
        /// cdEndTimestamp, which as an int can hold at most 2,147,483,647.
        /// </summary>
        public int cdEndTimestamp;
    }

    [MessageID(30076), Serializable]
    public class HttpRequestBoxSpeedUp : HttpRequestCommon<HttpResponseBoxSpeedUp>
    {
        public int boxPosition;
    }

    [Serializable]
    public class HttpResponseBoxSpeedUp : HttpResponseBase
    {
        public int boxPosition;
        public int cdEndTimestamp;
    }

    [MessageID(30077), Serializable]
    public class HttpRequestAdGoldMultiple : HttpRequestCommon<HttpResponseBase>
    {
    }

    [MessageID(30079), Serializable]
    public class HttpRequestReceiveAdAward : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// A plain int here, whereas ADdataInfo.type uses ADawardType, so matching a value against
        /// an ad entry needs an explicit cast between enum and int.
        /// </summary>
        public int type;
    }

    /// <summary>
    /// MessageID 30078 is declared after 30079; the IDs in this file are not in ascending order,
    /// but every request class across these files carries a distinct one.
    /// </summary>
    [MessageID(30078), Serializable]
    public class HttpRequestInfinteBox : HttpRequestCommon<HttpResponseInfinteBox>
    {
        public int score;
        public int killCount;
        public int time;
        public int sign;
    }

    [Serializable]
    public class HttpResponseInfinteBox : HttpResponseBase
    {
        /// <summary>
        /// A single BoxItemInfo rather than an array, unlike HttpResponseBoxList.boxList.
        /// </summary>
        public BoxItemInfo box;
    }

    [MessageID(30072), Serializable]
    public class HttpRequestBoxOpenByPosition : HttpRequestCommon<HttpResponseBoxOpenByPosition>
    {
        /// <summary>
        /// Opening by position has the reply echo boxPosition together with the list of ItemInfo it
        /// yields.
        /// </summary>
        public int boxPosition;
    }

    [Serializable]
    public class HttpResponseBoxOpenByPosition : HttpResponseBase
    {
        public int boxPosition;
        public ItemInfo[] itemList;
    }

    [MessageID(30073), Serializable]
    public class HttpRequestBoxOpenByTypeID : HttpRequestCommon<HttpResponseBoxOpenByTypeID>
    {
        /// <summary>
        /// Opens by boxID and boxType instead of a slot, and the reply carries only itemList, with
        /// no position to echo.
        /// </summary>
        public int boxID;
        public int boxType;
    }

    [Serializable]
    public class HttpResponseBoxOpenByTypeID : HttpResponseBase
    {
        public ItemInfo[] itemList;
    }

    [MessageID(30074), Serializable]
    public class HttpRequestWitnessList : HttpRequestCommon<HttpResponseWitnessList>
    {
    }

    [Serializable]
    public class HttpResponseWitnessList : HttpResponseBase
    {
        public WitnessItemInfo[] witnessList;
    }

    [MessageID(30075), Serializable]
    public class HttpRequestSendCustomWords : HttpRequestCommon<HttpResponseWitnessList>
    {
    }

    [Serializable]
    public class HttpResponseSendCustomWords : HttpResponseBase
    {
    }

    [MessageID(30080), Serializable]
    public class HttpRequestInviteFriends : HttpRequestCommon<HttpResponseBase>
    {
        public int teamID;
        /// <summary>
        /// Role IDs are uint here, but HttpRequestTeamKickRole.kickRoleID is an int, so passing one
        /// into the other needs a cast.
        /// </summary>
        public uint[] roleIDs;
    }

    [MessageID(30081), Serializable]
    public class HttpRequestBeInvitedStatus : HttpRequestCommon<HttpResponseBeInvitedStatus>
    {
    }

    [Serializable]
    public class HttpResponseBeInvitedStatus : HttpResponseBase
    {
        public InviterInfo[] inviters;
        public int selfRoomGradeId;
        /// <summary>
        /// The only float in this reply; every other scalar field is an int.
        /// </summary>
        public float pollingInterval;
        public int[] marqueeIDs;
        public int specialID;
        /// <summary>
        /// An array of PlayerRoleInfo, so it can list more than one role.
        /// </summary>
        public PlayerRoleInfo[] jackpotSugarBeanGiver;
        public InviteUnionInfo[] unionInviteInfo;
        /// <summary>
        /// A single JoinUnionInfo value, while unionInviteInfo is an array of InviteUnionInfo.
        /// </summary>
        public JoinUnionInfo unionInfoType;
    }

    [MessageID(30082), Serializable]
    public class HttpRequestInvitationAccept : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// A uint, the same type as the role ID arrays used by the invite messages.
        /// </summary>
        public uint invitorID;
    }

    [MessageID(30091), Serializable]
    public class HttpRequestTeamRoomServer : HttpRequestCommon<HttpResponseTeamRoomServer>
    {
    }

    [Serializable]
    public class HttpResponseTeamRoomServer : HttpResponseBase
    {
        /// <summary>
        /// HttpResponseTeamRoomServer and HttpResponseTeamMatchServer both return a string ip with
        /// an int port and a string key field, named roomAuthKey here and authKey there.
        /// </summary>
        public string ip;
        public int port;
        public int teamID;
        public int time;
        public string roomAuthKey;
        public bool existGame;
    }

    [MessageID(30092)]
    public class HttpRequestTeamKickRole : HttpRequestCommon<HttpResponseBase>
    {
        public int kickRoleID;
    }

    [MessageID(30093), Serializable]
    public class HttpRequestTeamLottery : HttpRequestCommon<HttpResponseTeamLottery>
    {
    }

    [Serializable]
    public class HttpResponseTeamLottery : HttpResponseBase
    {
        public ItemInfo itemInfo;
    }

    [MessageID(30094), Serializable]
    public class HttpRequestTeamMatchServer : HttpRequestCommon<HttpResponseTeamMatchServer>
    {
    }

    [Serializable]
    public class HttpResponseTeamMatchServer : HttpResponseBase
    {
        public string ip;
        public int port;
        public int grade;
        public int score;
        public string authKey;
    }

    [MessageID(30101), Serializable]
    public class HttpRequestMatchInfo : HttpRequestCommon<HttpResponseMatchInfo>
    {
    }

    [Serializable]
    public class HttpResponseMatchInfo : HttpResponseBase
    {
        public int preStartDate;
        public int preEndDate;
        public int finalDate;
        public int openHour;
        public int closeHour;
        public int matchTimes;
        /// <summary>
        /// matchTimes and matchTimesTotal are separate ints; nothing in this type keeps the first
        /// at or below the second.
        /// </summary>
        public int matchTimesTotal;
        public int matchLevel;
    }

    [MessageID(30102), Serializable]
    public class HttpRequestMatchRankInfo : HttpRequestCommon<HttpResponseMatchRankInfo>
    {
    }

    [Serializable]
    public class HttpResponseMatchRankInfo : HttpResponseBase
    {
        public int beansToday;
        public int rankToday;
        public int beansTotal;
        public int rankTotal;
        public int maxRank;
        public int maxRankToday;
        public MatchTopRankInfo[] topRanks;
    }

    [MessageID(30103), Serializable]
    public class HttpRequestMatchAwardInfo : HttpRequestCommon<HttpResponseMatchAwardInfo>
    {
    }

    [Serializable]
    public class HttpResponseMatchAwardInfo : HttpResponseBase
    {
        /// <summary>
        /// Regular and finals award data come as two parallel sets of fields: awardInfos,
        /// myRankIndex and boxId, then finalsAwardInfos, finalsMyRankIndex and finalsBoxId.
        /// </summary>
        public MatchAwardItemInfo[] awardInfos;
        public int myRankIndex;
        public int boxId;
        public MatchAwardItemInfo[] finalsAwardInfos;
        public int finalsMyRankIndex;
        public int finalsBoxId;
    }

    [MessageID(30104), Serializable]
    public class HttpRequestMatchSummary : HttpRequestCommon<HttpResponseMatchSummary>
    {
    }

    [Serializable]
    public class HttpResponseMatchSummary : HttpResponseBase
    {
        public bool statusShow;
        public int status;
        public int coinsReward;
        public int totalBeans;
    }

    [MessageID(30111), Serializable]
    public class HttpRequestWheelInfo : HttpRequestCommon<HttpResponseWheelInfo>
    {
    }

    [Serializable]
    public class HttpResponseWheelInfo : HttpResponseBase
    {
        public int luckyCoin;
        public int type;
        public int remainTimes;
        public int startTime;
        public int endTime;
    }

    [MessageID(30112), Serializable]
    public class HttpRequestWheelFlushRewardPublic : HttpRequestCommon<HttpResponseWheelFlushRewardPublic>
    {
    }

    [Serializable]
    public class HttpResponseWheelFlushRewardPublic : HttpResponseBase
    {
        public int wheelDiamondsPool;
        public WheelRewardInfo[] rewardList;
    }

    [MessageID(30113), Serializable]
    public class HttpRequestWheelFlushRewardMy : HttpRequestCommon<HttpResponseWheelFlushRewardMy>
    {
        /// <summary>
        /// This is the only wheel reward request that takes a start index; the public and entity
        /// reward requests send no fields.
        /// </summary>
        public int startIndex;
    }

    [Serializable]
    public class HttpResponseWheelFlushRewardMy : HttpResponseBase
    {
        /// <summary>
        /// Has the same WheelRewardInfo array shape as the public and entity reward replies, but no
        /// wheelDiamondsPool.
        /// </summary>
        public WheelRewardInfo[] rewardList;
    }

    [MessageID(30118), Serializable]
    public class HttpRequestWheelTurn : HttpRequestCommon<HttpResponseWheelTurn>
    {
        public int wheelType;
    }

    public class HttpResponseWheelTurn : HttpResponseBase
    {
        public int gridID;
        public int type;
        /// <summary>
        /// An array of ItemInfo, so one turn can return several rewards, whereas
        /// HttpResponseWheelClick returns a single itemID and itemCount.
        /// </summary>
        public ItemInfo[] rewardInfo;
    }

    [MessageID(30114), Serializable]
    public class HttpRequestWheelClick : HttpRequestCommon<HttpResponseWheelClick>
    {
    }

    [Serializable]
    public class HttpResponseWheelClick : HttpResponseBase
    {
        public int gridID;
        public int itemID;
        public int itemCount;
        public int remainTimes;
    }

    /// <summary>
    /// All five address fields are strings, including phone, postcode and qq, so the type does not
    /// constrain their format.
    /// </summary>
    [MessageID(30115), Serializable]
    public class HttpRequestChangeRewardAddress : HttpRequestCommon<HttpResponseBase>
    {
        public string name;
        public string phone;
        public string address;
        public string postcode;
        public string qq;
    }

    [MessageID(30116), Serializable]
    public class HttpRequestRewardAddress : HttpRequestCommon<HttpResponseRewardAddress>
    {
    }

    /// <summary>
    /// Mirrors the five string fields of HttpRequestChangeRewardAddress, name for name.
    /// </summary>
    [Serializable]
    public class HttpResponseRewardAddress : HttpResponseBase
    {
        public string name;
        public string phone;
        public string address;
        public string postcode;
        public string qq;
    }

    [MessageID(30117), Serializable]
    public class HttpRequestWheelFlushRewardEntity : HttpRequestCommon<HttpResponseWheelFlushRewardEntity>
    {
    }

    [Serializable]
    public class HttpResponseWheelFlushRewardEntity : HttpResponseBase
    {
        public WheelRewardInfo[] rewardList;
    }

    [MessageID(30120), Serializable]
    public class HttpRequestMailParcel : HttpRequestCommon<HttpResponseMailParcel>
    {
        /// <summary>
        /// The s- and p-prefixed fields form two pairs, each a uint ID and an int time; the reply
        /// likewise holds two MailParcel values, systemParcel and privateParcel.
        /// </summary>
        public uint sMaxID;
        public uint pMaxID;
        public int sLastTime;
        public int pLastTime;
    }

    [Serializable]
    public class HttpResponseMailParcel : HttpResponseBase
    {
        public MailParcel systemParcel;
        public MailParcel privateParcel;
    }

    [MessageID(30121), Serializable]
    public class HttpRequestMailContent : HttpRequestCommon<HttpResponseMailContent>
    {
        /// <summary>
        /// A mail is identified by the uint mailID together with the int typeID; the content
        /// request, the status change request and the content reply all carry both.
        /// </summary>
        public uint mailID;
        public int typeID;
    }

    [Serializable]
    public class HttpResponseMailContent : HttpResponseBase
    {
        public uint mailID;
        public int typeID;
        public string content;
        /// <summary>
        /// The reply reports status as the MailStatus enum, while HttpRequestChangeMailStatus sends
        /// it as a plain int, so comparing the two needs a cast.
        /// </summary>
        public MailStatus status;
        public string url;
    }

    [MessageID(30122), Serializable]
    public class HttpRequestChangeMailStatus : HttpRequestCommon<HttpResponseBase>
    {
        public uint mailID;
        public int typeID;
        public int status;
    }

    [MessageID(30124), Serializable]
    public class HttpRequestGetRandomStoreInfo : HttpRequestCommon<HttpResponseRandomStoreInfo>
    {
    }

    [Serializable]
    public class HttpResponseRandomStoreInfo : HttpResponseBase
    {
        private int[] shopItems;
        private int refreshTime;
        private int refreshCount;
        private int refreshCurr;
        private int refreshMoney;
    }

    [MessageID(30127), Serializable]
    public class HttpRequestGetUpdateRebateInfo : HttpRequestCommon<HttpResponseUpdateRebateInfo>
    {
    }

    [Serializable]
    public class HttpResponseUpdateRebateInfo : HttpResponseBase
    {
        public int diamondsSkinNum;
        public int rebateDiamondsNum;
        public int goldSkinNum;
        public int rebateGoldNum;
    }

    [MessageID(30128), Serializable]
    public class HttpRequestReceiveUpdateRebate : HttpRequestCommon<HttpResponseBase>
    {
    }

    [MessageID(30130), Serializable]
    public class HttpRequestMarquee : HttpRequestCommon<HttpResponseMarquee>
    {
        /// <summary>
        /// Same int array type as HttpResponseBeInvitedStatus.marqueeIDs.
        /// </summary>
        public int[] marqueeIDs;
    }

    [Serializable]
    public class HttpResponseMarquee : HttpResponseBase
    {
        public MarqueeInfo[] marquees;
    }

    [MessageID(30131), Serializable]
    public class HttpRequestGetChangeAccountNameInfo : HttpRequestCommon<HttpResponseChangeAccountNameInfo>
    {
    }

    [Serializable]
    public class HttpResponseChangeAccountNameInfo : HttpResponseBase
    {
        public int diamonds;
        public int freeCount;
        public int changedCount;
    }

    [MessageID(30132), Serializable]
    public class HttpRequestRefreshGoodsStatus : HttpRequestCommon<HttpResponseRefreshGoodsStatus>
    {
    }

    [Serializable]
    public class HttpResponseRefreshGoodsStatus : HttpResponseBase
    {
        public GoodsStatus[] goodsStatus;
    }

    [MessageID(30140), Serializable]
    public class HttpRequestReportInfiniteMode : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// Time is a float here, while HttpRequestInfinteBox sends time as an int alongside a
        /// similar score and kill count.
        /// </summary>
        public float time;
        public int score;
        public int kill;
    }

    [MessageID(30150), Serializable]
    public class HttpRequestGetMyVipInfo : HttpRequestCommon<HttpResponseMyVipInfo>
    {
    }

    [Serializable]
    public class HttpResponseMyVipInfo : HttpResponseBase
    {
        /// <summary>
        /// Expiry times are long, unlike the int timestamps elsewhere in this file, so they are not
        /// bound by the int limit of 2,147,483,647.
        /// </summary>
        public long monthCardExpireTime;
        public long weekCardExpireTime;
        public bool isReceiveMonthCard;
        public bool isReceiveWeekCard;
    }

    [MessageID(30151), Serializable]
    public class HttpRequestGetOthersVipInfo : HttpRequestCommon<HttpResponseOthersVipInfo>
    {
        /// <summary>
        /// The reply repeats requestRoleIDs next to othersVipInfo, using the same uint array type.
        /// </summary>
        public uint[] requestRoleIDs;
    }

    [Serializable]
    public class HttpResponseOthersVipInfo : HttpResponseBase
    {
        public uint[] requestRoleIDs;
        public OtherVipInfo[] othersVipInfo;
    }

    /// <summary>
    /// Plain data record carried in HttpResponseOthersVipInfo.othersVipInfo; it has no MessageID
    /// and does not derive from HttpResponseBase.
    /// </summary>
    [Serializable]
    public class OtherVipInfo
    {
        public int vipType;
        public int vipLvl;
    }

    [MessageID(30152), Serializable]
    public class HttpRequestReceiveVipInfo : HttpRequestCommon<HttpResponseBase>
    {
        public int type;
    }

    [MessageID(30153), Serializable]
    public class HttpRequestReceiveFirstCharge : HttpRequestCommon<HttpResponseReceiveFirstCharge>
    {
    }

    [Serializable]
    public class HttpResponseReceiveFirstCharge : HttpResponseBase
    {
        public ItemInfo[] itemList;
    }

    [MessageID(30160), Serializable]
    public class HttpRequestQueryGameQuests : HttpRequestCommon<HttpResponseGameQuests>
    {
    }

    [Serializable]
    public class HttpResponseGameQuests : HttpResponseBase
    {
        public GameQuest[] quests;
        public int renewCount;
        public int adCntTdy;
    }

    [MessageID(30161), Serializable]
    public class HttpRequestRenewGameQuest : HttpRequestCommon<HttpResponseGameQuest>
    {
        public uint questID;
    }

    [Serializable]
    public class HttpResponseGameQuest : HttpResponseBase
    {
        /// <summary>
        /// Returns one GameQuest plus renewCount, which has the same name and type as the field
        /// HttpResponseGameQuests reports alongside the full quest list.
        /// </summary>
        public GameQuest quest;
        public int renewCount;
    }

    [MessageID(30162), Serializable]
    public class HttpRequestClaimQuestReward : HttpRequestCommon<HttpResponseClaimQuestReward>
    {
        public uint questID;
        public bool ad;
    }

    [Serializable]
    public class HttpResponseClaimQuestReward : HttpResponseBase
    {
    }

    [MessageID(30163), Serializable]
    public class HttpRequestInspectQuests : HttpRequestCommon<HttpResponseBase>
    {
        /// <summary>
        /// Despite the singular name, this is a uint array, so several quests go in one request;
        /// the renew and claim requests each send a single uint.
        /// </summary>
        public uint[] questID;
    }

    [MessageID(30164), Serializable]
    public class HttpRequestQuestCampaign : HttpRequestCommon<HttpResponseQuestCampaign>
    {
    }

    [Serializable]
    public class HttpResponseQuestCampaign : HttpResponseBase
    {
        public int rewardMultiplier;
        public int startTimestamp;
        public int endTimestamp;
    }

    [MessageID(30165), Serializable]
    public class HttpRequestDailyMedalAward : HttpRequestCommon<HttpResponseDailyMedalAward>
    {
    }

    public class HttpResponseDailyMedalAward : HttpResponseBase
    {
        /// <summary>
        /// A short, so it holds at most 32,767; assigning an int to it needs an explicit cast.
        /// </summary>
        public short dailyMedalNum;
        public int boxID;
        public bool hadReceive;
    }

    [MessageID(30171), Serializable]
    public class HttpRequestGetPayUrl : HttpRequestCommon<HttpResponseGetPayUrl>
    {
        public int itemID;
        public int time;
        public string openID;
        public string openKey;
        public string param;
    }

    [Serializable]
    public class HttpResponseGetPayUrl : HttpResponseBase
    {
        public string payUrl;
    }

    [MessageID(30181), Serializable]
    public class HttpRequestGetLoginAward : HttpRequestCommon<HttpResponseLoginAwardInfo>
    {
    }

    [Serializable]
    public class HttpResponseLoginAwardInfo : HttpResponseBase
    {
        public int loginCount;
        public bool isReceive;
    }

    [MessageID(30182), Serializable]
    public class HttpRequestReceiveLoginAward : HttpRequestCommon<HttpResponseBase>
    {
    }

    [MessageID(30190), Serializable]
    public class HttpRequestSpringActivity : HttpRequestCommon<HttpResponseSpringActivity>
    {
    }

    [Serializable]
    public class HttpResponseSpringActivity : HttpResponseBase
    {
        public ItemInfo[] collectdWords;
        public ItemInfo[] wordsRewards;
        public ItemInfo[] dailyRewards;
        public bool isReceive;
    }

    [MessageID(30191), Serializable]
    public class HttpRequestSpringExchangeWords : HttpRequestCommon<HttpResponseBase>
    {
        public int id;
    }

    [MessageID(30192), Serializable]
    public class HttpRequestSpringDailyRewards : HttpRequestCommon<HttpResponseBase>
    {
    }

    [MessageID(30195), Serializable]
    public class HttpRequestBoxActivity : HttpRequestCommon<HttpResponseBoxActivity>
    {
    }

    [Serializable]
    public class HttpResponseBoxActivity : HttpResponseBase
    {
        public int boxID;
        public int selfKeys;
        public int totalKeysTdy;
        public int maxKeysTdy;
    }

    [MessageID(30200), Serializable]
    public class HttpRequestGetCpOrderID : HttpRequestCommon<HttpResponseGetCpOrderID>
    {
        public int goodsID;
        public string openID;
        public string openKey;
        public string pf;
        public string pfKey;
        public int payType;
        public string dataeyeUID;
        public string param;
    }

    [Serializable]
    public class HttpResponseGetCpOrderID : HttpResponseBase
    {
        /// <summary>
        /// The reply bundles order identifiers, a signature, and goods, price and count details;
        /// goodsID echoes the int sent in the request.
        /// </summary>
        public string cpOrderID;
        public string transNo;
        public string signature;
        public int goodsID;
        public int price;
        public int count;
        public string channelProductID;
        public string payCallbackURL;
        public string cpOrderInfo;
    }

    [MessageID(30201), Serializable]
    public class HttpRequestValidateReceipt : HttpRequestCommon<HttpResponseValidateReceipt>
    {
        /// <summary>
        /// channelProductID is a string, the same type as the field of that name returned in
        /// HttpResponseGetCpOrderID.
        /// </summary>
        public string channelProductID;
        public string receipt;
        public string dataeyeUID;
        public string sign;
    }

    [Serializable]
    public class HttpResponseValidateReceipt : HttpResponseBase
    {
        public int goodsID;
        public bool isEmptyReceipt;
    }

    [MessageID(30202), Serializable]
    public class HttpRequestValidateReceiptAndroid : HttpRequestCommon<HttpResponseValidateReceiptAndroid>
    {
        /// <summary>
        /// Android receipts send dataSignature and purchaseData, and the reply returns a token
        /// instead of a goodsID.
        /// </summary>
        public string dataSignature;
        public string purchaseData;
    }

    [Serializable]
    public class HttpResponseValidateReceiptAndroid : HttpResponseBase
    {
        public string token;
    }

    [Serializable, MessageID(30211)]
    public class HttpRequestIRCChannelServer : HttpRequestCommon<HttpResponseIRCChannelServer>
    {
        /// <summary>
        /// Channel requests send regionID and channelMaskID, while HttpRequestIRCUnionServer sends
        /// no fields of its own; both are typed to HttpResponseIRCChannelServer.
        /// </summary>
        public int regionID;
        public int channelMaskID;
    }

    [Serializable, MessageID(30217)]
    public class HttpRequestIRCUnionServer : HttpRequestCommon<HttpResponseIRCChannelServer>
    {
    }

    [Serializable]
    public class HttpResponseIRCChannelServer : HttpResponseBase
    {
        public string ip;
        public int port;
        public uint channelID;
        /// <summary>
        /// channelMaskID comes back in the reply with the same int type it has in the channel
        /// request.
        /// </summary>
        public int channelMaskID;
        public int timeStamp;
        public string authKey;
    }
}
