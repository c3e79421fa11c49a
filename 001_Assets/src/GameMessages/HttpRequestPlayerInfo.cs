/*
 * Request for one player's full profile, which targets the logged-in player unless told otherwise.
 * The response gathers many kinds of player data in one object: wallet values, rank positions,
 * owned cosmetics and what is in use, and relation counts. It also holds history statistics, union
 * data, gift and charm figures, and feature flags. Most fields are plain values, while owned items
 * arrive as arrays of item records.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30002)]
    public class HttpRequestPlayerInfo : HttpRequestCommon<HttpResponsePlayerInfo>
    {
        /// <summary>
        /// Taken from the login info when the request object is built, so it names the local player
        /// unless another role ID is assigned before sending.
        /// </summary>
        public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
    }

    [Serializable]
    public class HttpResponsePlayerInfo : HttpResponseBase
    {
        public PlayerPublicInfo publicInfo;     //players public information

        public string phone;
        public int gold;
        public int diamonds;

        /// <summary>
        /// Rank fields sit beside their count or score, such as trophyCount with trophyRank, but
        /// the type does not link them.
        /// </summary>
        public int gradeRank;

        public int trophyCount;
        public int trophyRank;

        public int historyScore;
        public int scoreRank;

        public int killCount;
        public int killRank;

        public int maxContinueKill;

        public int championCount;
        public int championRank;

        public int serverOverDayTimeStamp;

        public int inGamePlayMode;//it's used for playerinfo fetched before player's join of a game

        /// <summary>
        /// Ownership lists are arrays of records, while the items in use are single values:
        /// currentSkin is a SkinInfo, but currentCloth and currentBubbleBox are plain ints.
        /// </summary>
        public SkinInfo[] skinsOwned;               //skins player owned
        public ItemInfo[] renewTicketOwned;
        public ClothInfo[] clothOwned;
        public ItemInfo[] clothMaterialOwned;
        public HeadBoxInfo[] headBoxesOwned;        //head boxes owned
        public BubbleBoxMsgInfo[] bubbleBoxesOwned; //bubble boxes owned
        public int currentBubbleBox;
        public SkinInfo currentSkin;           //skin the player using
        public int currentCloth;
        public SkinRelation[] skinRelation;
        public OrnamentInfo[] ornaments;
        public PendantInfo[] pendants;
        public TailPipeMsgInfo[] tailPipes;
        public WingsMsgInfo[] wings;
        public int audioPlayNum;
        public int todaySpaceVisitorNum;
        public AudioUploadInfo mySpaceAudio;
        public SkinPieceInfo[] skinsOwnedPiece;

        //relation count
        public int followNum;
        public int fansNum;
        public int friendNum;
        public int flowerTotalNum;
        public int flowerWeekNum;
        public int flowerSenderNum;
        public int flowerSenderWeekNum;

        //是否首次进行充值
        public int firstChargeStatus;//0未首次、1已首次

        /// <summary>
        /// sugarBean is a double, unlike the int currency fields gold and diamonds.
        /// </summary>
        public double sugarBean;

        //历史数据
        public string description;
        public int levelRank;
        public int bestGrade;

        public int goldNum;
        public int silverNum;
        public int copperNum;

        public int bestOverall;              //历史最佳吃饼/经验 
        public int bestOverallProbability;

        public int topScorer;

        /// <summary>
        /// jackpotWinningRatio is a double, while the other win rates below are ints.
        /// </summary>
        public double jackpotWinningRatio;
        public int sugarBeanMostWin;

        public int teamplayWinningTimes;
        public int teamplayWinningProbability;//组队模式的胜率
        public int teamplayBestTimes;//最佳连胜
        public int teamplayBestProbability;

        public int battleRoyaleTimes;
        public int battleRoyaleProbability;//大逃杀类型模式胜率

        public int killBossNum;

        public bool isRealName;//是否已实名注册

        public int curUnionID;//联盟ID
        public int curUnionGrade;//联盟等级
        public string curUnionIcon;//联盟头像
        public string curUnionName;//联盟名称
        public int totalGiftValue;   //赠送礼物价值
        public int weekGiftValue;    //赠送礼物价值

        public int charmValue;             //魅力值
        public int charmLocalRank;    //魅力值本区排名
        public int charmRank;         //魅力值全服排名
        public int chatLivenessCount;      //活跃度 
        public int totalReceiveGiftValue;    //收到礼物的价值
        public int totalReceiveGiftCount;    //收到礼物的次数
        public int totalGiftGiver;       //送出礼物的用户数
        public int weekReceiveGiftValue; //获得的魅力值和本周收到的礼物价值
        public int weekGiftGiver;        //本周送出礼物的用户数

        public bool isClothOpen;

        public int encourageLoginAwardType;//今日可以领取的励志语录签到奖励类型，当上次签到日期不为今日时为0，否则为领取后的类型

        /// <summary>
        /// matchMode starts at -1 when the object is constructed, so it reads -1 whenever nothing
        /// assigns it. The other int fields start at 0.
        /// </summary>
        public int matchMode = -1;
    }
}
