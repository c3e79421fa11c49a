/*
 * Keeps the game's offline-mode state in a lazily created singleton and stores a few login and
 * tutorial flags, plus arbitrary JSON objects, in PlayerPrefs. Every stored key is the current
 * DeviceID followed by a suffix, so anything saved under one identity cannot be seen under
 * another. The Inst getter loads the flags through GetLocalInfo and then resets the network and
 * login flags; ResetTestingInfo repeats that setup during testing. The GetLocal methods need no
 * saved state: each one parses a fixed JSON literal into a new response object on every call. A
 * second class holds string constants that can be used as key suffixes.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 离线模式管理器
/// </summary>
public class OfflineManager
{
    /// <summary>
    /// The single shared instance. It is created the first time Inst is read and is not replaced
    /// after that.
    /// </summary>
    static OfflineManager m_Inst;

    /// <summary>
    /// Builds the instance lazily. GetLocalInfo reads its keys through DeviceID, so
    /// LocalPlayerDatabase.TestingPhase and its tourist ID must already hold their final values
    /// before the first access. Otherwise the flags are read from the other identity's keys.
    /// </summary>
    public static OfflineManager Inst
    {
        get
        {
            if (m_Inst == null)
            {
                m_Inst = new OfflineManager();
                // Loads the guide, history-login and Facebook flags first, so the new instance
                // starts from what was saved for the current DeviceID.
                m_Inst.GetLocalInfo();
                // A fresh instance starts offline, with the network not closed and no login chosen
                // by the player. ResetTestingInfo sets the same three values again.
                m_Inst.IsCloseNetWork = false;
                m_Inst.m_IsOffline = true;
                m_Inst.PlayerChoiceLogin = false;
            }
            return m_Inst;
        }
    }

    /// <summary>
    /// Apart from the Inst getter and ResetTestingInfo, which set it to true, SetLocalLoginState is
    /// the only member here that changes it, and it sets it to false.
    /// </summary>
    public bool IsOffline
    {
        get { return m_IsOffline; }
        set { m_IsOffline = value; }
    }

    /// <summary>
    /// Starts as true both here and in the Inst getter, so an instance counts as offline until
    /// something clears it.
    /// </summary>
    bool m_IsOffline = true;

    /// <summary>
    /// GetLocalInfo loads this from the IsHistoryLogined preference. SetLocalLoginState writes that
    /// preference but does not update this field, so the field keeps its old value until
    /// GetLocalInfo runs again.
    /// </summary>
    public bool IsHistoryLogined = false;
    /// <summary>
    /// SetLastLoginFBstate updates this field and its preference at the same time, so the two stay
    /// in step.
    /// </summary>
    public bool LastLoginIsFB = false;

    /// <summary>
    /// GetLocalInfo reads both guide flags. SetNewPlayerGuideInfo only writes the preferences and
    /// leaves these fields unchanged in memory.
    /// </summary>
    public bool IsGuide1Complete = false;
    public bool IsGuide2Complete = false;

    /// <summary>
    /// Set to false on creation and by ResetTestingInfo. It is never written to PlayerPrefs by this
    /// class.
    /// </summary>
    public bool IsCloseNetWork = false;

    /// <summary>
    /// Like IsCloseNetWork, this is set to false on creation and by ResetTestingInfo and is kept
    /// only in memory.
    /// </summary>
    public bool PlayerChoiceLogin = false;

    /// <summary>
    /// Not loaded or saved by this class; within it, only CanRemindLogin reads it.
    /// </summary>
    public int m_PlayInfiniteCount;

    /// <summary>
    /// True only when the count is from 3 through 9999 and IsHistoryLogined is false. With no
    /// history login, a count of 2 gives false, 3 or 9999 give true, and 10000 or more give false
    /// again. Once the in-memory history flag is true, every count gives false.
    /// </summary>
    public bool CanRemindLogin
    {
        get
        {
            if (m_PlayInfiniteCount >= 3 && m_PlayInfiniteCount < 10000 && IsHistoryLogined == false)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Serialises obj with JsonUtility, so only fields that JsonUtility handles end up in the
    /// string. The string is stored under DeviceID followed by key: with DeviceID "abc" and key
    /// "Settings", the preference is "abcSettings". Any existing value under that key is
    /// overwritten.
    /// </summary>
    public void SaveOfflineObject(string key, object obj)
    {
        string jsonStr = JsonUtility.ToJson(obj);
        PlayerPrefs.SetString(DeviceID + key, jsonStr);
    }

    /// <summary>
    /// The reverse of SaveOfflineObject, using the same DeviceID prefix. For a missing key,
    /// PlayerPrefs.GetString returns an empty string, and the method then returns default(T)
    /// without parsing. That default is null for class types.
    /// </summary>
    public T GetOfflineObject<T>(string key)
    {
        string jsonStr = PlayerPrefs.GetString(DeviceID + key);
        if (jsonStr == null || string.Empty == jsonStr)
        {
            return default(T);
        }
        return JsonUtility.FromJson<T>(jsonStr);
    }

    /// <summary>
    /// 获取离线登录信息
    /// </summary>
    public GameMessages.HttpResponseLogin GetLocalLoginInfo()
    {
        // The literal is parsed again on every call, so each caller gets its own object, and
        // changes to it are neither shared nor saved. Nothing in this method depends on DeviceID
        // or PlayerPrefs.
        string jsonStr = "{\"roleID\":\"2370454\",\"openID\":\"00000000 - 0000 - 0000 - 0000 - 000000000000\",\"authKey\":\"AUTH_KEY_PLACEHOLDER\",\"accountName\":\"Guest\",\"serverTimeStamp\":1551251595,\"changeAccountNameTimeStamp\":0,\"errorCode\":0}";
        // JsonUtility fills only the fields the target type declares. JSON keys with no matching
        // field are ignored, and fields with no key in the JSON keep their default values.
        GameMessages.HttpResponseLogin data = JsonUtility.FromJson<GameMessages.HttpResponseLogin>(jsonStr);

        return data;
    }

    /// <summary>
    /// 获取离线玩家信息
    /// </summary>
    public GameMessages.HttpResponsePlayerInfo GetLocalPlayerInfo()
    {
        // Follows the same pattern as GetLocalLoginInfo: each call returns a new player-info
        // object built from one fixed literal.
        string jsonStr = "{\"errorCode\":0,\"publicInfo\":{\"name\":\"Guest\",\"ip\":\"203.0.113.10\",\"icon\":0,\"curHeadBox\":0,\"sex\":1,\"age\":0,\"grade\":0,\"levelInfo\":{\"level\":1,\"curExp\":0,\"nextExp\":100},\"area\":\"HK\",\"vipExpireTime\":0,\"reservedParams\":[\"3\",-1]},\"description\":\"\",\"phone\":null,\"gold\":0,\"diamonds\":0,\"coupons\":0,\"gradeRank\":0,\"trophyRank\":0,\"trophyCount\":0,\"historyScore\":0,\"scoreRank\":0,\"killCount\":0,\"killRank\":0,\"maxContinueKill\":0,\"championCount\":0,\"championRank\":0,\"headBoxesOwned\":[],\"bubbleBoxesOwned\":[{\"id\":0,\"expiredTimeStamp\":-1}],\"currentBubbleBox\":0,\"skinsOwned\":[{\"skinID\":10103,\"expiredTimeStamp\":-1,\"skillID\":0,\"level\":1,\"remainingTimes\":-1}],\"skinRelation\":[],\"ornaments\":[],\"pendants\":[],\"wings\":[],\"tailPipes\":[],\"currentSkin\":{\"skinID\":10103,\"expiredTimeStamp\":-1,\"skillID\":0,\"level\":1,\"remainingTimes\":-1},\"serverOverDayTimeStamp\":1551330000,\"inGamePlayMode\":-1,\"matchMode\":-1,\"followNum\":0,\"fansNum\":0,\"friendNum\":0,\"dayMaxLength\":0,\"flowerTotalNum\":0,\"flowerSenderNum\":0,\"flowerSenderWeekNum\":0,\"flowerWeekNum\":0,\"skinsOwnedPiece\":[{\"skinID\":0,\"pieceNum\":0}],\"firstChargeStatus\":0,\"facebookShareGold\":true,\"sugarBean\":0,\"levelRank\":0,\"bestGrade\":0,\"goldNum\":0,\"silverNum\":0,\"copperNum\":0,\"bestOverall\":0,\"bestOverallProbability\":0,\"topScorer\":0,\"sugarBeanMostWin\":0,\"killBossNum\":0,\"jackpotWinningRatio\":0,\"teamplayWinningTimes\":0,\"teamplayWinningProbability\":0,\"teamplayBestTimes\":0,\"teamplayBestProbability\":0,\"battleRoyaleTimes\":0,\"battleRoyaleProbability\":0,\"isRealName\":false,\"mySpaceAudio\":{\"timeSec\":false,\"uploadUrl\":false},\"todaySpaceVisitorNum\":5,\"audioPlayNum\":0,\"curUnionID\":0,\"chatLivenessCount\":0,\"curUnionName\":\"\",\"curUnionIcon\":\"0\",\"curUnionGrade\":0,\"totalGiftValue\":0,\"weekGiftValue\":0,\"charmValue\":20,\"charmLocalRank\":-1,\"charmRank\":-1,\"totalReceiveGiftCount\":0,\"renewTicketOwned\":[{\"itemID\":4061,\"itemCount\":false},{\"itemID\":4062,\"itemCount\":false},{\"itemID\":4063,\"itemCount\":false},{\"itemID\":4064,\"itemCount\":false},{\"itemID\":4065,\"itemCount\":false},{\"itemID\":4066,\"itemCount\":false}],\"currentCloth\":0,\"clothOwned\":[],\"clothMaterialOwned\":[],\"isClothOpen\":false,\"encourageLoginAwardType\" : 1}";

        GameMessages.HttpResponsePlayerInfo data = JsonUtility.FromJson<GameMessages.HttpResponsePlayerInfo>(jsonStr);

        return data;
    }

    /// <summary>
    /// 获取离线设置
    /// </summary>
    public GameMessages.HttpResponseSettings GetLocalSettings()
    {
        // Another fixed literal parsed on each call. The time-window fields in the result
        // therefore have the same values on every call, whatever the current time is.
        string jsonStr = "{\"errorCode\":0,\"flowerCostCoin\":5,\"wordsCostCoin\":10,\"voiceChatCostCoin\":5,\"redPointAccountGradeLimit\":\"40000\",\"enableExchange\":true,\"enableWechat\":false,\"witnessUnlockLevel\":\"1\",\"noCrashReportSecsLimit\":\"43200\",\"disablePhoto\":false,\"disableAccount\":false,\"showDebugInfo\":false,\"flowerContinueInterval\":\"0.2\",\"areaIPs\":[{\"ip\":\"203.0.113.1\",\"areaID\":1,\"port\":0,\"portUdp\":0},{\"ip\":\"203.0.113.2\",\"areaID\":2,\"port\":0,\"portUdp\":0},{\"ip\":\"203.0.113.3\",\"areaID\":3,\"port\":0,\"portUdp\":0},{\"ip\":\"203.0.113.5\",\"areaID\":5,\"port\":0,\"portUdp\":0},{\"ip\":\"203.0.113.6\",\"areaID\":6,\"port\":0,\"portUdp\":0},{\"ip\":\"203.0.113.7\",\"areaID\":7,\"port\":0,\"portUdp\":0}],\"queryWitnessInterval\":\"20\",\"matchUnlockLevel\":9999999,\"qqInviteLevel\":\"999\",\"enableInGameReport\":true,\"teamplayUnlockGrade\":99999,\"teamplayUnlockLevel\":\"0\",\"singleUnlockLevel\":1,\"shareInfo\":{\"shareURL\":\"http://203.0.113.20:8085/index.htm\",\"iconURL\":\"http://update.example/snake/icon/\",\"shareTitle\":\"给你推荐一个联网版多人对战贪吃蛇，超好玩、停不下来！\",\"shareDesc\":\"2016年最好玩休闲竞技游戏《蛇蛇争霸》，快来比比谁最长吧！\",\"wechatAppID\":\"\",\"wechatAppKey\":\"\",\"qqAppID\":\"QQ_APP_ID_PLACEHOLDER\",\"qqAppKey\":\"QQ_APP_KEY_PLACEHOLDER\",\"rewardShareTimes\":1,\"shareReward\":{\"itemID\":1,\"itemCount\":5000}},\"infiniteUnlockLevel\":\"0\",\"enableSkipGuide\":true,\"accountShowStatus\":\"6\",\"notifications\":[],\"springUnlockGrade\":0,\"enableNotification\":true,\"boxUnlockLevel\":\"2\",\"shareUnlockLevel\":1,\"shareInviteUnlockLevel\":1,\"activityInfo\":[],\"luckyToyUnlockLevel\":4,\"autoPopupSeasonDays\":3,\"warnSeasonOverDays\":7,\"realNameRegisterLevel\":\"0\",\"realNameRegisterVersion\":\"0\",\"isNeedNameRegisterRecharge\":false,\"isShowNeedNameRegisterInSetingPane\":false,\"isCanHideRealNamePanel\":true,\"enableTcpOnly\":true,\"boxActivityStartTime\":1524978001,\"boxActivityEndTime\":1525669199,\"gradeActivityUnlockGrade\":99999,\"isOpenGradeActivity\":false,\"isOpenGloryRoad\":true,\"gradeActivityStartTime\":1548997200,\"gradeActivityEndTime\":1551416399,\"messUnlockGrade\":99999,\"skillMessUnlockGrade\":16,\"isTeamplayMatch\":\"IS_TEAM_MATCH\",\"isOpenHangWidgetGift\":false,\"IsMessOrBattleRoyale\":false,\"openEvolutionGrade\":99999,\"randomStoreUnlockGrade\":3,\"mailUnlockGrade\":0,\"CanShowInterstitialAd\":true,\"CanShowInterstitialAdOfSummary\":true,\"newThemeTime\":1512190799,\"collectActivityTime\":{\"beginDate\":1539561600,\"endDate\":1541894399},\"messTime\":{\"beginDate\":1501257601,\"endDate\":1569726000},\"skillMessTime\":{\"beginDate\":1551542400,\"endDate\":1551668400},\"HangWidgetGiftEndTime\":0,\"adBottleUnlockGrade\":5,\"BottleAdInterval\":1800,\"unionUnlockGrade\":99999,\"wishingtreeUnlockGrade\":10,\"redPacketUnlockLevel\":4,\"firstRechargeTipsGrade\":0,\"singleArenaUnlockGrade\":46,\"clothUnlockGrade\":4,\"isTexamine\":false,\"unionMatchNum\":null,\"unionMatchTime\":null,\"unionMatchUnlockUnionGrade\":0,\"unionMatchUnlockGrade\":99999,\"isShowAccountBtn\":false,\"isShowAccountSafeBtn\":false,\"bestMinPing\":200,\"wishingtreeTime\":{\"beginDate\":1526706000,\"endDate\":1527656399},\"wishingtreeAwardTime\":{\"beginDate\":1526706000,\"endDate\":1527829199},\"turnTableUnlockGrade\":10,\"turnTableTime\":{\"beginDate\":1524978001,\"endDate\":1525409999},\"turnTableAwardTime\":{\"beginDate\":1524978001,\"endDate\":1525582799},\"upFrameTime\":{\"beginDate\":0,\"endDate\":0},\"downFrameTime\":{\"beginDate\":0,\"endDate\":0},\"luckyToyActivityTime\":{\"beginDate\":0,\"endDate\":0},\"drawSkinActivityTime\":{\"beginDate\":0,\"endDate\":0},\"dogTributeTime\":{\"beginDate\":1518930001,\"endDate\":1519534799},\"dogRewardTime\":{\"beginDate\":1519534801,\"endDate\":1520744399},\"microPaymentTime\":{\"beginDate\":99999999999,\"endDate\":0},\"cumulationRechargeTime\":{\"beginDate\":1524027601,\"endDate\":1524718799},\"groupBuyTime\":{\"beginDate\":1526792400,\"endDate\":1526878799},\"goldTreeTime\":{\"beginDate\":1839628800,\"endDate\":1838937599},\"diamondShootTime\":{\"beginDate\":null,\"endDate\":null},\"singleArenaTime\":{\"beginDate\":1526446800,\"endDate\":1527829140},\"weekMonthTime\":{\"beginDate\":1503205200,\"endDate\":1924837200},\"boxTime\":{\"beginDate\":0,\"endDate\":0},\"timeLimitedTaskTime\":[],\"exchangeTaskTime\":[],\"pendantDownActivityTime\":{\"beginDate\":1540357200,\"endDate\":1540961999},\"clothActivityTime\":{\"beginDate\":\"1536152399\",\"endDate\":\"1538744399\"},\"isNewPlayer\":true,\"statSwitch\":1,\"crUnlockGrade\":16,\"isOpenHangWidget\":true,\"carnivalUnlockLevel\":9999999,\"rechargeStatus\":\"2\",\"ShowSkillGuide\":true,\"remindChangeNameLevel\":\"7\",\"leaveNoteToOthersUnlockGrade\":\"4\",\"boxActivityUnlockGrade\":\"10\",\"springUnlockLevel\":9999999,\"enableVoiceMessage\":false,\"IRCUnlockLevel\":1,\"gradeUnlockLevel\":1,\"examineStatus\":false,\"randomStoreUnlockLevel\":3,\"IRCAdblockVocabularies\":[\"加群\",\"luo聊\",\"约P\",\"6485\",\"Q群\"]}";

        GameMessages.HttpResponseSettings data = JsonUtility.FromJson<GameMessages.HttpResponseSettings>(jsonStr);

        return data;
    }

    /// <summary>
    /// 获取离线随机商店相关数据
    /// </summary>
    public GameMessages.HttpResponseRandomStore GetLocalRandomStoreData()
    {
        // Builds the store contents from a fixed literal on each call. Marking an item as sold on
        // the returned object affects only that object, and the next call returns the literal's
        // original state.
        string jsonStr = "{\"errorCode\":0,\"refreshTime\":\"1551665219\",\"leftRefreshTimes\":10,\"nextRefreshTime\":1551667500,\"nextRefreshCost\":0,\"refrshTimePoints\":[\"09:00:00\",\"12:00:00\",\"18:00:00\",\"21:45:00\"],\"items\":[{\"pos\":0,\"type\":0,\"id\":\"1\",\"price\":0,\"realPrice\":0,\"priceType\":\"3\",\"count\":1500,\"sold\":false},{\"pos\":1,\"type\":3,\"id\":\"310101\",\"price\":5000,\"realPrice\":5000,\"priceType\":\"1\",\"count\":20,\"sold\":false},{\"pos\":2,\"type\":3,\"id\":\"312207\",\"price\":5000,\"realPrice\":5000,\"priceType\":\"1\",\"count\":10,\"sold\":false},{\"pos\":3,\"type\":0,\"id\":\"1\",\"price\":40,\"realPrice\":40,\"priceType\":\"2\",\"count\":10000,\"sold\":false},{\"pos\":4,\"type\":3,\"id\":\"310505\",\"price\":7500,\"realPrice\":7500,\"priceType\":\"1\",\"count\":30,\"sold\":false},{\"pos\":5,\"type\":3,\"id\":\"312202\",\"price\":5000,\"realPrice\":5000,\"priceType\":\"1\",\"count\":20,\"sold\":false}]}";

        GameMessages.HttpResponseRandomStore data = JsonUtility.FromJson<GameMessages.HttpResponseRandomStore>(jsonStr);

        return data;
    }

    /// <summary>
    /// 仿造幸运转盘信息
    /// </summary>
    public GameMessages.HttpResponseLuckyToyInfo GetLocalLuckyToyInfo()
    {
        // Parsed on each call like the other GetLocal methods. Any remaining-count values come
        // back exactly as written in the literal every time, so they never go down between calls.
        string jsonStr = "{\"errorCode\":0,\"infos\":[{\"id\":1,\"multiplePrice\":666,\"singlePrice\":68,\"coinPrice\":2000,\"coinFreeTime\":1551675900,\"coinFreeReaminCount\":3,\"coinFreeAllCount\":3,\"buyMore\":10,\"ticketCount\":0,\"giftCount\":1,\"rewardTypeID\":1},{\"id\":2,\"singlePrice\":30,\"multiplePrice\":288,\"buyMore\":10,\"ticketCount\":0}]}";

        GameMessages.HttpResponseLuckyToyInfo data = JsonUtility.FromJson<GameMessages.HttpResponseLuckyToyInfo>(jsonStr);

        return data;
    }

    /// <summary>
    /// 仿造幸运转盘通知信息
    /// </summary>
    public GameMessages.HttpResponseLuckyToyNotices GetLocalLuckyToyNotice()
    {
        // Parsed on each call from one literal. The entries in the result keep the order of the
        // literal's array.
        string jsonStr = "{\"errorCode\":0,\"datas\":[{\"type\":0,\"roleID\":1496737,\"roleName\":\"Player01\",\"itemID\":105054,\"itemCount\":80,\"time\":1551529841,\"isSuperReward\":false},{\"type\":1,\"roleID\":1889243,\"roleName\":\"Player02\",\"itemID\":126124,\"itemCount\":1,\"time\":1551531151,\"isSuperReward\":false},{\"type\":1,\"roleID\":2389986,\"roleName\":\"Player03\",\"itemID\":122084,\"itemCount\":1,\"time\":1551536593,\"isSuperReward\":false},{\"type\":0,\"roleID\":2052889,\"roleName\":\"Player04\",\"itemID\":105054,\"itemCount\":80,\"time\":1551543275,\"isSuperReward\":false},{\"type\":1,\"roleID\":1823753,\"roleName\":\"Player05\",\"itemID\":126064,\"itemCount\":1,\"time\":1551543804,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":126054,\"itemCount\":200,\"time\":1551545642,\"isSuperReward\":false},{\"type\":1,\"roleID\":1998942,\"roleName\":\"Player07\",\"itemID\":126064,\"itemCount\":1,\"time\":1551548814,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":126084,\"itemCount\":1,\"time\":1551551352,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":125014,\"itemCount\":200,\"time\":1551552258,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":126054,\"itemCount\":200,\"time\":1551553914,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":125014,\"itemCount\":200,\"time\":1551555514,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":122064,\"itemCount\":200,\"time\":1551571620,\"isSuperReward\":false},{\"type\":1,\"roleID\":1680879,\"roleName\":\"Player08\",\"itemID\":126114,\"itemCount\":1,\"time\":1551575972,\"isSuperReward\":false},{\"type\":1,\"roleID\":2237790,\"roleName\":\"Player09\",\"itemID\":126064,\"itemCount\":1,\"time\":1551577736,\"isSuperReward\":false},{\"type\":1,\"roleID\":2040065,\"roleName\":\"Player10\",\"itemID\":105054,\"itemCount\":1,\"time\":1551580422,\"isSuperReward\":false},{\"type\":0,\"roleID\":2416537,\"roleName\":\"Player11\",\"itemID\":125044,\"itemCount\":1,\"time\":1551590297,\"isSuperReward\":false},{\"type\":1,\"roleID\":1406068,\"roleName\":\"Player12\",\"itemID\":122074,\"itemCount\":1,\"time\":1551591550,\"isSuperReward\":false},{\"type\":1,\"roleID\":2077765,\"roleName\":\"Player13\",\"itemID\":125014,\"itemCount\":1,\"time\":1551599030,\"isSuperReward\":false},{\"type\":1,\"roleID\":2303874,\"roleName\":\"Player14\",\"itemID\":125014,\"itemCount\":1,\"time\":1551601336,\"isSuperReward\":false},{\"type\":0,\"roleID\":2294598,\"roleName\":\"Player15\",\"itemID\":101014,\"itemCount\":1,\"time\":1551602470,\"isSuperReward\":false},{\"type\":1,\"roleID\":2227950,\"roleName\":\"Player16\",\"itemID\":105054,\"itemCount\":1,\"time\":1551605203,\"isSuperReward\":false},{\"tyddbpe\":1,\"roleID\":1795590,\"roleName\":\"Player17\",\"itemID\":126114,\"itemCount\":1,\"time\":1551613078,\"isSuperReward\":false},{\"type\":1,\"roleID\":2417738,\"roleName\":\"Player18\",\"itemID\":105054,\"itemCount\":1,\"time\":1551615339,\"isSuperReward\":false},{\"type\":0,\"roleID\":2371671,\"roleName\":\"Player19\",\"itemID\":101014,\"itemCount\":1,\"time\":1551618799,\"isSuperReward\":false},{\"type\":1,\"roleID\":2324517,\"roleName\":\"Player20\",\"itemID\":126054,\"itemCount\":1,\"time\":1551618970,\"isSuperReward\":false},{\"type\":1,\"roleID\":1942316,\"roleName\":\"Player21\",\"itemID\":126094,\"itemCount\":1,\"time\":1551622213,\"isSuperReward\":false},{\"type\":0,\"roleID\":1910297,\"roleName\":\"Player22\",\"itemID\":105054,\"itemCount\":1,\"time\":1551624084,\"isSuperReward\":false},{\"type\":0,\"roleID\":2231816,\"roleName\":\"Player23\",\"itemID\":125014,\"itemCount\":1,\"time\":1551627623,\"isSuperReward\":false},{\"type\":1,\"roleID\":2334119,\"roleName\":\"Player24\",\"itemID\":126064,\"itemCount\":1,\"time\":1551628275,\"isSuperReward\":false},{\"type\":1,\"roleID\":1568792,\"roleName\":\"Player25\",\"itemID\":126124,\"itemCount\":1,\"time\":1551630798,\"isSuperReward\":false},{\"type\":1,\"roleID\":2419104,\"roleName\":\"Player26\",\"itemID\":122084,\"itemCount\":1,\"time\":1551632328,\"isSuperReward\":false},{\"type\":1,\"roleID\":2341307,\"roleName\":\"Player27\",\"itemID\":125044,\"itemCount\":1,\"time\":1551633878,\"isSuperReward\":false},{\"type\":1,\"roleID\":1934287,\"roleName\":\"Player28\",\"itemID\":125014,\"itemCount\":1,\"time\":1551639203,\"isSuperReward\":false},{\"type\":1,\"roleID\":1756113,\"roleName\":\"Player29\",\"itemID\":126124,\"itemCount\":1,\"time\":1551641642,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":126034,\"itemCount\":400,\"time\":1551643329,\"isSuperReward\":false},{\"type\":2,\"roleID\":2262885,\"roleName\":\"Player30\",\"itemID\":126124,\"itemCount\":1,\"time\":1551643685,\"isSuperReward\":false},{\"type\":1,\"roleID\":1947999,\"roleName\":\"Player31\",\"itemID\":126064,\"itemCount\":1,\"time\":1551646666,\"isSuperReward\":false},{\"type\":0,\"roleID\":2367328,\"roleName\":\"Player32\",\"itemID\":126054,\"itemCount\":1,\"time\":1551648163,\"isSuperReward\":false},{\"type\":1,\"roleID\":2278566,\"roleName\":\"Player33\",\"itemID\":126114,\"itemCount\":1,\"time\":1551648423,\"isSuperReward\":false},{\"type\":1,\"roleID\":2379710,\"roleName\":\"Player34\",\"itemID\":126064,\"itemCount\":1,\"time\":1551650553,\"isSuperReward\":false},{\"type\":2,\"roleID\":2026919,\"roleName\":\"Player06\",\"itemID\":122024,\"itemCount\":200,\"time\":1551652958,\"isSuperReward\":false},{\"type\":1,\"roleID\":1897437,\"roleName\":\"Player35\",\"itemID\":126054,\"itemCount\":1,\"time\":1551656407,\"isSuperReward\":false},{\"type\":1,\"roleID\":2347534,\"roleName\":\"Player36\",\"itemID\":126064,\"itemCount\":1,\"time\":1551672163,\"isSuperReward\":false},{\"type\":1,\"roleID\":2102111,\"roleName\":\"Player37\",\"itemID\":126104,\"itemCount\":1,\"time\":1551676353,\"isSuperReward\":false},{\"type\":1,\"roleID\":2038215,\"roleName\":\"Player38\",\"itemID\":126084,\"itemCount\":1,\"time\":1551677825,\"isSuperReward\":false},{\"type\":2,\"roleID\":2038215,\"roleName\":\"Player38\",\"itemID\":125044,\"itemCount\":200,\"time\":1551677912,\"isSuperReward\":false},{\"type\":2,\"roleID\":2038215,\"roleName\":\"Player38\",\"itemID\":122064,\"itemCount\":1,\"time\":1551677938,\"isSuperReward\":false},{\"type\":1,\"roleID\":1620386,\"roleName\":\"Player39\",\"itemID\":125034,\"itemCount\":1,\"time\":1551680755,\"isSuperReward\":false},{\"type\":1,\"roleID\":2347534,\"roleName\":\"Player36\",\"itemID\":126114,\"itemCount\":1,\"time\":1551680875,\"isSuperReward\":false},{\"type\":1,\"roleID\":2048070,\"roleName\":\"Player40\",\"itemID\":125044,\"itemCount\":1,\"time\":1551680990,\"isSuperReward\":false}]}";

        GameMessages.HttpResponseLuckyToyNotices data = JsonUtility.FromJson<GameMessages.HttpResponseLuckyToyNotices>(jsonStr);

        return data;
    }

    /// <summary>
    /// Builds the box and ad-count data from a fixed literal on each call, in the same way as the
    /// other GetLocal methods.
    /// </summary>
    public GameMessages.HttpResponseBoxList GetLocalBoxInfo()
    {
        string jsonStr = "{\"adCntTdy\":3,\"bottleCntTdy\":2,\"luckyToyAdCntTdy\":2,\"summaryGoldAdCntTdy\":3,\"summaryGoldAdMultiple\":50,\"boxList\":[],\"lockedBoxPositionList\":[],\"endlessReviveAdCntTdy\":3,\"adDataInfos\":[{\"type\":0,\"adCntTdy\":1,\"awardMultiple\":50,\"awardValue\":0,\"awardValue2\":0},{\"type\":1,\"adCntTdy\":5,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":0},{\"type\":2,\"adCntTdy\":3,\"awardMultiple\":2,\"awardValue\":2,\"awardValue2\":0},{\"type\":3,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":0},{\"type\":4,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":1000},{\"type\":5,\"adCntTdy\":0,\"awardMultiple\":2,\"awardValue\":4000,\"awardValue2\":0},{\"type\":6,\"adCntTdy\":5,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":0},{\"type\":7,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":0},{\"type\":8,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":2000,\"awardValue2\":0},{\"type\":9,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":2000,\"awardValue2\":0},{\"type\":10,\"adCntTdy\":20,\"awardMultiple\":2,\"awardValue\":0,\"awardValue2\":0},{\"type\":11,\"adCntTdy\":1,\"awardMultiple\":2,\"awardValue\":1000,\"awardValue2\":500},{\"type\":12,\"adCntTdy\":0,\"awardMultiple\":2,\"awardValue\":1000,\"awardValue2\":0},{\"type\":13,\"adCntTdy\":3,\"awardMultiple\":0,\"awardValue\":2,\"awardValue2\":0},{\"type\":14,\"adCntTdy\":3,\"awardMultiple\":0,\"awardValue\":0,\"awardValue2\":0}]}";

        GameMessages.HttpResponseBoxList data = JsonUtility.FromJson<GameMessages.HttpResponseBoxList>(jsonStr);

        return data;
    }

    /// <summary>
    /// Reloads the four saved flags from PlayerPrefs under the current DeviceID. Any non-zero
    /// stored int reads as true, and a missing key reads as 0, which is false. The Inst getter and
    /// ResetTestingInfo call this. It is also the only way the in-memory flags catch up after
    /// SetNewPlayerGuideInfo or SetLocalLoginState write their preferences.
    /// </summary>
    public void GetLocalInfo()
    {
        IsGuide1Complete = PlayerPrefs.GetInt(DeviceID + "IsGuide1Complete") == 0 ? false : true;
        IsGuide2Complete = PlayerPrefs.GetInt(DeviceID + "IsGuide2Complete") == 0 ? false : true;
        IsHistoryLogined = PlayerPrefs.GetInt(DeviceID + "IsHistoryLogined") == 0 ? false : true;
        LastLoginIsFB = PlayerPrefs.GetInt(DeviceID + "LastLoginIsFB") == 0 ? false : true;
    }

    /// <summary>
    /// Marks both guides as complete in PlayerPrefs only. IsGuide1Complete and IsGuide2Complete
    /// keep their old values until GetLocalInfo reloads them.
    /// </summary>
    public void SetNewPlayerGuideInfo()
    {
        PlayerPrefs.SetInt(DeviceID + "IsGuide1Complete", 1);
        PlayerPrefs.SetInt(DeviceID + "IsGuide2Complete", 1);
    }

    /// <summary>
    /// Saves a past login to PlayerPrefs and leaves offline mode at once. IsHistoryLogined keeps
    /// its old in-memory value, so CanRemindLogin can still return true until GetLocalInfo runs.
    /// </summary>
    public void SetLocalLoginState()
    {
        PlayerPrefs.SetInt(DeviceID + "IsHistoryLogined", 1);
        m_IsOffline = false;
    }

    /// <summary>
    /// Stores 1 for true and 0 for false, which is the encoding GetLocalInfo reads back.
    /// </summary>
    public void SetLastLoginFBstate(bool state)
    {
        LastLoginIsFB = state;
        PlayerPrefs.SetInt(DeviceID + "LastLoginIsFB", state ? 1 : 0);
    }

    /// <summary>
    /// The prefix for every key this class reads or writes. It is worked out on each access rather
    /// than cached, so changing LocalPlayerDatabase.TestingPhase or the tourist ID sends all later
    /// reads and writes to a different set of keys.
    /// </summary>
    public string DeviceID
    {
        get
        {
            if (LocalPlayerDatabase.TestingPhase)
            {
                return LocalPlayerDatabase.TestingPhaseTouristID;
            }
            else
            {
                return VirtualUniqueDeviceID.ID;
            }
        }
    }

    /// <summary>
    /// Repeats the Inst getter's setup on the existing instance, but only while
    /// LocalPlayerDatabase.TestingPhase is true; otherwise it does nothing. The flags are reloaded
    /// using whatever DeviceID is current at that moment. m_PlayInfiniteCount is not reset.
    /// </summary>
    public void ResetTestingInfo()
    {
        if (LocalPlayerDatabase.TestingPhase)
        {
            GetLocalInfo();
            IsCloseNetWork = false;
            m_IsOffline = true;
            PlayerChoiceLogin = false;
        }
    }
}

/// <summary>
/// Key suffixes. When one of these is passed as the key argument of SaveOfflineObject or
/// GetOfflineObject, it is appended to DeviceID, so each constant refers to its own preference.
/// </summary>
public class OfflineKeyTypes
{
    public const string LoginInfo = "LoginInfo";
    public const string PlayerInfo = "PlayerInfo";
    public const string Settings = "Settings";
    public const string RandomStore = "RandomStore";
    public const string LuckyToyInfo = "LuckyToyInfo";
    public const string LuckyToyNotice = "LuckyToyNotice";
    public const string BoxInfo = "BoxInfo";
}
