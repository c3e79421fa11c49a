/*
 * Request with no fields of its own. Its response carries server-driven client configuration:
 * unlock levels and grades for features, activity time windows, costs and intervals, and on/off
 * switches. Fields without an initializer start at 0, false or null when the object is
 * constructed. Only enableRecharge is computed, and every other member is a plain field.
 */
using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30044)]
    public class HttpRequestSettings : HttpRequestCommon<HttpResponseSettings>
    {
    }

    [Serializable]
    public class HttpResponseSettings : HttpResponseBase
    {
        //方法
        public bool enableRecharge { get { return rechargeStatus != 0; } }

        public bool ShowSkillGuide;
        public bool enableSkipGuide;

        /// <summary>
        /// This is the only field here with an initializer, so it is 180 until something assigns
        /// it.
        /// </summary>
        public int bestMinPing = 180;//检查延时服务的最佳阈值，低于此阈值可短路连接池检查（防止检查时间过长）

        public bool enableNotification;

        public ShareInfo shareInfo;
        /// <summary>
        /// notifications is an array of NotificationInfo, while shareInfo is a single ShareInfo
        /// record.
        /// </summary>
        public NotificationInfo[] notifications;

        public int jackpotUnlockGrade;
        public int jackpotUnlockLevel;
        public int jackpotGiveSugarBean;

        public int realNameRegisterVersion;
        public bool isNeedNameRegisterRecharge;

        public bool isShowNeedNameRegisterInSetingPane;
        public bool isCanHideRealNamePanel;

        /// <summary>
        /// The box and grade activities use paired start and end ints rather than ActivityTime
        /// records.
        /// </summary>
        public int boxActivityStartTime;
        public int boxActivityEndTime;

        public int gradeActivityStartTime;
        public int gradeActivityEndTime;

        /// <summary>
        /// HangWidgetGiftEndTime is a single int, unlike the ActivityTime windows further down.
        /// </summary>
        public int HangWidgetGiftEndTime;
        public bool isOpenHangWidgetGift;
        public bool isOpenHangWidget;
        public bool isOpenGradeActivity;
        public bool isOpenGloryRoad;

        public int newThemeTime;
        public bool isNewPlayer;

        public int flowerCostCoin;
        /// <summary>
        /// flowerContinueInterval is the only float here; the other intervals and costs are ints.
        /// </summary>
        public float flowerContinueInterval;

        public int wordsCostCoin;
        public int voiceChatCostCoin;

        /// <summary>
        /// areaIPs lists AreaIP records; HttpResponseStartGame carries a single AreaIP of the same
        /// type.
        /// </summary>
        public AreaIP[] areaIPs;
        public int noCrashReportSecsLimit;//x秒钟以上未收到包才算可以上报，小于x秒不可以上报

        public int queryWitnessInterval;//x秒查询一次见证时间

        public string[] IRCAdblockVocabularies;

        public int queryUnionListInterval;
        public int BottleAdInterval;

        public bool CanShowInterstitialAd;
        public bool CanShowInterstitialAdOfSummary;

        public int autoPopupSeasonDays;
        public int warnSeasonOverDays;

        /// <summary>
        /// The gates come in two kinds, ...UnlockLevel and ...UnlockGrade. Each is a bare threshold
        /// int with no link to the others.
        /// </summary>
        public int gradeUnlockLevel;
        public int witnessUnlockLevel;
        public int matchUnlockLevel;
        public int carnivalUnlockLevel;
        public int infiniteUnlockLevel;
        public int shareUnlockLevel;
        public int shareInviteUnlockLevel;
        public int boxUnlockLevel;
        public int teamplayUnlockLevel;
        public int IRCUnlockLevel;
        public int singleUnlockLevel;

        public int remindChangeNameLevel;
        public int realNameRegisterLevel;
        public int luckyToyUnlockLevel;
        public int redPacketUnlockLevel;

        public int redPointAccountGradeLimit;

        public int springUnlockGrade;
        public int gradeActivityUnlockGrade;
        public int teamplayUnlockGrade;
        public int adBottleUnlockGrade;
        public int randomStoreUnlockLevel;

        public int boxActivityUnlockGrade;
        public int messUnlockGrade;
        public int skillMessUnlockGrade;

        public int crUnlockGrade;
        public int leaveNoteToOthersUnlockGrade;

        public int openEvolutionGrade;
        public int mailUnlockGrade;
        public int unionUnlockGrade;

        public int wishingtreeUnlockGrade;
        public int turnTableUnlockGrade;

        public int dogUnlockGrade;

        /// <summary>
        /// Each ActivityTime field is one window for one activity. timeLimitedTaskTime and
        /// exchangeTaskTime are arrays, so they can hold several windows.
        /// </summary>
        public ActivityTime collectActivityTime;
        public ActivityTime messTime;
        public ActivityTime skillMessTime;

        public ActivityTime wishingtreeTime;
        public ActivityTime wishingtreeAwardTime;

        public ActivityTime turnTableTime;
        public ActivityTime turnTableAwardTime;

        public ActivityTime upFrameTime;
        public ActivityTime downFrameTime;

        public ActivityTime luckyToyActivityTime;
        public ActivityTime drawSkinActivityTime;

        public ActivityTime dogTributeTime;
        public ActivityTime dogRewardTime;

        public ActivityTime rechargeTime;
        public ActivityTime microPaymentTime;
        public ActivityTime cumulationRechargeTime;

        public ActivityTime groupBuyTime;

        public ActivityTime unionMatchTime;
        /// <summary>
        /// Union match has two gates, unionMatchUnlockUnionGrade and unionMatchUnlockGrade, next to
        /// its own time window.
        /// </summary>
        public int unionMatchUnlockUnionGrade;
        public int unionMatchUnlockGrade;

        public ActivityTime goldTreeTime;

        public ActivityTime weekMonthTime;

        public ActivityTime[] timeLimitedTaskTime;
        public ActivityTime[] exchangeTaskTime;

        public ActivityTime diamondShootTime;

        public ActivityTime singleArenaTime;
        public int singleArenaUnlockGrade;


        public ActivityTime boxTime;
        public ActivityTime pendantDownActivityTime;

        public ActivityTime doubleSevenDayActivityTime;

        public int firstRechargeTipsGrade;

        public int clothUnlockGrade;
        public ActivityTime clothActivityTime;

        //调试信息
        public bool showDebugInfo;

        //功能开关
        public bool enableInGameReport;
        public bool enableExchange;
        public bool enableWechat;
        public bool disablePhoto;//是否允许上传和查看单人照片 如为true 则此功能强制禁用 对已登陆用户立刻禁用对已通过的未登陆用户再次登陆时禁用

        public int accountShowStatus;
        /// <summary>
        /// rechargeStatus backs enableRecharge. Any nonzero value, such as 2 or -1, makes it true,
        /// and only 0 makes it false. The property reads this field anew on every access and has no
        /// storage of its own.
        /// </summary>
        public int rechargeStatus;
        public bool isTexamine;

        public bool enableVoiceMessage;//语音聊天是否可用

        public bool enableTcpOnly;//是否用tcp网络游戏传输<补丁>
        public bool examineStatus;//送审状态，如果为true则断线重连时要重新请求httptable

        public bool isTeamplayMatch;//是否开放组队赛
        public bool disableUdpService;//是否在游戏开始时不启用udp服务，0不启用，1启用
        public bool isShowAccountBtn;//是否展示新手注意事项
        public bool isShowAccountSafeBtn;//是否展示账号安全按钮
        public int statSwitch;//v2.2.5 暂时3个参数 1表示游戏数据统计开关
        public int unionMatchNum;//成为组队赛最多人数

    }
}
