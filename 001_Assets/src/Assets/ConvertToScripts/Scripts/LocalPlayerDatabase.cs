/*
 * Holds the client's process-wide player state as static fields. These include cached server
 * responses (player, store, activity, union, gift and mail data), the change callbacks that
 * listeners subscribe to, and flags and counters used by login and UI flows. The static
 * constructor loads the history accounts on first use and adds StoreData.Reset to
 * OnLoginInfoChanged, so raising that callback also resets the store data. Clear sets only a
 * subset of the cached responses back to null. The extension helpers and properties compare expiry
 * times and activity windows with UtcTimeStamp.Now, or derive eligibility from the cached
 * responses, and return false when a needed object is null.
 */
using System;
using System.Collections.Generic;
using GameMessages;
using PlatformID = GameMessages.PlatformID;
using Facebook.Unity;
using UnityEngine;

public static partial class LocalPlayerDatabase
{
    #region Client cache constants

    private const string RECENT_TEAMMATES_PERF_KEY = "RecentTeammates";
    private const int RECENT_TEAMMATES_RECORD_LENGTH = 28;
    public const string LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY = "LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY";
    public const string MY_PRE_CHARM_KEY = "MY_PRE_CHARM_KEY";

    #endregion

    /// <summary>
    /// The callbacks are public static delegate fields, not events. Any code can invoke them, and
    /// any code can overwrite them with '=', which drops every earlier subscriber (including the
    /// StoreData.Reset added in the static constructor). A field with no subscribers is null, so
    /// check it before invoking.
    /// </summary>
    public static Delegates.VoidCallback OnNoticeChanged;
    public static Delegates.VoidCallback OnHistoryAccountsChanged;
    public static Delegates.VoidCallback OnRecentTeammatesChanged;
    public static Delegates.VoidCallback OnLoginInfoChanged;
    public static Delegates.ObjectCallback<string> OnGetCountryCodeResult;
    public static Delegates.ObjectCallback2<int, string> OnXunqiAdResult;
    public static Delegates.VoidCallback OnPlayerInfoChanged;
    public static Delegates.VoidCallback OnPlayerDiamondChanged;
    public static Delegates.VoidCallback OnStoreInfoChanged;
    public static Delegates.VoidCallback OnFollowListChanged;
    public static Delegates.VoidCallback OnShareInfoChanged;

    public static Delegates.VoidCallback OnBoxInfoChanged;
    public static Delegates.VoidCallback OnWitnessListChanged;
    public static Delegates.VoidCallback OnCarnivalInfoChanged;

    /// <summary>充值钻石</summary>
    public static Delegates.VoidCallback OnDiamondStoreStatusRefreshed;
    /// <summary>VIP数据变化</summary>
    public static Delegates.VoidCallback OnMyVipInfoChanged;
    /// <summary>充值记录</summary>
    public static Delegates.VoidCallback OnRechargeRecordChanged;
    /// <summary>首充奖励状态</summary>
    public static Delegates.VoidCallback OnFirstRechargeStatesChanged;
    public static Delegates.VoidCallback OnSpringActivityInfoChanged;
    public static Delegates.VoidCallback OnGradeActivityInfoChanged;
    /// <summary>关注列表</summary>
    public static Delegates.VoidCallback OnRefFollowList;
    /// <summary>邮件列表</summary>
    public static Delegates.IntCallback OnMailListChanged;
    /// <summary>邮件数据</summary>
    public static Delegates.VoidCallback OnMailOpened;
    /// <summary>仓库皮肤和装扮数据</summary>
    public static Delegates.VoidCallback OnNewSkinAndDressInfoChanged;
    /// <summary>删除邮件</summary>
    public static Delegates.ObjectCallback2<uint, int> OnMailDeleted;
    /// <summary>充值粮票</summary>
    public static Delegates.ObjectCallback<int> OnSugarBeanRecharged;
    /// <summary>大奖玩法数据</summary>
    public static Delegates.VoidCallback OnJackpotWheelInfoChanged;
    /// <summary>终极大奖数据</summary>
    public static Delegates.VoidCallback OnJackpotInfoChanged;
    public static Delegates.VoidCallback OnGuideInfoChanged;

    public static Delegates.VoidCallback OnRandomStoreUpdated;
    public static Delegates.ObjectCallback2<int, ItemInfo> OnRandomGoodsBought;
    public static Delegates.ObjectCallback2<int, ItemInfo> OnCommonGoodsBought;
    public static Delegates.VoidCallback OnLuckyToyInfoChanged;

    /// <summary>周年庆信息改变</summary>
    public static Delegates.VoidCallback OnResidenceAwardStatusChanged;
    /// <summary>宝箱活动</summary>
    public static Delegates.VoidCallback OnBoxActivityInfoChanged;
    /// <summary>祈愿值数据变化</summary>
    public static Delegates.VoidCallback OnMessInfoChanged;
    /// <summary>每日登陆获取牌匾数据</summary>
    public static Delegates.VoidCallback OnDailyMedalChanged;
    public static Delegates.VoidCallback OnHangWidgetGiftsInfoChanged;
    public static Delegates.VoidCallback OnGloryRoadInfoChanged;
    public static Delegates.VoidCallback OnBubbleChanged;
    /// <summary>聊天频道列表</summary>
    public static Delegates.VoidCallback OnRefreshChatChannelChanged;
    /// <summary>聊天频道</summary>
    public static Delegates.VoidCallback OnChatChannelChanged;
    /// <summary>公会相关</summary>
    public static Delegates.VoidCallback OnUnionChanged;
    /// <summary>公会搜索</summary>
    public static Delegates.VoidCallback OnUnionRecommendItemListChanged;
    /// <summary>公会成员</summary>
    public static Delegates.VoidCallback OnUnionMembersListChanged;
    /// <summary>公会信息</summary>
    public static Delegates.VoidCallback OnPlayerUnionInfoChanged;
    /// <summary>公会加入请求</summary>
    public static Delegates.VoidCallback OnUnionReviewListChanged;
    /// <summary>公会动态</summary>
    public static Delegates.VoidCallback OnUnionNewsListChanged;
    /// <summary>许愿树碎片列表</summary>
    public static Delegates.VoidCallback OnUnionPieceDonateListChanged;
    public static Delegates.VoidCallback OnDirectionalGiftDataChanged;
    public static Delegates.VoidCallback OnSkinActivityChanged;
    /// <summary>兑换衣橱活动</summary>
    public static Delegates.VoidCallback OnClothActivityChanged;
    public static Delegates.VoidCallback OnMyOwnedGiftsChanged;
    /// <summary>
    /// The typed callbacks hand the new object or values straight to subscribers, while the
    /// VoidCallback ones only signal that the matching static field changed and listeners read that
    /// field themselves.
    /// </summary>
    public static Delegates.ObjectCallback<HttpResponseBeInvitedStatus> OnBeInvitedStatusChanged;
    public static Delegates.ObjectCallback<GiftBroadcastInfo> OnSendGiftSuccess;
    public static Delegates.ObjectCallback<ConversationMessageData> OnTableSystemChatReceived;

    public static Delegates.VoidCallback OnFirstRechargeGiftDataChanged;

    public static Delegates.VoidCallback OnCharmValueChanged;

    public static Delegates.VoidCallback OnGiftAwardPageItemChanged;

    public static Delegates.VoidCallback OnUnionMatchGambleRecordChanged;

    public static Delegates.VoidCallback OnGoldTreeInfoChanged;

    public static Delegates.VoidCallback OnDiamondShootInfoChanged;

    public static Delegates.VoidCallback OnTimeLimitedTaskChanged;

    public static Delegates.VoidCallback OnExchangeTaskChanged;

    /// <summary>
    /// Each cached response is a plain reference that stays null until something assigns it.
    /// Readers must null-check it, as the properties at the end of this class do.
    /// </summary>
    public static HttpResponseShareInfo ShareInfo;
    /// <summary>玩家基本信息</summary>
    public static HttpResponsePlayerInfo PlayerInfo;
    public static HttpResponseSkinStore SkinStoreInfo;
    public static HttpResponseNotice NoticeInfo;
    /// <summary>登陆的返回信息</summary>
    public static HttpResponseLogin LoginInfo;
    /// <summary>
    /// Filled once by the static constructor through GetHistoryAccounts, before any caller can read
    /// it.
    /// </summary>
    public static List<HistoryAccount> HistoryAccounts;

    /// <summary>各个平台登陆返回的信息,以json格式保存在这个结构里</summary>
    public static PlatformResponseLogin PlatformLoginInfo;

    public static PlatformID LoginPlatformID;
    /// <summary>关注列表</summary>
    public static HttpResponseFollowList Follows;
    /// <summary>服务器配置</summary>
    public static HttpResponseSettings Settings;
    /// <summary>等级信息</summary>
    public static HttpResponseGradeSummary GradeSummaryInfo;
    /// <summary>宝箱列表</summary>
    public static HttpResponseBoxList BoxListInfo;
    /// <summary>开箱子掉落物品</summary>
    public static HttpResponseBoxOpenByPosition BoxDropItems;
    /// <summary>围观列表</summary>
    public static HttpResponseWitnessList WitnessList;
    /// <summary>比赛信息</summary>
    public static HttpResponseMatchInfo MatchInfo;
    /// <summary>春季活动信息</summary>
    public static HttpResponseSpringActivity SpringActivityInfo;
    /// <summary>等级活动信息</summary>
    public static HttpResponseGradeActivity GradeActivityInfo;

    /// <summary>收货地址信息</summary>
    public static HttpResponseRewardAddress RewardAddress;
    /// <summary>嘉年华玩法信息</summary>
    public static HttpResponseWheelInfo CarnivalInfo;
    /// <summary>获取礼包信息</summary>
    public static HttpResponseMailParcel MailParcel;
    /// <summary>从服务器返回的改名字的信息</summary>
    public static HttpResponseChangeAccountNameInfo ChangeAccountNameInfo;
    /// <summary>登录奖励信息</summary>
    public static HttpResponseLoginAwardInfo LoginAwardInfo;
    /// <summary>随机商店信息</summary>
    public static HttpResponseRandomStore RandomStoreInfo;
    /// <summary>随机商店已购物品信息</summary>
    public static HttpResponseBuyRandomGoods RandomGoodsBoughtInfo;
    /// <summary>幸运玩具信息</summary>
    public static HttpResponseLuckyToyInfo LuckyToyInfo;
    /// <summary>
    /// Clear does not reset these fields or any other field outside its list, so their values
    /// survive a Clear call.
    /// </summary>
    public static HttpResponseGoldTreeActivityInfos GoldTreeInfo;
    public static HttpResponseTimeLimitedTaskActivityInfos TimeLimitedTaskActitvityInfos;
    public static HttpResponseTimeLimitedTaskActivityTextMessage MyTimeLimitedTaskActivityTextMessage;
    public static HttpResponseExchangeTaskActivityInfos ExchangeTaskActivityInfos;
    public static HttpResponseExchangeTaskActivityTextMessage MyExchangeTaskActivityTextMessage;
    /// <summary>聊天频道信息</summary>
    public static HttpResponseGetChatChannelInfos ChatChannelInfos;
    /// <summary>等待显示的跑马灯记录</summary>
    public static List<int> MarqueeRecords = new List<int>();
    /// <summary>尚未播报的跑马灯</summary>
    public static List<MarqueeInfo> ReadyMarquees = new List<MarqueeInfo>();
    /// <summary>仓库服饰和装扮信息</summary>
    public static HttpResponseGetGarderobeNewObtain GarderobeNewObtain;
    /// <summary>周年庆翻牌信息</summary>
    public static HttpResponseResidenceAwardStatus ResidenceAwardStatus;
    /// <summary>皮肤橱窗的模特皮肤搭配信息</summary>
    public static SkinRelation WardrobePreviewSkinRelation;
    /// <summary>终极大奖信息</summary>
    public static HttpResponseJackpotInfo JackpotInfo;
    /// <summary>大奖玩法信息</summary>
    public static HttpResponseJackpotWheelInfo JackpotWheelInfo;
    /// <summary>钻石礼包</summary>
    public static GoodsStatus[] DiamondGoodsStatus;
    /// <summary>宝箱活动信息</summary>
    public static HttpResponseBoxActivity BoxActivityInfo;
    /// <summary>祈愿值信息</summary>
    public static HttpResponseMessInfo MessInfo;
    /// <summary>技能祈愿值信息</summary>
    public static HttpResponseSkillMessInfo SkillMessInfo;
    /// <summary>每日登陆获取牌匾</summary>
    public static HttpResponseDailyMedalAward DailyMedalsInfo;
    /// <summary>挂件数据</summary>
    public static HttpResponseHangWidgetGifts HangWidgetGiftsInfo;
    /// <summary>荣耀之路</summary>
    public static HttpResponseGloryRoadInfo GloryRoadInfo;
    /// <summary>VIP信息</summary>
    public static HttpResponseMyVipInfo MyVipInfo;
    /// <summary>我的祝福转盘信息</summary>
    public static HttpResponseDiamondShootInfo MyDiamondShootInfo;
    /// <summary>幸运玩具直购礼包</summary>
    public static DirectionalGift LuckyToyGift;
    /// <summary>随机商店直购礼包</summary>
    public static DirectionalGift RandomStoreGift;
    /// <summary>战令直购礼包</summary>
    public static DirectionalGift EvolutionGift;
    /// <summary>首充直购礼包</summary>
    public static DirectionalGift FirstRechargeGift;
    /// <summary>皮肤活动</summary>
    public static HttpResponseSkinActivity SkinActivity;
    /// <summary>装扮兑换活动</summary>
    public static HttpResponseClothActivityInfo ClothActivity;
    /// <summary>挂件下架活动</summary>
    public static HttpResponsePendantDownActivity PendantDownActivityInfo;
    /// <summary>查看的公会ID</summary>
    public static int OtherPlayerUnionID;
    /// <summary>查看的公会信息</summary>
    public static HttpResponsePlayerUnionInfo OtherPlayerUnionInfo;
    /// <summary>玩家自己的公会信息</summary>
    public static HttpResponsePlayerUnionInfo PlayerUnionInfo;
    /// <summary>公会推荐列表</summary>
    public static HttpResponseUnionItemList UnionItemList;
    /// <summary>入会审核</summary>
    public static HttpResponseUnionReviewList UnionReviewList;
    /// <summary>公会动态</summary>
    public static HttpResponseUnionNews UnionNewsList;
    /// <summary>公会成员列表</summary>
    public static HttpResponseUnionMembersList UnionMembersList;
    /// <summary>公会许愿树碎片捐赠</summary>
    public static HttpResponseUnionPieceDonateList UnionDonatePieceList;
    /// <summary>公会玩家角色ID</summary>
    public static List<uint> UnionMemberRoleIDList = new List<uint>();
    /// <summary>公会许愿树</summary>
    public static HttpResponseWishingTreeNews WishingTreeNewsList;
    /// <summary>查看的自己礼物信息</summary>
    public static HttpResponseGiftNews MySpaceGiftNews;
    /// <summary>我拥有的礼物列表</summary>
    public static HttpResponseMyOwnedGifts MyOwnedGifts;
    /// <summary>我的积分信息</summary>
    public static HttpResponseGiftValue MyGiftValueInfo;
    /// <summary>收礼历史信息</summary>
    public static HttpResponseMyGiftHistoryList GiftHisList;
    /// <summary>单人竞技信干</summary>
    public static HttpResponseSingleArenaInfo MySingleArenaInfo;
    /// <summary>装扮兑换皮肤信息</summary>
    public static HttpResponseClothGiftStoreInfo MyClothStoreInfo;
    /// <summary>去服务器验证游客玩家</summary>
    public static bool TestingPhase = false;
    /// <summary>记录游客玩家ID</summary>
    public static string TestingPhaseTouristID = null;
    /// <summary>从LoginScene加载进来当前scene所用的秒数，实际可能加载完了，但卡着等动画播完再关闭LoginScene</summary>
    public static float loadSceneTimeConsuming = 0;

    /// <summary>从WebRequestForCountryCode.cs导出来的CountryCode</summary>
    public static string CountryCode = "...";
    /// <summary>记录登录服务器的时间</summary>
    public static int LoginTime;
    public static int RefuseInvitationTime;    //记录拒绝被邀请时间（一段时间不会收到邀请）
    /// <summary>标记是否已登录</summary>
    public static bool IsLogined = false;
    public static bool HideRefreshTip;
    /// <summary>大厅选择弹奏模式后记录的beatmap的ID,由于在WorldWillEnter函数处会重新加载LobbyMenu,这时数据丢失,因此要存成变量中,后续传值</summary>
    public static int BoxID = 0;
    /// <summary>在改过名字后会有个从左上到右下的过程,这个标记记录这个过程是否执行</summary>
    public static bool CoinFly = false;
    /// <summary>打开任意聊天频道后获取它的服务端频道常量,用于告诉服务器玩家浏览的频道,这样当服务器对应频道有消息更新时立刻通知在浏览的玩家</summary>
    public static int CurrChannelMaskId = 0;
    /// <summary>消息界面设好变Channel常量会同时赋值给这个变量,打开变成频道界面后会弹出红点提示</summary>
    public static bool RelayChatButtonDot = false;
    /// <summary>FB是否显示</summary>
    public static bool FbDisplay = true;
    /// <summary>FB分享地址（FB分享需要）</summary>
    public static string FbShareUrl = string.Empty;
    /// <summary>FB是否登陆</summary>
    public static bool FbLogined = false;

    /// <summary>时间轮限次数需要的参数服务器提供</summary>
    public static int Endless_revive = 0;
    /// <summary>8局后达到预定的经验值需要的参数服务器提供</summary>
    public static float ServerParamsInitialScore = 0.2f;

    /// <summary>公会职位</summary>
    public static UnionJob MyUnionJob;

    /// <summary>判断本地是否打开了皮肤活动的兔兔玩具盲盒</summary>
    public static bool m_SkinActivityLuckyToyGiftOpend = false;

    public static int MyGiftScore;
    // 离线获得的无限复活券信息
    private static ADdataInfo Offline_AD_INFINTE_RELIVE_ADdataInfo = null;
    /// <summary>国际商品详情 key:商品ID value:本地化价格</summary>
    public static Dictionary<string, string> SkuDetails;
    /// <summary>公会聊天节日数据</summary>
    public static HttpResponseUnionMatchGambleRecord UnionMatchGambleRecords;
    /// <summary>公会聊天节日淘汰赛数据</summary>
    public static HttpResponseUnionMatchKnockout UnionMatchKnockoutGroups;
    /// <summary>公会聊天节日结果</summary>
    public static HttpResponseUnionMatchResult UnionMatchResult;
    /// <summary>聊天屏蔽玩家角色V2 ID</summary>
    public static List<uint> ShieldChatRoleID = new List<uint>();

    /// <summary>
    /// Not set at declaration, so it is null until InitializeGuideValues assigns it. Read it
    /// through the GuideValues property, which runs that initializer first.
    /// </summary>
    private static Dictionary<int, bool> m_GuideValues;
    private static List<int> tempList = new List<int>();

    #region Private variables

    private static SkinRelation emptySkinRelation;
    private static Dictionary<ulong, DropItem> cacheDropItemMap;
    private static Dictionary<int, List<int>> cacheSkinWings;
    private static Dictionary<int, List<int>> cacheSkinTailPipe;
    private static Dictionary<int, List<int>> cacheSkinDecorations;

    #endregion

    private static List<int> emptyList = new List<int>();

    /// <summary>
    /// C# runs this once, before the first access to any static member; the field initializers
    /// above (the lists and defaults) run just before it. '+=' adds StoreData.Reset alongside
    /// whatever else subscribes to OnLoginInfoChanged, so every later raise of OnLoginInfoChanged
    /// resets the store data as well.
    /// </summary>
    static LocalPlayerDatabase()
    {
        HistoryAccounts = GetHistoryAccounts();
        OnLoginInfoChanged += StoreData.Reset;
    }

    /// <summary>
    /// Sets only the listed responses to null and raises no callback, so open views are not told
    /// and keep showing their last data until they read again. PlayerInfo, LoginInfo, Settings, the
    /// union, gift and chat fields, the marquee lists and all flags keep their values. Add any new
    /// per-session response here if it must be dropped together with these.
    /// </summary>
    public static void Clear()
    {
        GradeSummaryInfo = null;
        BoxListInfo = null;
        BoxDropItems = null;
        SpringActivityInfo = null;
        GradeActivityInfo = null;
        RewardAddress = null;
        CarnivalInfo = null;
        MailParcel = null;
        LoginAwardInfo = null;
        RandomStoreInfo = null;
        LuckyToyInfo = null;
        GarderobeNewObtain = null;
        ResidenceAwardStatus = null;
        WardrobePreviewSkinRelation = null;
        BoxActivityInfo = null;
        MessInfo = null;
        DailyMedalsInfo = null;
        HangWidgetGiftsInfo = null;
        GloryRoadInfo = null;
        MyVipInfo = null;
    }

    #region Properties

    /// <summary>
    /// False when PlayerInfo is null; otherwise passes PlayerInfo.publicInfo to the IsVip
    /// extension, which handles a null publicInfo itself.
    /// </summary>
    public static bool IsMyVip
    {
        get { return PlayerInfo != null && IsVip(PlayerInfo.publicInfo); }
    }

    /// <summary>
    /// As an extension method it can be called on a null reference without an exception and then
    /// returns false. The test is strict: with vipExpireTime = 1000, Now = 999 gives true and Now =
    /// 1000 gives false.
    /// </summary>
    public static bool IsVip(this PlayerPublicInfo info)
    {
        return info != null && UtcTimeStamp.Now < info.vipExpireTime;
    }

    /// <summary>
    /// Same rule as the PlayerPublicInfo overload, applied to HeadInfo. Keep the two in step so a
    /// player shows the same VIP state in both places.
    /// </summary>
    public static bool IsVip(this HeadInfo info)
    {
        return info != null && UtcTimeStamp.Now < info.vipExpireTime;
    }

    /// <summary>
    /// Uses the separate week-card expiry from MyVipInfo, not vipExpireTime, so it can be true
    /// while IsMyVip is false and the other way round. It is false until MyVipInfo has been loaded.
    /// </summary>
    public static bool IsMyWeekCardVip()
    {
        return MyVipInfo != null && MyVipInfo.weekCardExpireTime > UtcTimeStamp.Now;
    }

    /// <summary>
    /// Same pattern as the week card, using monthCardExpireTime; also false while MyVipInfo is
    /// null.
    /// </summary>
    public static bool IsMyMonthCardVip()
    {
        return MyVipInfo != null && MyVipInfo.monthCardExpireTime > UtcTimeStamp.Now;
    }

    /// <summary>
    /// Both bounds are exclusive. With beginDate = 100 and endDate = 200, Now = 100 gives false,
    /// 150 true and 200 false. At Now == endDate none of IsDuringActivity, HasActivityEnded or
    /// HasActivityNotStarted returns true, and for a null info all three return false.
    /// </summary>
    public static bool IsDuringActivity(this ActivityTime info)
    {
        return info != null && info.beginDate < UtcTimeStamp.Now && info.endDate > UtcTimeStamp.Now;
    }

    /// <summary>
    /// Strict '&lt;', so the activity counts as ended only once Now is past endDate. With endDate =
    /// 200, Now = 201 gives true and Now = 200 gives false.
    /// </summary>
    public static bool HasActivityEnded(this ActivityTime info)
    {
        return info != null && info.endDate < UtcTimeStamp.Now;
    }

    /// <summary>
    /// Strict '&gt;', so at Now == beginDate the activity is neither not-started nor running, since
    /// IsDuringActivity also needs Now &gt; beginDate.
    /// </summary>
    public static bool HasActivityNotStarted(this ActivityTime info)
    {
        return info != null && info.beginDate > UtcTimeStamp.Now;
    }

    /// <summary>
    /// Unlike the predicates above, it reads info.beginDate and info.endDate without a null check,
    /// so info must not be null. Both ends go through UtcTimeStamp.GetDate with the same second
    /// argument, -5 * 3600 (-18000), and the same format, and are joined with a hyphen. For
    /// example, the format "MM/dd" yields text such as "03/01-03/15".
    /// </summary>
    public static string ToString(this ActivityTime info, string format)
    {
        return string.Format("{0}-{1}", UtcTimeStamp.GetDate(info.beginDate, -5 * 3600).ToString(format),
                             UtcTimeStamp.GetDate(info.endDate, -5 * 3600).ToString(format));
    }

    /// <summary>
    /// All four conditions must hold: a positive giftId, time left above zero, and not yet shown. A
    /// gift with giftId 0, with expiredTimeLeft 0, or marked isShowed counts as not open, and so
    /// does a null gift.
    /// </summary>
    public static bool IsDirectionalGiftOpening(this DirectionalGift gift)
    {
        return gift != null && gift.giftId > 0 && gift.expiredTimeLeft > 0 && !gift.isShowed;
    }

    /// <summary>
    /// Every read calls InitializeGuideValues before returning the field, so callers never see the
    /// field before initialization.
    /// </summary>
    private static Dictionary<int, bool> GuideValues
    {
        get
        {
            InitializeGuideValues();
            return m_GuideValues;
        }
    }

    /// <summary>
    /// 判断收获信息是否为空
    /// </summary>
    public static bool IsRewardAddressEmpty
    {
        // Only the name decides: a loaded address whose name is null or "" still counts as empty,
        // whatever its other fields hold.
        get { return RewardAddress == null || string.IsNullOrEmpty(RewardAddress.name); }
    }

    /// <summary>
    /// 判断是否能进入终极大奖
    /// </summary>
    public static bool JackpotBenefitAvailable
    {
        // Needs both responses loaded. The player's sugarBean must be strictly below benefitLimit,
        // and the used count strictly below the total. Example: sugarBean 50, limit 100, used 2,
        // total 3 gives true. Used 3 of 3, or sugarBean 100 against a limit of 100, gives false.
        get
        {
            return null != JackpotInfo && null != PlayerInfo
                                       && PlayerInfo.sugarBean < JackpotInfo.benefitLimit
                                       && JackpotInfo.benefitUsedCnt < JackpotInfo.benefitTotalCnt;
        }
    }

    /// <summary>
    /// 检查是否可分享
    /// </summary>
    public static bool EnableSharing
    {
        get
        {
            // Returns false until both PlayerInfo and Settings are loaded. After that, publicInfo
            // and levelInfo are read without checks, so they must be present. The comparison is
            // inclusive: level 10 with shareUnlockLevel 10 enables sharing, and level 9 does not.
            if (PlayerInfo == null || Settings == null) return false;
            return PlayerInfo.publicInfo.levelInfo.level >= Settings.shareUnlockLevel;
        }
    }

    #endregion
}
