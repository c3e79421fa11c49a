using System;
using LightNet;

namespace GameMessages
{
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Pong)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcPong : CmdOrRpc
    {
        public int i;
    }

    /// <summary>
    /// 通用游戏结束
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_GameOver)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcGameOver : CmdOrRpc
    {
        /// <summary>
        /// Uses the same MedalCurInfo array that RpcMedalInfo carries by itself.
        /// </summary>
        public MedalCurInfo[] medalCurInfos;
        public NameInfo[] allNameInfos;
    }

    /// <summary>
    /// 神算子排行榜信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_WitnessTotal)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    [Discardable]
    public class RpcWitnessTotal : CmdOrRpc
    {
        public int num;//玩家ID
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_WitnessMy)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    [Discardable]
    public class RpcWitnessMy : CmdOrRpc
    {
        public int num;//玩家神算子数目
    }

    /// <summary>
    /// Holds four separate rank entries, one per category, rather than an array.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SelfRank)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcGameOverSelfRank : CmdOrRpc
    {
        public PlayerSummaryRankInfo lengthRank;                //长度排名
        public PlayerSummaryRankInfo killRank;                  //击杀排名
        public PlayerSummaryRankInfo eatRank;                   //吃豆排名
        public PlayerSummaryRankInfo destroyRank;               //吃豆子排名
    }

    //应该给新出生的蛇给神算子
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Witness_NewAdd)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcWitnessNewAdd : CmdOrRpc
    {
        /// <summary>
        /// Carries the newborn snake's id and name only.
        /// </summary>
        public uint id;
        public string name;
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Witness_Words)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcWitnessWords : CmdOrRpc
    {
        public uint type;   //略过1
        public uint id;     //玩家ID
        public string name; //略过2  server无须同步
        public int wordID;  //略过3 server无须同步
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SYSINFO_WORDS)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcSysInfoWords : CmdOrRpc
    {
        public int type;            // 系统消息的类型，确定方式等（完全免费费）
        public uint playerID;       // 消息相关的玩家ID（目前猩猩币购买）
        public string name;
        public int wordID;
        public string[] paramList; // 通知的具体内容
    }

    //语音传输
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_VoiceData)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcVoiceData : CmdVoiceChat
    {  
    }

    /// <summary>
    /// 用户接受/拒绝一会的请求
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_WantVoiceChat)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcWantVoiceChat : CmdOrRpc
    {
        public bool isAllow;
    }

    /// <summary>
    /// SERVER->CLIENT
    /// 同步游戏语音在线状态(仅限在线人员)
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_VOICECHAT_STATUS)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcVoiceChatStatus : CmdOrRpc
    {
        public uint roldID; //玩家编号
    }

    /// <summary>
    /// CLIENT->PERVER
    /// 游戏内udp通道确认
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SLITHER_LOGINUDP_TEST)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcLoginUdpConfirmed : UdpCmdOrRpc
    { }

    /// <summary>
    /// 击杀者
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Killer)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcKiller : CmdOrRpc
    {
        public uint killer; //击杀者
        public byte type;// 0 picojaws 1 area
    }

    /// <summary>
    /// 神算子弹幕接口
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Custom_Witness_Words)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcCustomWitnessWords : CmdOrRpc
    {
        public uint id; //玩家ID
        public string name;
        public string words; // JSON
    }

//----团队相关---------------------------------------

    /// <summary>
    /// 团队排名信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.rpc_teamGameOverRank)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTeamGameOverRank : CmdOrRpc
    {
        public TeamSummaryRankInfo[] ranks;
    }

    /// <summary>
    /// 团队结算奖励信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.rpc_teamGameOverSummary)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTeamGameOverSummary : CmdOrRpc
    {
        /// <summary>
        /// Stored as a byte, so it can range from 0 to 255.
        /// </summary>
        public byte rank;   //队伍排名
        public TeamContributionInfo[] teamInfos;
    }

//-----------------------------------

    /// <summary>
    /// 比赛赛排名信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.rpc_matchGameOverSummary)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcMatchGameOverSummary : CmdOrRpc
    {
        /// <summary>
        /// self is sent apart from ranks, so the player's own entry does not depend on being in the
        /// list.
        /// </summary>
        public MatchSummaryRankInfo self;//比赛赛自己的结算排名
        public MatchSummaryRankInfo[] ranks;
        
    }


    /// <summary>
    /// 勋章
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.Rpc_MedalInfo)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcMedalInfo : CmdOrRpc
    {
        public MedalCurInfo[] medalCurInfos;
    }

    /// <summary>
    /// 联赛队长阵亡同步
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_TeamCaptainDeathSync)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTeamCaptainDeathSync : CmdOrRpc
    {
        public uint id;
        /// <summary>
        /// A Vector2 with no pack attribute, unlike the compressed snake positions.
        /// </summary>
        public UnityEngine.Vector2 head;
        public uint killerRoleID;
        public int killerTeamOrder;
        public int teamOrder;
    }

    /// <summary>
    /// 飞豆同步
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.FlyBeans_SYNC)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    [Discardable]
    public class RpcFlyBeansSync : UdpCmdOrRpc
    {
        /// <summary>
        /// Sent over UDP and marked Discardable.
        /// </summary>
        public FlyBeanInfo[] flybeans;
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.FlyBeans_Devoured)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcFlyBeanDevoured : CmdOrRpc
    {
        public uint flyBeanID;
        public uint slitherID;
        public byte flyBeanType;
        /// <summary>
        /// A short, so it ranges from -32768 to 32767.
        /// </summary>
        public short duration;
    }

    // 指令系统
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_TeamCommandSync)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTeamCommandSync : CmdOrRpc
    {
        public int cmdID;
        public uint fromID;
        /// <summary>
        /// An int, while fromID is a uint.
        /// </summary>
        public int to;
        /// <summary>
        /// An int timestamp, in the same form as the other timestamps in these messages.
        /// </summary>
        public int cdTimestamp;
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.Rpc_JackpotGameOverSummary)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcJackpotGameOverSummary : CmdOrRpc
    {
        public JackpotSummaryRankInfo[] ranks;
        /// <summary>
        /// An int whose zero value is documented as normal.
        /// </summary>
        public int jackpotLevel;//0:正常，1：场次，大于1普通场次

    }

    /*******************幸运值的Rpc协议
    *
    */

    [Serializable]
    [MessageID((ushort)GameMessageID.LUCKY_VALUE_INIT)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTalentedSkillInit: CmdOrRpc
    {
        /// <summary>
        /// Sent as two arrays rather than as pairs. Nothing in this type ties their lengths
        /// together.
        /// </summary>
        public uint[] roleID;
        public uint[] talentedSkillsID;

        
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.LUCKY_VALUE_SYNC)]
     [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
     public  class RpcTalentedSkillSync : CmdOrRpc
    {
        public TalentedSkillInfo[] skills;
    }

    [Serializable]
    public class TalentedSkillInfo
    {
        public uint id;
        /// <summary>
        /// The valid range is 0 to 200, but a byte can hold up to 255.
        /// </summary>
        public byte progress; //0 ~ 200
        public ushort remainCount;//剩余次数
        public short duration;//剩余时间
        /// <summary>
        /// The raw byte is sent, and State casts it to TalentedSkillState.
        /// </summary>
        public byte state; //TalentedSkillState 状态枚举  0 idle 1 start painting 2 painting 3 ready to use 4 using

        public TalentedSkillState State
        {
            get
            {
                // The cast is unchecked. A byte with no matching member still produces an enum
                // holding that raw value.
                return (TalentedSkillState)state;
            }
        }

        public float progressPercent
        {
            get
            {
                // Example: a progress of 50 gives 0.25, 200 gives 1, and 255 is clamped to 1.
                return UnityEngine.Mathf.Clamp(progress / 200f, 0f, 1f);
            }
        }

        public override string ToString()
        {
            // Prints the State name rather than the raw byte.
            return string.Format("[id = {0} , pro = {1} , remainCount = {2} , duration = {3} , state = {4} ]", id, progress, remainCount, duration, State.ToString());
        }
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.LUCKY_VALUE_SETOFF)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcTalentedSkillSetOff : CmdOrRpc
    {
        /// <summary>
        /// Several skills can be released in one message.
        /// </summary>
        public uint[] skillIDs;//要释放的技能ID
    }

//--------------------------------------------------

    [Serializable]
    [MessageID((ushort)GameMessageID.Rpc_JackpotRankInit)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    [Discardable]
    public class RpcJackpotRankInit : CmdOrRpc
    {
        public RankInitInfo[] ranks;
    }

    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_Killed)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcKilled : CmdOrRpc
    {
        public uint killed;//被击杀者
        public uint award;//触发者
        /// <summary>
        /// Sent with the killed and award ids, which are both uint.
        /// </summary>
        public bool isreversal;//是否触发反转
    }

    [Serializable]
    public class RankInitInfo
    {
        public uint roleID;
        public string accountName;
        /// <summary>
        /// The only double field in these messages.
        /// </summary>
        public double sugarBean;

    }

    //包含额外的数据 礼物id，数量。
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_WITNESSWORDSGIFT)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcWitnessWordsGift : RpcWitnessWords
    {
        /// <summary>
        /// These are added on top of the type, id, name and wordID fields inherited from
        /// RpcWitnessWords.
        /// </summary>
        public int giftID;
        public int cnt;
    }
}
