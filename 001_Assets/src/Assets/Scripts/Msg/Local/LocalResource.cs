/*
 * Holds the row types for the game's locally loaded configuration tables, and a static class,
 * LocalResources, that keeps one shared table per row type along with lookup helpers over them.
 * Most rows derive from IdBased and sit in an IdBasedList, which the helpers query by id through
 * Get; rows without an id sit in plain Lists. Several rows compute values from their raw fields on
 * every read: '|'-separated strings become int or item arrays, a frame name becomes a quality
 * number, and stored timestamps become time remaining. Every helper reads the static tables
 * directly and checks none for null, so they must be loaded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class WingsInfo : IdBased
{
	public string WingPrefabName;
	public int SkinID;
	public string Icon;
	public string Desc;
	public int Priority;
	public int Quality;
	public float WingsOffset;
	public float WingsYOffset;
	public int Charm;
	public int[] ObtainChannel;
	public int Price_Type;
	public int Price;
}

public class HangWidgetInfo : IdBased
{
    public string Name;
    public string Icon;
    public int Quality;
    public int Priority;
    public int[] RopeCountArray;
    public int[] RopeIndexArray;
    public float RopeWidth;
    public string HandleSpritePath;
    public float HandleSize;
    public float DensityInterval;
    public int ShadowId;
    public float ShadowOpacity;
    public float ShadowWidth;
    public int Sell;
    public int SkillID;
    public int CanRenew;
    public int StartTimeStamp;
    public int EndTimeStamp;
    public string EffectName;
    public float EffectOffset;
    public float EffectSize;
    public int[] ObtainChannel;
    public int Price_Type;
    public int Price;
    public int IsCanShow;
    public int HangWidgetGroupID;
    public int Charm;
}

public class ErrorInfo : IdBased
{
    public string Error;
    public bool CanReLogin;
    public bool CanQuitGame;
    public bool OnlyOKBox;
}

public class GradeMappingInfo : IdBased
{
    public int GradeId;
    public int Star;
    public int StarCount;
    public int[] LevelUpMedalId1;
    public int[] LevelUpMedalCount1;
    public int[] LevelUpMedalId2;
    public int[] LevelUpMedalCount2;
}

public class GradeMappingInfoBattleRoyale : IdBased
{
	public int MinGrade;
	public int LevelUpMedalId;
	public int LevelUpMedalCount;
}

public class GradeInfo : IdBased
{
    public string Name;
    public string Icon;
    public Color Color;
    public Color OutLineColor;
    public int BoxId;
    public int SkinId;
    public string BoxTips;
    public string SeasonEndTips;

    public string SeasonBonusId;
    public string SeasonBonusNumber;

	public string NameIcon;
	public string Background;
	public string UpGradeDesc;
	public string NewSeasonGradeDesc1;
	public string NewSeasonGradeDesc2;
	public string ReceiveReward;

	/// <summary>
	/// Parses SeasonBonusId afresh on every read, so callers should cache the result rather than
	/// read it in a loop. Null or empty gives an empty array, not null. "3|5" gives {3, 5}.
	/// int.Parse throws on any piece that is not a number, including the empty piece left by a
	/// trailing '|'.
	/// </summary>
	public int[] SeasonBonusIds
	{
		get
		{
			if (string.IsNullOrEmpty(SeasonBonusId))
				return new int[0];
			var strs = SeasonBonusId.Split('|');
			var ids = new int[strs.Length];

			for (int i = 0; i < strs.Length; i++)
			{
				ids[i] = int.Parse(strs[i]);
			}
			return ids;
		}
	}
	/// <summary>
	/// Same parsing as SeasonBonusIds, applied to SeasonBonusNumber. Pairing entries by index with
	/// SeasonBonusIds only works when both strings split into the same number of pieces, because
	/// neither property looks at the other.
	/// </summary>
	public int[] SeasonBonusNumbers
	{
		get
		{
			if (string.IsNullOrEmpty(SeasonBonusNumber))
				return new int[0];
			var strs = SeasonBonusNumber.Split('|');
			var ids = new int[strs.Length];

			for (int i = 0; i < strs.Length; i++)
			{
				ids[i] = int.Parse(strs[i]);
			}
			return ids;
		}
	}
}


public class RandNameInfo
{
    public string Name;
}

public class SensitiveWordInfo
{
    public string Name;
}

public class ShareTipsInfo : IdBased
{
    public string DescFormat;
    public string DescFormat2;

    /// <summary>
    /// Splits DescFormat2 on '|' and returns a new array on each read. DescFormat2 must be
    /// non-null, because Split is called on it with no guard.
    /// </summary>
    public string[] DescFormat2Text
    {
        get { return DescFormat2.Split('|'); }
    }
}

public class TeamLocalInfo : IdBased
{
    public string Name;
    public string FlagSprite;
    public string CupNo1Sprite;
    public string CupNo2Sprite;
    public string CupNo3Sprite;
    public string Color;
}

public class NotificationLocalInfo : IdBased
{
    public string Title;
    public string Desc;
    public int RepeatInterval;
}

public class PlayModeInfo : IdBased
{
    public string Name;
    public string AlreadyInGameTips;
    public string Status;
}

public class SkillInfo : IdBased
{
    public string SkillName;
    public int TypeId;
    public string Desc;
    public string DescObtain;
    public string DescInBattle;
    public string Brief;
    public string Icon;
    public string DescIcon;
    public bool ShowInBattle;
    public int SkillLevel;
    public int Quality;
    public string SetOffPrompt;
    public int SetOffPromptTimes;
    public int SetOffPromptCD;
    public string ActivatePrompt;
    public int ActivatePromptTimes;
    public int ActivatePromptCD;
    public float SkillRange;
}

public class FlyBeanConfigInfo : IdBased
{
    public string Name;
    public int Quality;
    public bool IsFlyBean;
    public bool IsMultiplier;
    public bool IsProps;
    public bool IsAllVisible;
    public string PropsIconName;
    public string PropsFirstHint;
    public string PrefabName;
    public string MiniMapPrefabName;
    public string MultiplierHint;
    public int TypeId;
    public int Trigger;
    public MessSkillType MessSkillType;
    public float MessSkillParam1;
    public float MessSkillParam2;
}

public class ChannelNameInfo : IdBased
{
    public string channelName;
}

public class RegionMapInfo
{
    public int Type;
    public string Id;
    public string Name;
}

public class BulletScreenInfo : IdBased
{
    public string Content;
	public string ContentOther;
}

public class GuideInfo : IdBased
{
    public string Name;
    public string FlagName;
    public string ExchangeCode;
    public string SceneName;
}

public class BoxInfo : IdBased
{
    public string Name;
    public string Desc;
    public string Icon;
    public float OpenCostDiamond;
    public float OpenCostTime;

    public string CoinsRange;

    public int EffectId;
    public int Mvp;
    public GameMessages.BoxType BoxType;
    public int NextBoxID;
    public int NeedKeys;

    public string CommonAwardID;
    public string CommonAwardCount;
    public string RandomAwardID;
    public string RandomAwardCount;


    /// <summary>
    /// Builds a new ItemInfo array on each read, pairing the i-th id with the i-th count. For
    /// example, "101|102" with "1|5" gives (101,1) and (102,5). Returns null, not an empty array,
    /// when either string is null or empty, so callers must check for null. The array length comes
    /// from the id list, so the count string needs at least as many pieces or indexing throws.
    /// </summary>
    public GameMessages.ItemInfo[] CommonAwards
    {
        get
        {
            if (string.IsNullOrEmpty(CommonAwardID) || string.IsNullOrEmpty(CommonAwardCount))
                return null;
            var ids = CommonAwardID.Split('|');
            var counts = CommonAwardCount.Split('|');

            var awards = new GameMessages.ItemInfo[ids.Length];
            for (int i = 0; i < awards.Length; i++)
            {
                awards[i] = new GameMessages.ItemInfo();
                awards[i].itemID = int.Parse(ids[i]);
                awards[i].itemCount = int.Parse(counts[i]);
            }
            return awards;
        }
    }

    /// <summary>
    /// Works the same way as CommonAwards but reads RandomAwardID and RandomAwardCount. It also
    /// returns null when either string is missing and builds new objects on every read.
    /// </summary>
    public GameMessages.ItemInfo[] RandomAwards
    {
        get
        {
            if (string.IsNullOrEmpty(RandomAwardID) || string.IsNullOrEmpty(RandomAwardCount))
                return null;
            var ids = RandomAwardID.Split('|');
            var counts = RandomAwardCount.Split('|');

            var awards = new GameMessages.ItemInfo[ids.Length];
            for (int i = 0; i < awards.Length; i++)
            {
                awards[i] = new GameMessages.ItemInfo();
                awards[i].itemID = int.Parse(ids[i]);
                awards[i].itemCount = int.Parse(counts[i]);
            }
            return awards;
        }
    }
}

public class LoginAwardInfo : IdBased
{
    public string Name;
    public string SelectName;
    public int ItemID;
    public int Count;
    public string Describe;
    public string Bg;
}

public class DropItem : IdBased
{
    public DropItemType Type;
    public string Name;
    public string Icon;
    public string Frame;
    public int ItemEffectID;
    public int TypeId;//决定了接下来要加什么物品
    public string Tips;
	public string Title;
	public int[] ObtainChannel;

    /// <summary>
    /// Maps Frame to a quality: GreenFrame 1, BlueFrame 2, PurpleFrame 3, OrangeFrame 4. Any other
    /// value, including null, falls to the default of 0. The match is exact and case-sensitive, so
    /// "greenframe" also yields 0.
    /// </summary>
    public int Quality
    {
        get
        {
            switch (Frame)
            {
                case "GreenFrame":
                {
                    return 1;
                }
                case "BlueFrame":
                {
                    return 2;
                }
                case "PurpleFrame":
                {
                    return 3;
                }
                case "OrangeFrame":
                {
                    return 4;
                }
                default:
                {
                    return 0;
                }
            }
        }
    }
}


public class GrassInfo
{
    public int Type;
    public float CenterX;
    public float CenterY;

    public float GrassRadius;
    public float ViewRadius;
}

public class BubbleBoxInfo : IdBased
{
    public string Name;
    public string Sprite;
    public Color Color;
    public string Desc;
    public int Charm;
    public int Platform;
}

public class BoxLockInfo : IdBased
{
    public int BoxPosition;
    public int UnlockGrade;
}


public class MedalInfo : IdBased
{
    public int Type;
    public string Icon;
    public string Name;
    //地下勋章通知界面文字描述
    public string Tips;
    //地下勋章介绍界面文字描述
    public string Tips2;
    //勋章单词贴图
    public string Tips3;
}

public class QuestInfo : IdBased
{
    public string title;
    public string description;
}

public class VipConfigInfo : IdBased
{
    public string[] Privilege;
    public string[] Awards;
    public string[] RewardDescription;
    public string[] AwardsOfEveryDay;
    public int Price;
    public string Icon;
    public string[] Describe;
    public string Name;
}

public class VipLevelInfo : IdBased
{
    public int Exp;
}

public class GoodsInfo : IdBased
{
    public int StoreType;
    public int ItemId;
    public GameMessages.ModuleType ModuleType;
    public int ItemCount;
    public float Price;
    public int Double;
    public int GiftCount;
    public string IconName;
    public string TitleFormat;
    public string PriceFormat;
    public string GiftFormat;
    public string ItemDesc;
	public string AppStoreKey;
	public string GpStoreKey;
    /// <summary>
    /// Formats only the id, item, count, price, Double, gift and icon fields for logging. The text
    /// formats, the description and both store keys are left out.
    /// </summary>
    public override string ToString()
    {
        return
            string.Format(
                "[GoodsInfo]Id={0},ItemId={1},ItemCount={2},Price={3},Double={4},GiftCount={5},IconName={6}", Id, ItemId,
                ItemCount, Price, Double, GiftCount, IconName);
    }
}


public class LotteryItem
{
    public int ItemID;
    public int ItemCount;
    public int Grid;
    public int Type;
    public int Entity;
}

public class StoreItem
{
    public int id;
    public int skinID;
    public int costCoin;
    public int costDiamond;
    public int startTimeStamp;
    public int endTimeStamp;
    public int pos;
    public int expiredTime;
    public string getType;
    public int needPieces;
    public int canUseAll;
    public int givePieces;
}

public class AIConfigInfo : IdBased
{
    public int[] SkinIDs;
    public float AHeadDist;
    public float AvoidRadius;
    public float Agressive;
    public float Agile;
    public float FindBeanDist;
    public float DesperateFactor;
    public float EatBeanFactor;
    public float MinThinkInterval;
    public float MaxThinkInterval;
    public float MinWanderInterval;
    public float MaxWanderInterval;
}


public class WordBeanInfo : IdBased
{
    public string Text;
    public int Index;
    public float Scale;
    public int WordID;
}

public class RespawnTips
{
    public string Tips;
    public int LeftTime;
}

//储存省份数据
public class ProvinceInfo
{
    //地区ID
    public int Id;

    //省份名称
    public string Province;
}

public class AdBlockVocabularyInfo
{
    public string Word;
}

public class AccelarateFXInfo : IdBased
{
    public string Material;
    public int Xnum, Ynum;
    public int Frame;
    public int Fps;
    public Vector2 UVSize;
    public float Width;
    public float Height;
    public int Interval;
    public Vector4 WaveParams;
    public float Intensity;
}

//房间配置
public class JackpotRoomInfo : IdBased
{
    //房间名字
    public string RoomName;

    //房间最小沙子限制
    public int MinSugarBean;

    //房间最大沙子限制,为0时则不存在最大值限制
    public int MaxSugarBean;

    public int Ticket;
    public int BaseScore;
    public int Quality;

    /// <summary>
    /// Places a bean amount against this room's limits. It returns -1 below MinSugarBean, 1 above a
    /// positive MaxSugarBean, and 0 otherwise. Both limits are inclusive. With Min 100 and Max 500:
    /// 50 gives -1, 100 and 500 give 0, and 600 gives 1. When MaxSugarBean is 0, any amount at or
    /// above 100 gives 0. The minimum is checked first.
    /// </summary>
    public int CompareSugarBean(double sugarBean)
    {
        if (sugarBean < MinSugarBean)
        {
            return -1;
        }

        if (MaxSugarBean > 0 && sugarBean > MaxSugarBean)
        {
            return 1;
        }
        return 0;
    }
}

public class ResidenceInfo : IdBased
{
    public string Name;
    public string ResidenceName;
    public int ResidenceBg;
    public string Icon;
    public int SkinCount;
    public int[] Awards;
    public int ShowPriority;
    public int IsCanShow;
    public float UpFrameTime;
    public float DownFrameTime;
    public int NewTime;
	
	/// <summary>
	/// A negative UpFrameTime means no time is set and yields -1. Otherwise this returns
	/// UpFrameTime minus UtcTimeStamp.Now, in that clock's units, and floors the result at 0. For
	/// example, 1000 at Now 400 gives 600, and at Now 1200 gives 0. Callers can therefore tell
	/// "unset" (-1) apart from "already passed" (0).
	/// </summary>
	public float UpFrameTimeLeft
	{
		get
		{
			return (UpFrameTime < 0)? (-1):Mathf.Max((UpFrameTime - UtcTimeStamp.Now),0); 	
		}
	}
	
	/// <summary>
	/// Follows the same rule as UpFrameTimeLeft but for DownFrameTime: -1 when the stored time is
	/// negative, otherwise the remaining time floored at 0.
	/// </summary>
	public float DownFrameTimeLeft
	{
		get
		{
			return (DownFrameTime < 0)? (-1):Mathf.Max((DownFrameTime - UtcTimeStamp.Now),0);	
		}
	}
}

public class ResidenceAwardInfo : IdBased
{
	public string AwardType;
	public string AwardIcon;
	public string AwardKuang;
	public int Reach;
	public int Award;
	public int AwardNum;
	public string ProSkillName;
	public string Desc;
}

public class RandomShopInfo : IdBased
{
    public DropItemType Type;
    public int ItemId;
    public int NeedPiece;
    public string Desc;
}

public class LuckyToyTheme : IdBased
{
    public string Name;
    public int[] ResidenceArray;
    public int[] SkinArray;
    public int[] DecorationArray;
    public int[] HangWidgetArray;
    public string ThemeDesc;
    public string SkinDesc;
    public string HangWidgetDesc;
    public string DecorationDesc;
}

public class SkinEvolutionInfo : IdBased
{
    public int SkinId;
    public int MinLevel;
    public int MaxLevel;
    public int CostPieces;
    public int CostCoins;
    public int EnterLengthGrowth;
    public int RespawnLengthGrowth;
    public int ItemId;
    public bool IsOpen;
	
	/// <summary>
	/// The total growth in enter length across the level band. With MinLevel 1, MaxLevel 5 and
	/// EnterLengthGrowth 10, it is (5-1)*10 = 40.
	/// </summary>
	public int EnterLengthGrowthRange
	{
		get { return (MaxLevel-MinLevel)*EnterLengthGrowth; }
	}
	
	/// <summary>
	/// The total growth in respawn length across the same level band, computed like
	/// EnterLengthGrowthRange but from RespawnLengthGrowth.
	/// </summary>
	public int RangeRespawnLengthRange 
	{
		get { return (MaxLevel-MinLevel)*RespawnLengthGrowth; }
	}
	
	/// <summary>
	/// A settable property, not a table column. This class never assigns it, so it stays 0 until
	/// outside code sets it. EnterLengthMax depends on it.
	/// </summary>
	public int EnterLengthMin  { get; set; }
	
	/// <summary>
	/// The lower bound plus the band growth. With EnterLengthMin 100 and a range of 40, it is 140.
	/// </summary>
	public int EnterLengthMax 
	{
		get { return EnterLengthMin+EnterLengthGrowthRange; }
	}
	
	/// <summary>
	/// Like EnterLengthMin, this is set from outside. RespawnLengthMax adds RangeRespawnLengthRange
	/// to it.
	/// </summary>
	public int RespawnLengthMin { get; set; }
	
	public int RespawnLengthMax
	{
		get { return RespawnLengthMin+RangeRespawnLengthRange; }
	}
}

public class SkinActivityInfo : IdBased
{
	public int Type;
	public int ResidenceId;
	public string Name;
	public string Image;
	public int[] Conditions;
	public int[] Awards;
	public int[] Counts;
	public float StartTime;
	public float EndTime;
	public string TimeDescribe;
	public int RuleDesc;
}

public class ClothActivityInfo : IdBased
{
	public int Type;
	public int ClothTypeID;
	public int[] Conditions;
	public int[] Awards;
	public int[] Counts;
	public int StartTime;
	public int EndTime;
	public int RuleDesc;
	public string Title;
	public string Param1;
	public string Param2;
}

public class HeadBoxTableInfo : IdBased
{
	public string Name;
	public string Icon;
	public string Desc;
	public int Charm;
	public int Platform;
}

public class UnionTableInfo : IdBased
{
    public string Icon;
    public int WeekLivenessLimit;
    public int Liveness;
    public int BoxID;
    public string BoxIcon;
    public int OpenBoxPerLiveness;
    public string UnionGradeName;
    public string BoxName;
    public int MaxGrade;
}

public class UnionJobTableInfo : IdBased
{
    public string Job;
    public int Num;
}

public class UnionMatchInfo : IdBased
{
    public UnionMatchType UnionMatchType;
    /// <summary>
    /// These defaults give a row empty strings and zero times, not nulls, when the loaded data
    /// leaves them unset.
    /// </summary>
    public string Name = string.Empty;
    public string Describe = string.Empty;
    public int StartTime = 0;
    public int EndTime = 0;
}

public class UnionMatchAwardInfo : IdBased
{
    public int Type;
    public int Index;
    public string Describe;
    public int[] ItemId;
    public int[] ItemCount;
}

public class GiftTableInfo : IdBased
{
    public string Name;
    public string Icon;
    public int Price;
    public int GiveGiftValue;
    public int CharmValue;
    public int PerMonthCharmLimit;
    public int GiftScore;
    public int ExChangeDiamonds;
    public int CostAmountOfMoney;
    public int Quality;
    public int EffectLevel;
    public string Tips;
    public string ThankWords;
    public int AniPrefabNum;

    /// <summary>
    /// 动画特效的播放时间,当AniPrefabNum小于等于时这个参数会生效
    /// </summary>
    public int AniTime;
    public string ActivityTag;
    public int StartTimestamp;
    public int EndTimestamp;
}

public class GiftAwardTableInfo : IdBased
{
    public int Type;
    public string Icon;
    public string Name;
    public int NeedParam;
    public int NeedLevel;
    public string Des;
}

public class GiftLevelTableInfo : IdBased
{
    public int Type;
    public int ExpMin;
    public int ExpMax;
}

public class DogAwardTableInfo : IdBased
{
    public int[] ReceiveDay;
    public int[] ItemId;
    public int[] Amount;
}

public class DogDailyAwardTableInfo : IdBased
{
    public int ItemId;
}

public class ActivityLobbyInfo : IdBased
{
    public string Name;
    public ActivityLobby.ActivityType Type;
    public string TitleName;
    public int ShowPriority;
}

public class CumulationRechargeInfo : IdBased
{
    /// <summary>
    /// 累计充值金额
    /// </summary>
    public int RechargeAmount;
    /// <summary>
    /// 累计获得道具列表
    /// </summary>
    public int[] AwardItemList;
    /// <summary>
    /// 道具数量
    /// </summary>
    public int[] AwardCountList;
}

public class ResourcePrefabInfo : IdBased
{
    public string PrefixPath;
    public string Name;
    public GameMessages.OpenModuleType ModuleType;
    public bool IsActivityLobbyChild;
    public bool DontPreload;
}

public class ProvinceTableInfo : IdBased
{
    public string Name;
    public string KeyWord;
}

public class FirstRechargeSpeakInfo : IdBased
{
    public string Speak;
}

public class GroupBuyTableInfo : IdBased
{
    public string Icon;
    public int PCMaxNum;
    public int PhoneMaxNum;
    public string AwardItem;
    /// <summary>
    /// Always returns PhoneMaxNum. PCMaxNum is never consulted here.
    /// </summary>
    public int MaxNum
    {
        get
        {
            return PhoneMaxNum;
        }
    }
}

public class CountryCodeTableInfo : IdBased
{
    public string Name;
    public string Title;
    public string Code;
}

public class TimeLimitedTaskTableInfo : IdBased
{
    public string Task;
    public GameMessages.OpenModuleType ModuleType;
}

public class HelpDescriptionTableInfo : IdBased
{
    public string Remark;
    public string Title;
    public string Description;
}
/// <summary>
/// 配置穿戴信息（未配置的整体免费）
/// </summary>
public class PendantActivitysInfo:IdBased
{
	/// <summary>
	/// 礼包类型
	/// </summary>
	public int Type;
	/// <summary>
	/// 残局ID
	/// </summary>
	public int ResidenceId;
	/// <summary>
	/// 礼包名称
	/// </summary>
	public string Name;
	/// <summary>
	/// 礼包名称
	/// </summary>
	public string Title;
	/// <summary>
	/// 使用方法
	/// </summary>
	public int RuleDesc;
}
/// <summary>
/// 时装商城
/// </summary>
public class ClothStoreInfo:IdBased
{
	/// <summary>
	/// 时装ID
	/// </summary>
	public int ClothID;
	/// <summary>
	/// 结束时间
	/// </summary>
	public int expiredTime;
	/// <summary>
	/// 开始时间戳
	/// </summary>
	public int startTimeStamp;
	/// <summary>
	/// 结束时间戳
	/// </summary>
	public int endTimeStamp;
	/// <summary>
	///  兑换物品ID
	/// </summary>
	public int[] MaterialID;
	/// <summary>
	/// 兑换物品数量
	/// </summary>
	public int[] MaterialCount;
	/// <summary>
	///  直接兑换物品ID
	/// </summary>
	public int[] ExchangeID;
	/// <summary>
	/// 直接兑换物品数量
	/// </summary>
	public int[] ExchangeCount;
}
/// <summary>
/// 等级号榜
/// </summary>
public class DressLevelInfo:IdBased
{
	/// <summary>
	/// 需要品质
	/// </summary>
	public int Quality;
	/// <summary>
	/// 最小值
	/// </summary>
	public int MinValue;
	/// <summary>
	/// 升级需求值
	/// </summary>
	public int UpgradeNeedValue;
	/// <summary>
	/// 普通奖励
	/// </summary>
	public int[] RewardIds;
	/// <summary>
	/// 普通奖励数量
	/// </summary>
	public int[] RewardCounts;
	/// <summary>
	/// 特殊奖励
	/// </summary>
	public int[] SpecialRewardIds;
	/// <summary>
	/// 奖励对应位置
	/// </summary>
	public int Point;
}

public class ReportClickEventInfo : IdBased
{
    public int Priority;
}

/// <summary>
/// Every table is a public static field shared across the whole process, so a change made to any
/// table is seen by every caller. The helpers below scan the tables in order and return the first
/// match or a new list. None of them guard against a table that has not been assigned.
/// </summary>
public static class LocalResources
{
    /// <summary>
    /// Starts false, and no member of this class changes it.
    /// </summary>
    public static bool Initialized = false;

    public static IdBasedList<SkinInfo> SkinTable;
    public static List<RandNameInfo> RandomNameTable;
    public static IdBasedList<ErrorInfo> ErrorTable;
    public static IdBasedList<GradeInfo> GradeTable;
    public static IdBasedList<GradeMappingInfo> GradeMappingTable;
	public static IdBasedList<GradeMappingInfoBattleRoyale> GradeMappingBattleRoyaleTable;
    public static IdBasedList<DecorationInfo> DecorationTable;
    public static List<RegionMapInfo> RegionMap;
    public static IdBasedList<BulletScreenInfo> BulletScreenTable;
    public static List<SensitiveWordInfo> SensitiveWordTable;
    public static IdBasedList<HangWidgetInfo> HangWidgetTable;
    public static IdBasedList<HangWidgetGroupTable> HangWidgetGroupTable;
    public static IdBasedList<GuideInfo> GuideTable;
    public static IdBasedList<BoxInfo> BoxTable;
    public static IdBasedList<DropItem> DropItemTable;
    public static IdBasedList<OrnamentGroupTable> OrnamentGroupTable;
    public static IdBasedList<MedalInfo> MedalTable;
    public static List<LotteryItem> LotteryTable;
    public static List<StoreItem> StoreTable;
    public static IdBasedList<AIConfigInfo> AIConfigTable;
    public static IdBasedList<ResidenceInfo> ResidenceTable;
    public static IdBasedList<ResidenceAwardInfo> ResidenceAwardTable;
    public static IdBasedList<ShareTipsInfo> ShareTipsTable;
    public static IdBasedList<TeamLocalInfo> TeamLocalTable;
    public static IdBasedList<NotificationLocalInfo> NotificationLocalInfo;
    public static IdBasedList<GoodsInfo> GoodsTable;
    public static IdBasedList<VipConfigInfo> VipConfigsTable;
    public static IdBasedList<LoginAwardInfo> LoginAwardTable;
    public static IdBasedList<WordBeanInfo> WordBeanTable;
    public static List<ProvinceInfo> ProvinceTable = null;
    public static List<AdBlockVocabularyInfo> AdBlockVocabularyTable = null;
    public static IdBasedList<AccelarateFXInfo> AccelarateFXTable;
    public static IdBasedList<JackpotRoomInfo> JackpotRoomsTable;
    public static IdBasedList<RandomShopInfo> RandomShopTable;
    public static IdBasedList<LuckyToyTheme> LuckyToyTable;
    public static IdBasedList<PlayModeInfo> PlayModeTable;
    public static IdBasedList<SkillInfo> SkillTable;
    public static IdBasedList<FlyBeanConfigInfo> FlyBeanTypeConfigTable;
    public static IdBasedList<ChannelNameInfo> ChatAreaChannelTable;
    public static IdBasedList<ObtainChannelInfo> m_ObtainChannelTable;
    public static IdBasedList<ObtainChannelItemInfo> m_ObtainChannelItemTable;
    public static IdBasedList<DecorationComposeInfo> m_DecorationComposeTable;
    public static IdBasedList<GradeActivityTableInfo> m_GradeActivityTable;
    public static IdBasedList<SkillPreviewInfo> m_SkillPreviewTable;
    public static IdBasedList<HangWidgetStoreInfo> m_HangWidgetStoreTable;
    public static IdBasedList<TailPipeInfo> m_TailPipeTable;
	public static IdBasedList<WingsInfo> m_WingsTable;
    public static IdBasedList<SkinEvolutionInfo> m_SkinEvolutionTable;
    public static IdBasedList<HeadBoxTableInfo> m_HeadBoxTable;
    public static List<GrassInfo> GrassTable = null;
	public static IdBasedList<BoxLockInfo> BoxLockTable;
    public static IdBasedList<BubbleBoxInfo> BubbleBoxTable;
    public static IdBasedList<UnionTableInfo> UnionTable;
    public static IdBasedList<UnionJobTableInfo> UnionJobTable;
    public static IdBasedList<UnionMatchInfo> UnionMatchTable;
    public static IdBasedList<UnionMatchAwardInfo> UnionMatchAwardTable;
    public static IdBasedList<SkinActivityInfo> SkinActivityTable;
	public static IdBasedList<ClothActivityInfo> ClothActivityTable;
    public static IdBasedList<GiftTableInfo> GiftTable;
    public static IdBasedList<GiftAwardTableInfo> GiftAwardTable;
    public static IdBasedList<GiftLevelTableInfo> GiftLevelTable;
    public static IdBasedList<DogAwardTableInfo> DogAward;
    public static IdBasedList<DogDailyAwardTableInfo> DogDailyAward;
    public static IdBasedList<ActivityLobbyInfo> ActivityLobby;
    public static IdBasedList<ResourcePrefabInfo> ResourcePrefabs;
    public static IdBasedList<ProvinceTableInfo> RankProvinceTable;
    public static IdBasedList<CumulationRechargeInfo> CumulationRecharge;
    public static IdBasedList<FirstRechargeSpeakInfo> FirstRechargeSpeak;
    //团购
    public static IdBasedList<GroupBuyTableInfo> GroupBuyTable;
    public static IdBasedList<TimeLimitedTaskTableInfo> TimeLimiedTaskTable;
    public static IdBasedList<HelpDescriptionTableInfo> HelpDescriptionTable;
	
	public static IdBasedList<PendantActivitysInfo> PendantActivitysTable;
	public static IdBasedList<ClothStoreInfo> ClothStoreTable;
	public static IdBasedList<DressLevelInfo> DressLevelTable;

    public static IdBasedList<ReportClickEventInfo> ReportClickEventTable;
    /// <summary>
    /// 国家区号表
    /// </summary>
    public static IdBasedList<CountryCodeTableInfo> CountryCodeTable;

    /// <summary>
    /// Scans LotteryTable in order and returns the first row whose item id and count both match, or
    /// null. The same item with two different counts therefore counts as two distinct rows.
    /// </summary>
    public static LotteryItem GetLotteryItem(int itemID,int itemCount)
    {
        for(int i=0;i<LotteryTable.Count;i++)
        {
            if(LotteryTable[i].ItemID == itemID && LotteryTable[i].ItemCount == itemCount)
            {
                return LotteryTable[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Casts the play mode to an int and uses it as the row id. A null from Get yields an empty
    /// string rather than an exception.
    /// </summary>
    public static string GetPlayModeName(GameMessages.GamePlayMode mode)
    {
        PlayModeInfo playMode = PlayModeTable.Get((int)mode);
        if(playMode != null)
        {
            return playMode.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Uses the same id lookup as GetPlayModeName but returns Status, again falling back to an
    /// empty string.
    /// </summary>
    public static string GetPlayModeStatus(GameMessages.GamePlayMode mode)
    {
        PlayModeInfo playMode = PlayModeTable.Get((int)mode);
        if (playMode != null)
        {
            return playMode.Status;
        }
        return string.Empty;
    }

    /// <summary>
    /// The grade is first clamped by GetGradeMapping, and the mapping's GradeId then selects the
    /// GradeInfo row. The mapping is passed back through out, so callers also get its star and
    /// medal data. Null is returned when GradeTable has no row with that GradeId.
    /// </summary>
    public static GradeInfo GetGradeInfo(int grade,out GradeMappingInfo mapping)
    {
        mapping = GetGradeMapping(grade);
        return GradeTable.Get(mapping.GradeId);
    }

    /// <summary>
    /// Clamps gradeId into 1 to GradeTable.Count, which treats grade ids as running from 1 up to
    /// the table size. With 10 grades, 15 becomes 10 and 0 becomes 1. It then returns the first
    /// mapping row in table order with that GradeId, or null.
    /// </summary>
    public static GradeMappingInfo GetGradeMappingByGradeId(int gradeId)
    {
        gradeId = Mathf.Clamp(gradeId,1,GradeTable.Count);
        for (int i = 0; i < GradeMappingTable.Count;i++)
        {
            GradeMappingInfo info = GradeMappingTable[i];
            if (info.GradeId == gradeId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Clamps grade into 0 to the last mapping row's Id minus 1, then looks it up by id. With a
    /// last Id of 50, 80 becomes 49 and -3 becomes 0. GradeMappingTable must be non-empty, because
    /// Last is read before anything else.
    /// </summary>
    public static GradeMappingInfo GetGradeMapping(int grade)
    {
        grade = Mathf.Clamp(grade, 0, GradeMappingTable.Last.Id - 1);
        return GradeMappingTable.Get(grade);
    }

	/// <summary>
	/// Every row whose MinGrade is at or below the grade overwrites the result, so the last
	/// qualifying row in table order wins. If no row qualifies, the result is 1. With rows (0→1,
	/// 10→2, 20→3) in that order, grade 15 gives 2 and grade 25 gives 3.
	/// </summary>
	public static int GetGradeMappingBattleRoyaleLevelUpRank(int grade)
	{
		int upValue = 1;
		for (int i = 0;i < GradeMappingBattleRoyaleTable.Count;i ++)
		{
			if (GradeMappingBattleRoyaleTable[i].MinGrade <= grade)
				upValue = GradeMappingBattleRoyaleTable[i].LevelUpMedalCount;
		}
		return upValue;
	}

    /// <summary>
    /// 根据itemID 概率道具信息
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public static RandomShopInfo GetRandomShopInfo(int itemID)
    {
        // Matches on ItemId, not on the row Id, and returns the first match or null.
        for (int i = 0;i < RandomShopTable.Count;i++)
        {
            if(RandomShopTable[i].ItemId == itemID)
            {
                return RandomShopTable[i];
            }
        }

        return null;
    }

    public static List<BoxInfo> GetBoxListByType(GameMessages.BoxType type)
    {
        // Passes a BoxType match to the table's FindAll and returns what it gives back.
        List<BoxInfo> tmpList = BoxTable.FindAll(obj => obj.BoxType == type);
        return tmpList;
    }

    public static List<GoodsInfo> GetGoodsBy(GameMessages.ModuleType moduleType)
    {
        // Each call returns a new list, in table order, which is empty when nothing matches.
        // Callers may change it without affecting GoodsTable.
        var retList = new List<GoodsInfo>();
        for (int i = 0; i < GoodsTable.Count; i++ )
        {
            if (GoodsTable[i].ModuleType == moduleType)
                retList.Add(GoodsTable[i]);
        }
        return retList;
    }

    public static ResourcePrefabInfo GetResourcePrefabInfo(GameMessages.OpenModuleType type)
    {
        // Returns the first row with the given module type, or null. Rows later in the table that
        // share the type are never reached.
        for (int i = 0; i < ResourcePrefabs.Count; i++)
        {
            if (ResourcePrefabs[i].ModuleType == type)
            {
                return ResourcePrefabs[i];
            }
        }
        return null;
    }

    public static List<ResourcePrefabInfo> GetPreladPrefabList()
    {
        // Collects every row not flagged DontPreload, in table order, into a new list.
        List<ResourcePrefabInfo> list = new List<ResourcePrefabInfo>();
        for (int i = 0; i < ResourcePrefabs.Count; i++)
        {
            if (!ResourcePrefabs[i].DontPreload)
            {
                list.Add(ResourcePrefabs[i]);
            }
        }
        return list;
    }
    
    public static StoreItem GetComposeStoreItemBySkinID(int skinID)
    {
        for (int i = 0; i < StoreTable.Count; i++)
		{
			StoreItem item = StoreTable[i];
			// getType is read only on rows whose skinID matches, because && stops early, and it
			// must be non-null there. The comparison with "Compose" is exact and case-sensitive.
			if (item.skinID == skinID && item.getType.Equals("Compose"))
			{
				return item;
			}
		}
        return null;
    }

    public static List<HeadBoxTableInfo> GetAllHeadBoxList()
    {
        // Keeps rows whose Platform is 0 or 2 and leaves out all other values. Each call returns a
        // new list.
        var arr = new List<HeadBoxTableInfo>();
        foreach (var headBoxInfo in m_HeadBoxTable)
        {
            if(headBoxInfo.Platform == 0 || headBoxInfo.Platform == 2)
            {
                arr.Add(headBoxInfo);
            }
        }
        return arr;
    }
    /// <summary>
    /// 获取所以原生头像框
    /// </summary>
    /// <returns>The all bubble box list.</returns>
    public static List<BubbleBoxInfo> GetAllBubbleBoxList()
    {
        // Applies the same Platform filter, 0 or 2, as GetAllHeadBoxList, but to BubbleBoxTable.
        var arr = new List<BubbleBoxInfo>();
        foreach (var bubbleBoxInfo in BubbleBoxTable)
        {
            if(bubbleBoxInfo.Platform == 0 || bubbleBoxInfo.Platform == 2)
            {
                arr.Add(bubbleBoxInfo);
            }
        }
        return arr;
    }

    public static DropItem GetDropItemByTypeID(int typeID)
    {
        // Matches on TypeId, not on the row Id, so the first row in the table with that TypeId is
        // the one returned.
        return DropItemTable.Find(p => p.TypeId == typeID);
    }
}
