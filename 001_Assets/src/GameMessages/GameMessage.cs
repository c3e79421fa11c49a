/*
 * Defines the serializable data classes carried in game messages, plus a few holders of constants
 * and flags. The [Serializable] classes expose public fields so JsonUtility, which GameHttpManager
 * uses to decode replies, can fill them. Computed properties such as expiredTimeLeft, LeftTime and
 * the GameQuest enum accessors derive values from those fields and UtcTimeStamp.Now, and
 * JsonUtility ignores them. MailParcel merges later parcels into its existing mail array, and
 * SkinObtainType holds bit flags tested with TestFlag.
 */
using LightNet;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameMessages
{
    [System.Serializable]
    public class UpGradeInfo
    {
        public int[] ids;
        public int[] requireValues;
        public bool completed;
    }

    /// <summary>
    /// Event tokens passed to LocalPlayerDatabase.TrackEvent; GameHttpManager sends route after a
    /// successful route fetch. Being const, each value is compiled into the code that uses it.
    /// </summary>
    public class AdjustEventType
    {
        public const string loading = "lyym3n";
        public const string versions = "9erjar";
        public const string route = "65t32z";
        public const string login_FB = "riu2lr";
        public const string login_guest = "ymh6g1";
        public const string login_success = "fex66g";
        public const string lobby_resource_loading = "43zisk";
        public const string turn_to_scene = "dambjl";
        public const string enter_lobby = "p3yjer";
    }

    /// <summary>
    /// Bit flags with one bit each (1, 2, 4, 8), so a single obtainType can combine several ways of
    /// obtaining a skin. They are static fields rather than const, so their values are read at run
    /// time.
    /// </summary>
    public class SkinObtainType
    {
        public static int Buy = 1;
        public static int Compose = 1 << 1;
        public static int Level = 1 << 2;
        public static int Grade = 1 << 3;

        /// <summary>
        /// True when obtainType has any bit of flag set. For example, obtainType 5 (Buy | Level)
        /// tested with Level 4 gives 5 &amp; 4 = 4, so true; tested with Compose 2 it gives 0, so
        /// false.
        /// </summary>
        public static bool TestFlag(int obtainType , int flag)
        {
            return (obtainType & flag) != 0;
        }
    }

    /// <summary>
    /// String keys naming wardrobe categories; each value equals its field name.
    /// </summary>
    public class WardrobeType
    {
        public static string Skin = "Skin";
        public static string Ornament = "Ornament";
        public static string HangWidget = "HangWidget";
    }

    

    /// <summary>
    /// One entry of an HttpRequestBatching, built by GameHttpManager.BatchRequests: msg_id is the
    /// id registered for the request's type and msg is its SimpleJson text.
    /// </summary>
    [System.Serializable]
    public class BatchedMsgInfo
    {
        public ushort msg_id;
        public string msg;
    }

    [Serializable]
    public class RankItemInfo
    {
        public string name;
        public string icon;
        public UInt32 roleID;
        public int sex;
        public double param1;
        public double param2;
        public int rank;
    }

    [System.Serializable]
    public class SkinInfo
    {
        public int skinID;
        public int expiredTimeStamp;
        public int skillID;
        public int level; //DiamondSkin ? grade : level
        public int remainingTimes;   
        
        /// <summary>
        /// A negative expiredTimeStamp yields -1, which stays distinct from an expired 0; otherwise
        /// the result is the remaining difference, floored at 0. For example, stamp 1000 with Now
        /// 900 gives 100, and with Now 1100 gives 0.
        /// </summary>
        public int expiredTimeLeft
        {
            get
            {
                return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now);
            }
        }
    }

    [System.Serializable]
    public class OrnamentInfo
    {
        public int ornamentID;
        public int count;
    }

    [System.Serializable]
    public class PendantInfo
    {
        public int pendantID;
        public int skillID;
        public int expiredTimeStamp;
        /// <summary>
        /// Follows the same rule as SkinInfo.expiredTimeLeft: -1 for a negative stamp, otherwise
        /// the remaining difference floored at 0.
        /// </summary>
        public int expiredTimeLeft
        {
            get
            {
                return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now);
            }
        }
    }

    [System.Serializable]
    public class TailPipeMsgInfo
    {
        public int tailPipeID;
    }

    [System.Serializable]
    public class WingsMsgInfo
    {
        public int wingsID;
    }

    [Serializable]
    public class HeadBoxInfo
    {
        public int id;
        public int expiredTimeStamp;
        /// <summary>
        /// Same rule as the other expiredTimeLeft getters: -1 for a negative stamp, otherwise the
        /// remaining difference floored at 0.
        /// </summary>
        public int expiredTimeLeft
        {
            get
            {
                return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now);
            }
        }
    }

    [System.Serializable]
    public class BubbleBoxMsgInfo
    {
        public int id;
        public int expiredTimeStamp;
        public int expiredTimeLeft
        {
            get
            {
                return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now);
            }
        }
        /// <summary>
        /// False only once the item has expired; a negative stamp gives -1 and still counts as
        /// valid. A stamp of 0 counts as expired, because 0 - Now floors to 0.
        /// </summary>
        public bool isValid
        {
            get
            {
                return expiredTimeLeft != 0;
            }
        }
    }

    [System.Serializable]
    public class SkinRelation
    {
        public int skinID;
        public int ornamentID;
        public int pendantID;
        public int wingsID;
        public int tailPipeID;
    }

    [System.Serializable]
    public class SkinPieceInfo
    {
        public int skinID;
        public int pieceNum;
    }

    [Serializable]
    public class InGameSkinInfo
    {
        public int skinID;
        public int skinSkillID;
        public int decorationID;
        public int hangWidgetID;
        public int pendantSkillID;
        public int tailPipeID;
        public int wingsID;
        public int clothID;
    }

    [System.Serializable]
    public class InGameCustomRoomInfo
    {
        public int id;
        public int type;
        public int duration;
        public int maxNum;
    }

    [System.Serializable]
    public class SkinStoreItemInfo
    {
        public int id;
        public int skinID;
        public int costCoin;
        public int costDiamond;
        public int sellStartTimeStamp;
        public int sellEndTimeStamp;
        public int showPriority;
        public int expiredTime;   // both for buy or compose.     = VIPInfo.ExpiredTimeStamp     - UtcTimeStamp.Now
        public int obtainType;
        public int needPiece;
        public int canUseAll;
    }

    [Serializable]
    public class PlayerPublicInfo
    {
        public string name;
        public string ip;
        public string icon;
        public int sex;
        public int age;
        public int grade;
        public string area;
        public BlueVipInfo vipInfo;
        public LevelInfo levelInfo;
        public int vipExpireTime;
        public int curHeadBox;
        public int[] reservedParams;
    }

    [Serializable]
    public class HeadInfo
    {
        public UInt32 roleID;
        public string name;
        public string icon;
        public int sex;
        public int vipExpireTime;
        public int curHeadBox;
        public int[] reservedParams;
        public string area;
    }

    [Serializable]
    public class AreaIP
    {
        public string ip;
        public int areaID;
        public int port;
        public int portUdp;
        public int room;
    }

    [Serializable]
    public class LevelInfo
    {
        public int level;
        public int curExp;
        public int nextExp;
    }

    [System.Serializable]
    public class ShareInfo{
        public string shareURL;
        public string iconURL;
        public string shareTitle;
        public string shareDesc;
        public string wechatAppID;
        public string wechatAppKey;
        public string qqAppID;
        public string qqAppKey;
    }

    [Serializable]
    public class GradeSummaryItem
    {
        public int value;
        public int noteParam;
        public GradeSummaryNoteType noteType;
    }

    [Serializable]
    public class MedalHisInfo
    {
        public int medalType;
        public int seasonAvg;
        public int seasonHis;
        public int his;
    }

    [Serializable]
    public class ActivityTime
    {
        public int beginDate;
        public int endDate;
        public int moduleID;
        public string tabName;
        public string titleName;
    }

    [Serializable]
    public class MedalCurInfo
    {
        public int medalType;
        public int value;
        public byte cup;
        public byte rank;
    }

    /// <summary>
    /// A cdEndTimestamp of 0 marks an inactive slot; any other value is the moment its countdown
    /// ends.
    /// </summary>
    [System.Serializable]
    public class BoxItemInfo
    {
        public int boxPosition;
        public int boxID;
        public Int32 cdEndTimestamp;

        public bool isActive
        {
            get
            {
                return cdEndTimestamp != 0;
            }
        }

        /// <summary>
        /// Unlocking and CanOpen split every active box by comparing cdEndTimestamp with
        /// UtcTimeStamp.Now, so exactly one of them is true when isActive is true. For example,
        /// with end 500, Now 450 gives Unlocking, and Now 500 or later gives CanOpen.
        /// </summary>
        public bool Unlocking
        {
            get
            {
                return cdEndTimestamp != 0 && cdEndTimestamp > UtcTimeStamp.Now;
            }
        }
        public bool CanOpen
        {
            get
            {
                return cdEndTimestamp != 0 && cdEndTimestamp <= UtcTimeStamp.Now;
            }
        }

        /// <summary>
        /// Neither clamped nor checked for activity: it goes negative once the end has passed (end
        /// 500 with Now 600 gives -100), and for an inactive box it equals -Now.
        /// </summary>
        public Int32 LeftTime
        {
            get
            {
                return cdEndTimestamp - UtcTimeStamp.Now;
            }
        }
    }

    [System.Serializable]
    public class ItemInfo
    {
        public int itemID;
        public int itemCount;
        public int exchangeItemID;      //exchange rmb item in gameserver
        public int exchangeItemCount;
        public int[] paramItemList;     //param
        public int[] paramCountList;    //param
    }

    [Serializable]
    public class WitnessItemInfo
    {
        public UInt32 roleID;
        public PlayerPublicInfo publicInfo;
        public int maxContinueKillTdy;
        public int maxAccelerateSecTdy;
        public int maxLengthTdy;
        public int matchRank;
        public int witnessCount;
        public int gameOverTime;
    }

    [System.Serializable]
    public class InviterInfo
    {
        public UInt32 roleID;
        public int roomGradeId;
        public int teamID;
        public string teamServerIP;
        public int teamServerPort;
        public string roomAuthKey;
        public int time;
        public PlayerPublicInfo publicInfo;
    }

    [System.Serializable]
    public class InviteUnionInfo
    {
        public string playerName;
        public string unionIcon;
        public string unionName;
        public int unionGrade;
        public int unionID;
    }

    [System.Serializable]
    public class JoinUnionInfo
    {
        public int type;
        public string param;
    }

    [Serializable]
    public class PlayerRoleInfo
    {
        public UInt32 roleID;
        public PlayerPublicInfo publicInfo;
    }

    [System.Serializable]
    public class MatchTopRankInfo
    {
        public UInt32 roleID;
        public string accountName;
        public string iconURL;
        public int currentHeadBox;
    }

    [System.Serializable]
    public class WheelRewardInfo
    {
        public UInt32 roleID;
        public string roleName;
        public int itemID;
        public int itemCount;
        public int time;
        public bool isSuperReward;

        public override string ToString()
        {
            return "roleID=" + roleID + " , roleName=" + roleName + " , itemID=" + itemID + " , itemCount=" + itemCount + " , time=" + time + " , isSuper=" + isSuperReward;
        }
    }

    [System.Serializable]
    public class MatchAwardItemInfo
    {
        public string numStr;       //1-3, 5-7;   cfg_key
        public int[] itemIds;       //cfg_item[] or  cfg_skin[]
        public int[] itemNums;      //-2 when cfg_skin[] ; expiredTimes 
    }

    /// <summary>
    /// The client-side mail list, which Update merges with later parcels.
    /// </summary>
    [System.Serializable]
    public class MailParcel
    {
        public MailInfo[] mails;
        public bool all;
        public UInt32 maxID;

        //
        // Summary:
        //     all latest mails' sendTime < _lastTime
        public int lastTime;
        public int typeID;

        /// <summary>
        /// Appends by growing the array one slot per new mail. When mails is still null nothing is
        /// added, so the list only starts through an Update whose parcel has all set.
        /// </summary>
        private void AddRange(MailInfo[] news)
        {
            if (mails != null && news != null)
            {
                int count = news.Length;
                for (int i = 0; i < count; ++i)
                {
                    int oldCount = mails.Length;
                    Array.Resize(ref mails, oldCount + 1);
                    mails[oldCount] = news[i];
                }
            }
        }

        /// <summary>
        /// Always copies lastTime, maxID and typeID from the new parcel. When all is true, mails is
        /// replaced by the new parcel's array (the same array object, not a copy); otherwise the
        /// new mails are appended. A null parcel is ignored.
        /// </summary>
        public void Update(MailParcel newParcel)
        {
            if (newParcel != null)
            {
                this.lastTime = newParcel.lastTime;
                this.maxID = newParcel.maxID;
                this.typeID = newParcel.typeID;
                if (newParcel.all)
                {
                    mails = newParcel.mails;
                }
                else
                {
                    AddRange(newParcel.mails);
                }
            }
        }

        /// <summary>
        /// A linear search that returns the first mail with the given id, or null when the id is
        /// absent or mails is null.
        /// </summary>
        public MailInfo Find(UInt32 mailID)
        {
            MailInfo mail = null;
            if (mails != null)
            {
                for (int i = 0; i < mails.Length; ++i)
                {
                    if (mails[i].mailID == mailID)
                    {
                        mail = mails[i];
                        break;
                    }
                }
            }
            return mail;
        }

        /// <summary>
        /// Passes Find's result, which is null for an absent id, to ArrayUtility.Remove and returns
        /// that call's result.
        /// </summary>
        public bool Remove(UInt32 mailID)
        {
            return ArrayUtility.Remove(ref mails, Find(mailID));
        }
    }

    [System.Serializable]
    public class MailInfo
    {
        public UInt32 mailID;
        public int typeID;
        public string title;
        public string sender;
        public int sendTime;
        public int expireTime;
        public string content;
        public MailItemInfo[] items;
        public MailStatus status;
        public MailType mailType;
        public string url;
    }

    /// <summary>
    /// Adds no fields; it is a separate type for mail attachments that shares ItemInfo's layout.
    /// </summary>
    [System.Serializable]
    public class MailItemInfo : ItemInfo
    {

    }

    [System.Serializable]
    public class ExchangeRewardInfo
    {
        public int itemID;
        public int itemCount;
        public int expiredID;
    }

    [System.Serializable]
    public class MarqueeInfo
    {
        public int marqueeID;
        public string topic;
        public string content;
        public int level;           //pahe ID
        public int function;       //reuse it for clientFunc (open the special page when click it)
        public int loops;
        public int period;
        public int channel;         //0 -- in-game cs(default), 1 -- holidayreward,  2 -- form, 3 -- url, 4 -- IOSstore, 5
        public int platformID;       //0 -- none , 1 -- Android, 2 -- IphonePlayer, 3 -- WebGL, 4 -- WindowsPlayer
        public string url;

        public int timer;           //only used by client

        /// <summary>
        /// Restarts the client-side countdown from period.
        /// </summary>
        public void SetTimer()
        {
            timer = period;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: value fields such as timer become independent,
        /// while string fields refer to the same string objects.
        /// </summary>
        public MarqueeInfo Clone()
        {
            return MemberwiseClone() as MarqueeInfo;
        }
    }

    [System.Serializable]
    public class GoodsStatus
    {
        public byte status;
        public int goodsID;
    }

    [Serializable]
    public class GameQuest
    {
        public UInt32 id;
        /// <summary>
        /// Stored as ints so the data serializes, and exposed as enums through type and status. The
        /// casts accept any int without checking that it is a defined enum value.
        /// </summary>
        public int typeValue;
        public int statusValue;
        public int deadlineTimestamp;
        public int duration;
        public ItemInfo[] rewards;
        public int progress;
        public int progressMax;
        public GameQuestType type
        {
            get
            {
                return (GameQuestType)typeValue;
            }
        }

        public GameQuestStatus status
        {
            get
            {
                return (GameQuestStatus)statusValue;
            }
            set
            {
                statusValue = (int)value;
            }
        }

        /// <summary>
        /// Reports only the first reward, or 0 when rewards is null or empty; rewardItemAmount
        /// follows the same rule.
        /// </summary>
        public int rewardItemID
        {
            get
            {
                return rewards != null && rewards.Length > 0 ? rewards[0].itemID : 0;
            }
        }

        public int rewardItemAmount
        {
            get
            {
                return rewards != null && rewards.Length > 0 ? rewards[0].itemCount : 0;
            }
        }
    }

    [System.Serializable]
    public class JackpotInfo
    {
        public int jackpotLevel;
        public double jackpotSugarBean;
    }

    [System.Serializable]
    public class NotificationInfo
    {
        public int id;
        public string time;
        public int repeatInteval;
        public string title;
        public string message;

        public NotificationInfo(int id, string time, int repeatInteval, string title, string message)
        {
            this.id = id;
            this.time = time;
            this.repeatInteval = repeatInteval;
            this.title = title;
            this.message = message;
        }

        /// <summary>
        /// The text leaves out id.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[time = {0} , title = {1} , message = {2} , repeatInterval = {3}]", time, title, message, repeatInteval);
        }
    }

    [System.Serializable]
    public class RandomGoodsInfo
    {
        public int id;
        public int pos;
        public int type;
        public int price;
        public int realPrice;
        public int priceType;
        public bool sold;
        public int count;

        public override string ToString()
        {
            return string.Format("[pos = {0} , type = {1} , id = {2} , price = {3} ,priceType = {4} ,count = {5},sold={6} ]", pos, type, id, price, priceType, count,sold);
        }

        /// <summary>
        /// True only when priceType is 3.
        /// </summary>
        public bool IsAdGoods
        {
            get
            {
                return priceType == 3;
            }
        }
    }

    [System.Serializable]
    public class LuckyToyInfo
    {
        public int id;
        public int singlePrice;
        public int multiplePrice;
        public int coinPrice;
        public int coinFreeTime;
        public int coinFreeReaminCount;
        public int coinFreeAllCount;
        public int buyMore;
        public int ticketCount;
        public int giftCount;
    }

    /// <summary>
    /// ItemInfo plus the skill id attached to the item.
    /// </summary>
    [System.Serializable]
    public class LuckToyItemInfo : ItemInfo
    {
        public int skillID;
    }

    [Serializable]
    public class SeasonRecordInfo
    {
        public int grade;
        public int rank;
        public double betterThan;
        public int endTime;
    }

    [System.Serializable]
    public class GraphicNoticeInfo
    {
        public string guid;
        public string title;
        public string imageURL;
        public string openURL;
        public int noticeVersion;
        public int popupType;
        public OpenModuleType openModule;
    }

    [System.Serializable]
    public class NoticePageInfo
    {
        public string guid;
        public NoticeType type;
        public string title;
        public string subTitle;
        public string content;
        public string[] imagesURL;
        public string openURL;
        public OpenModuleType openModule;
        public string tabBtnName;
        public string openBtnName;
    }

    /// <summary>
    /// Groups notice pages under a single tab name.
    /// </summary>
    [System.Serializable]
    public class NoticeTableInfo
    {
        public string tabName;
        public NoticePageInfo[] notices;
    }
}
