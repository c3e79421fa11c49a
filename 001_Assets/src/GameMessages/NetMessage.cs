/*
 * Wire-format definitions for the game's network messages, grouped into shared data records,
 * client-to-server commands (Cmd*) and server-to-client messages (Rpc*). Each message class
 * derives from CmdOrRpc or UdpCmdOrRpc and carries a numeric MessageID. Most also carry
 * Protocal(ProtocalKind.Binary), some are marked Discardable, and many fields carry PackFloatAs*
 * attributes with a numeric argument. Apart from NameInfo.Copy the classes are only public fields,
 * so their field types and attributes form the contract shared with whatever encodes and decodes
 * them. GameNetBehaviour declares a handler for each received type.
 */
using System;
using UnityEngine;

using LightNet;

namespace GameMessages
{
    #region Common Structure
    /// <summary>
    /// A bean record holding a 16-bit id, a position and a value. Because the id is UInt16, bean
    /// ids run from 0 to 65535. This matches the UInt16 beanIDs arrays in BeanFromSlitherInfo and
    /// RpcBeanDevoured, so a wider id type would have to change in all three places together.
    /// </summary>
    [System.Serializable]
    public class BeanInfo
    {
        public UInt16 id;
        /// <summary>
        /// Position and value use different PackFloatAsUInt16 arguments, 200 and 10. These
        /// arguments are part of the message contract, so changing one changes how the field
        /// travels for both ends.
        /// </summary>
        [PackFloatAsUInt16(200f)]public Vector2 pos;
        [PackFloatAsUInt16(10f)] public float value;
    }
    /// <summary>
    /// One skinID is shared by the whole beanIDs array, so every bean listed in a single record
    /// carries the same skin.
    /// </summary>
    [System.Serializable]
    public class BeanFromSlitherInfo
    {
        public Int32 skinID;
        public UInt16[] beanIDs;
    }
    [System.Serializable]
    public class ClothAction
    {
        public uint roleID;
        public Int32 action;
        public Int32 loop;
    }

    #region Flybean
    /// <summary>
    /// Unlike BeanInfo, a fly bean has a UInt32 id, so fly bean ids are not limited to 16 bits. It
    /// also has a one-byte type, an Int16 duration, and a speed that uses PackFloatAsInt16 rather
    /// than the unsigned form used for pos.
    /// </summary>
    [System.Serializable]
    public class FlyBeanInfo
    {
        public UInt32 id;
        public Byte type;

        [PackFloatAsUInt16(200f)]
        public Vector2 pos;

        [PackFloatAsInt16(10f)]
        public Vector2 speed;

        public Int16 duration;//=> step
    }

    /// <summary>
    /// Adds only fromID to FlyBeanInfo. RpcFlyBeansExtraSync sends arrays of this subtype, so each
    /// of those records carries every FlyBeanInfo field plus fromID.
    /// </summary>
    [System.Serializable]
    public class FlyBeanInfoExtra : FlyBeanInfo
    {
        public uint fromID;
    }
    #endregion

    #region Slither
    /// <summary>
    /// Head state for one slither. Among its fields, length is the only one declared without a
    /// packing attribute, while speed, head and width each have one with its own argument.
    /// </summary>
    [System.Serializable]
    public class SlitherHeadInfo
    {
        public UInt32 id;
        [PackFloatAsInt16(10f)]
        public Vector2 speed;

        [PackFloatAsUInt16(200f)]
        public Vector2 head;
        public float length;

        [PackFloatAsUInt16(20f)]
        public float width;
    }

    [System.Serializable]
    public class SlitherBodyInfo
    {
        public UInt32 id;
        [PackFloatAsUInt16(200f)]
        public Vector2[] points;
    }
    
    /// <summary>
    /// Sent as the single playerInfo object of RpcPlayerInfoSync, not as an array.
    /// </summary>
    [System.Serializable]
    public class SlitherPlayerInfo
    {
        //玩家排名
        public UInt16 playerRank;
        //当前击杀数
        public Int16 continueKillCount;
        //击杀累计
        public Int16 totalKillCount;
        //分数
        public float score;
    }
    [System.Serializable]
    public class SlitherBodyBaseInfo
    {
        public UInt32 id;
        [PackFloatAsUInt16NoScale]
        public Vector2[] points;
    }
    /// <summary>
    /// The body record that RpcSlitherBodyBaseSync actually sends. head and headLen use the
    /// unsigned and signed 16-bit NoScale packing attributes, while each entry of points uses the
    /// 8-bit NoScale one.
    /// </summary>
    [System.Serializable]
    public class SlitherBodyBaseInfoCompressed
    {
        public UInt32 id;
        [PackFloatAsUInt16NoScale]
        public Vector2 head;
        [PackFloatAsInt16NoScale]
        public Vector2 headLen;
        [PackFloatAsInt8NoScale]
        public Vector2[] points;
    }
    /// <summary>
    /// Holds two arrays per slither, heads and pointsCounts. Nothing in this class ties their
    /// lengths together, so any pairing between entries depends on the code that fills and reads
    /// them.
    /// </summary>
    [System.Serializable]
    public class SlitherBodyFactorsInfo
    {
        public UInt32 id;
        [PackFloatAsUInt16NoScale]
        public Vector2[] heads;
        public UInt16[] pointsCounts;
    }
    #endregion

    /// <summary>
    /// Minimap entry. Unlike SlitherHeadInfo, its head has no packing attribute, and it carries a
    /// kill count instead of speed or size.
    /// </summary>
    [System.Serializable]
    public class MiniSlitherInfo
    {
        public UInt32 id;
        public Vector2 head;
        public Int16 totalKill;
    }
    /// <summary>
    /// Minimap fly bean, carried in RpcMiniMapSync.flyBeans. It adds a team order id to the id and
    /// type found in FlyBeanInfo.
    /// </summary>
    [System.Serializable]
    public class MiniFlyBeanInfo
    {
        public UInt32 id;
        public Byte type;

        public Int32 teamOrderId;

        public Vector2 position;
    }
    /// <summary>
    /// One row of RpcRankSync.topRanks.
    /// </summary>
    [System.Serializable]
    public class RankInfo
    {
        public UInt32 id;
        public float score;
        public Int32 slitherNum;

        //双倍时间显示
        public UInt16 winningMultiplier;
    }
    /// <summary>
    /// Per-player identity and appearance data. It is embedded in MatchSummaryRankInfo,
    /// TeamSummaryRankInfo, JackpotSummaryRankInfo, TeamPersonInfo, RpcBattleRoyaleOver and
    /// RpcReSpawn, and sent in arrays by RpcNameSync.
    /// </summary>
    [System.Serializable]
    public class NameInfo
    {
        public UInt32 id;
        public string name;
        public bool npc;
        public Int32 teamOrderID;
        public Int32 skinID;
        public Int32 hangWidgetID;
        public Int32 decorationID;
        public Int32 tailPipeID;
        public Int32 wingsID;

        public string teamName;
        public PlayerPublicInfo publicInfo;
        public PropsInfo[] propsInfo;

        /// <summary>
        /// Builds a new NameInfo and assigns all twelve fields one by one. The copy is shallow:
        /// both instances point to the same propsInfo array, so changing an element through one is
        /// seen through the other, and publicInfo is assigned as is. A field added to the class is
        /// left at its default in copies unless an assignment is added here.
        /// </summary>
        public NameInfo Copy()
        {
            NameInfo info = new NameInfo();
            info.id = id;
            info.name = name;
            info.npc = npc;
            info.teamOrderID = teamOrderID;
            info.skinID = skinID;
            info.hangWidgetID = hangWidgetID;
            info.decorationID = decorationID;
            info.teamName = teamName;
            info.publicInfo = publicInfo;
            info.propsInfo = propsInfo;
            info.tailPipeID = tailPipeID;
            info.wingsID = wingsID;	

            return info;
        }
    }
    [System.Serializable]
    public class TeamInfo
    {
        public Int32 teamOrderID;
        public string name;
    }

    [System.Serializable]
    public class PlayerSummaryInfo
    {
        public float length;
        public float maxLengthHis;
        public Int32 totalKillCount;

        public UInt32 id;

        public byte[] cups;
        public byte[] ranks;
    }
    [System.Serializable]
    public class PlayerSummaryRankInfo
    {
        public float param;
        public uint id;
        public Int16 rank;
        public byte cup;
    }
    [System.Serializable]
    public class MatchSummaryRankInfo
    {
        public Int16 rank;
        public Int32 beans;
        public float length;
        public NameInfo nameInfo;
    }
    [System.Serializable]
    public class TeamSummaryRankInfo
    {
        public Int16 rank;
        public NameInfo nameInfo;
    }
    [System.Serializable]
    public class JackpotSummaryRankInfo
    {
        public Int16 rank;
        public NameInfo nameInfo;
        public Int32 baseChip;
        public Int32 multiplier;
        public Int32 sugarBean;
        public Int32 showTip;
    }
    [System.Serializable]
    public class TeamPersonInfo
    {
        public uint id;

        public float finalLength;
        public float killLength;

        public NameInfo nameInfo;
    }
    [System.Serializable]
    public class TeamContributionInfo
    {
        public uint id;

        public byte[] teamCup;
    }
    #endregion

    #region Debug.Gizmos
    [System.Serializable]
    public class GizmoSphereInfo
    {
        public Vector2 center;
        public float radius;
    }
    
    [System.Serializable]
    public class GizmoRectInfo
    {
        public Vector2 min;
        public Vector2 max;
    }
    #endregion

    /// <summary>
    /// Arrays of this record travel in NameInfo.propsInfo. Each entry holds a one-byte type, an
    /// Int32 timestamp and an Int16 duration.
    /// </summary>
    [System.Serializable]
    public class PropsInfo
    {
        //道具类型
        public byte type;
        //开始时间
        public Int32 endTimeStamp;
        //持续时间
        public Int16 duration;
    }

    #region C->S Cmd
    /// <summary>
    /// Login command, the largest client message. sugarInfoList, skillList, messSkillInfo and buffs
    /// are plain strings, so this class says nothing about their inner structure. Like CmdReSpawn,
    /// it has no Protocal attribute, unlike the 81xx commands.
    /// </summary>
    [MessageID(10001)][System.Serializable]
    public class CmdLogin : CmdOrRpc
    {
        public string version;
        public string gameAuthKey;
        public string name;
        public InGameSkinInfo inGameSkinInfo;
        public bool reconnect;
        public uint roleID;
        public uint time;
        public PlayerPublicInfo publicInfo;
        public UInt32 followID;

        //Task system
        public int join;

        public int room;

        public int playMode;

        public int roomGradeId;

        public bool useVoiceChat;
        public int teamOrderID;

        public JackpotInfo jackpotInfo;
        public string sugarInfoList;
        public string skillList;
        public string messSkillInfo;

        public string buffs;

        public string unionName;

        public int arenaWinCount;
        public int arenaLostCount;
        public int[] arenaTargetCups;

        //单人竞技
        public InGameCustomRoomInfo customRoomInfo;
    }
    /// <summary>
    /// Commands with no fields carry their meaning through message type and ID alone. This applies
    /// to this one, CmdSceneLoadComplete, CmdEndVoiceChat, CmdWantNameInfo and CmdWantMedalInfo.
    /// </summary>
    [MessageID(10002)]
    [System.Serializable]
    public class CmdReSpawn : CmdOrRpc
    {
    }
    /// <summary>
    /// The only message in this file without System.Serializable.
    /// </summary>
    [MessageID(8100)][Protocal(ProtocalKind.Binary)]
    public class CmdUdpState : CmdOrRpc
    {
        public bool useUdp;
    }
    /// <summary>
    /// One of two commands deriving from UdpCmdOrRpc; the other is CmdLoginUdp. Its targetDir uses
    /// a PackFloatAsInt16 argument of 1, much smaller than the 10 or 200 used on other vectors
    /// here.
    /// </summary>
    [MessageID(8101)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdTurn : UdpCmdOrRpc
    {
        [PackFloatAsInt16(1)]
        public Vector2 targetDir;
        public bool accelarating;
    }
    [MessageID(8103)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdPing : CmdOrRpc
    {
        public int i;
    }
    [MessageID(8104)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdPause : CmdOrRpc
    {
        public bool pause;
    }
    [MessageID(8105)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdSceneLoadComplete : CmdOrRpc
    {
    }
    /// <summary>
    /// killer and Dead are both UInt32, the same width as slither ids in SlitherHeadInfo.
    /// </summary>
    [MessageID(8106)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdDie : CmdOrRpc
    {
        public UInt32 killer;
        //client kill player slither cut line.
        public UInt32 Dead;
    }
    [MessageID(8107)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdSendWords : CmdOrRpc
    {
        public Int32 wordID;
    }
    /// <summary>
    /// Voice data goes out as byte[] chunks, each with an Int32 seq and an end flag. These fields
    /// let a run of these messages carry one stream rather than requiring a whole recording in one
    /// message.
    /// </summary>
    [MessageID(8108)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdVoiceChat : CmdOrRpc
    {
        public UInt32 id;
        public Int32 seq;
        public bool end;
        public byte[] data;
    }
    [MessageID(8109)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdWantVoiceChat : CmdOrRpc
    {
        public Int32 durationSec;
    }
    [MessageID(8110)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdEndVoiceChat : CmdOrRpc
    {
    }
    [MessageID(8111)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdLoginUdp : UdpCmdOrRpc
    {
        /// <summary>
        /// This initializer reads LocalPlayerDatabase.LoginInfo.roleID each time a CmdLoginUdp is
        /// constructed. An instance built before that value is set keeps whatever value was there
        /// at the time.
        /// </summary>
        public UInt32 roleID = LocalPlayerDatabase.LoginInfo.roleID;
    }
    [MessageID(8112)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdUseVoiceChat : CmdOrRpc
    {
        public bool use;
    }
    [MessageID(8113)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdSendCustomWords : CmdOrRpc
    {
        public string words;
    }
    [MessageID(8114)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdSwitchWitness : CmdOrRpc
    {
        public Int32 followID;
    }
    [MessageID(8115)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdWantNameInfo : CmdOrRpc
    {
    }
    [MessageID(8116)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdWantMedalInfo : CmdOrRpc
    {
    }

    [MessageID(8117)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdTeamCommand : CmdOrRpc
    {
        public Int32 cmdID;
        public Int32 teamOrderID;
    }

    [MessageID(8120)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdShieldBulletScreen : CmdOrRpc
    {
        public bool shield;
    }

    #endregion

    #region C->S Debug Cmd
    /// <summary>
    /// Debug command carrying a free-form string. Its ID 8901 sits apart from the 81xx gameplay
    /// commands.
    /// </summary>
    [MessageID(8901)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdDebug : CmdOrRpc
    {
        public string cmd;
    }
    #endregion

    #region C->S Line Cmd
	/// <summary>
	/// Carries its whole payload as one JSON string, just like RpcTransfers (9300) in the other
	/// direction.
	/// </summary>
	[MessageID(8300)][Protocal(ProtocalKind.Binary)]
	[System.Serializable]
	public class CmdTransfers : CmdOrRpc
	{
		public string json;
	}
    #endregion    

    #region C->S Skill Cmd
    /// <summary>
    /// The skill is sent as a bare Int32 id. RpcActiveSkillsSync reports the resulting list and
    /// whether the last use succeeded.
    /// </summary>
    [MessageID(8301)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdSendSkill : CmdOrRpc
    {
        public Int32 skillID;
    }
    #endregion   

    [MessageID(8050)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class CmdCustomInfo : CmdOrRpc
    {
        public string szContent;
    }

    #region S->C Rpc
    /// <summary>
    /// Describes a from circle and a to circle plus duration and delay floats. Like
    /// RpcSurvivalSync, RpcBattleRoyaleOver and RpcBattleRoyaleLength, it has no Protocal
    /// attribute.
    /// </summary>
    [MessageID(9310)]
    [System.Serializable]
    public class RpcProtectedAreaSync : CmdOrRpc
    {
        public Vector2 centerFrom;
        public float radiusFrom;

        public Vector2 centerTo;
        public float radiusTo;

        //endProtection
        public float duration;

        public float delay;
    }

    /// <summary>
    /// Text is sent as a wordID plus a string[] paramList rather than as a finished string.
    /// </summary>
    [MessageID(9311)]
    [System.Serializable]
    public class RpcSurvivalSync : CmdOrRpc
    {
        public Int32 count;
        public Int32 wordID;
        public string[] paramList;
    }


    [MessageID(9312)]
    [System.Serializable]
    public class RpcBattleRoyaleOver : CmdOrRpc
    {
        public UInt16 rank;
        public Int32 kill;
        public Int32 score;

        public NameInfo nameInfo;
    }

    [MessageID(9313)]
    [System.Serializable]
    public class RpcBattleRoyaleLength : CmdOrRpc
    {
        public Int32 length;
    }

    /// <summary>
    /// RpcAirDropArea and RpcAirDrop, unlike their neighbours 9310 to 9313, carry
    /// Protocal(ProtocalKind.Binary).
    /// </summary>
    [MessageID(9314)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcAirDropArea : CmdOrRpc
    {
        public Vector2 center;
        public float radius;

        //endProtection
        public float duration;
    }

    [MessageID(9315)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcAirDrop : CmdOrRpc
    {
        public Vector2 startPos;
        public Vector2 endPos;

        //endProtection
        public float duration;
    }


    /// <summary>
    /// The Rpc messages marked Discardable are this one, RpcSlitherHeadSync, RpcSlitherBodySync,
    /// RpcPlayerInfoSync, RpcBeanRefresh, RpcBeanFromSlitherRefresh, RpcRankSync and
    /// RpcMiniMapSync. The spawn, devour, initialize and game over messages are not marked.
    /// </summary>
    [MessageID(9301)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcFlyBeansExtraSync : UdpCmdOrRpc
    {
        public FlyBeanInfoExtra[] flybeans;
    }

    //发技能功能
    [MessageID(9302)]
    [System.Serializable]
    public class RpcActiveSkillsSync : CmdOrRpc
    {
        public Int32[] skillIDs;//技能ID列表(客户端发的技能ID)
        public float cdMax;//技能CD(技能的总CD)
        public bool lastSkillSuccess;//玩家是否使用技能成功
        public ushort maxSkillNum;
    }

    #region S->C Line Rpc
	[MessageID(9300)]
	[System.Serializable]
	public class RpcTransfers : CmdOrRpc
	{
		public string json;
	}
    #endregion  

    /// <summary>
    /// Its ID 20001 lies outside the 8xxx to 10xxx ranges used by every other message here.
    /// </summary>
    [MessageID(20001)]
    [System.Serializable]
    public class RpcInfoSync : CmdOrRpc
    {
        public string info;
        public Int32 repeatTimes;
        public Int32 intervalSec;
        public Int32 durationSec;
        public Int32 type;
    }
    /// <summary>
    /// Reports a single Int32 error code.
    /// </summary>
    [MessageID(8020)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcError : CmdOrRpc
    {
        public Int32 errorState;
    }

    #region Slither
    /// <summary>
    /// Derives from UdpCmdOrRpc, while RpcSlitherBodySync derives from CmdOrRpc, even though both
    /// are Discardable.
    /// </summary>
    [MessageID(9002)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcSlitherHeadSync : UdpCmdOrRpc
    {
        public SlitherHeadInfo[] slithers;
    }

    [MessageID(9003)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcSlitherBodySync : CmdOrRpc
    {
        public SlitherBodyInfo[] slithers;
    }
    /// <summary>
    /// Carries the compressed record type, not SlitherBodyBaseInfo.
    /// </summary>
    [MessageID(9103)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcSlitherBodyBaseSync : CmdOrRpc
    {
        public SlitherBodyBaseInfoCompressed[] slithers;
    }
    /// <summary>
    /// Unlike the base body sync, this derives from UdpCmdOrRpc, and it is not Discardable.
    /// </summary>
    [MessageID(9104)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcSlitherBodyFactorsSync : UdpCmdOrRpc
    {
        public SlitherBodyFactorsInfo[] slithers;
    }
    [MessageID(9105)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcPlayerInfoSync : UdpCmdOrRpc
    {
        public SlitherPlayerInfo playerInfo;        
    }
    #endregion    

    #region Bean
    /// <summary>
    /// Refresh (9004) is Discardable and Spawned (9005) is not, even though both carry the same
    /// BeanInfo array. The from-slither pair, 9006 and 9007, splits the same way.
    /// </summary>
    [MessageID(9004)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcBeanRefresh : CmdOrRpc
    {
        public BeanInfo[] beans;
    }

    [MessageID(9005)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcBeanSpawned : CmdOrRpc
    {
        public BeanInfo[] beans;
    }

    [MessageID(9006)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcBeanFromSlitherRefresh : CmdOrRpc
    {
        public BeanFromSlitherInfo[] beans;
    }

    //蛇身上掉出的花生豆
    [MessageID(9007)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcBeanFromSlitherSpawned : CmdOrRpc
    {
        public BeanFromSlitherInfo[] beans;
    }

    //ClearBean
    [MessageID(9008)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcBeanDevoured : CmdOrRpc
    {
        /// <summary>
        /// The single kill flag applies to the whole message. beanIDs are 16-bit like BeanInfo.id
        /// and slitherIDs are 32-bit like SlitherHeadInfo.id, and nothing here ties the lengths of
        /// the two arrays together.
        /// </summary>
        public bool kill;
        public UInt16[] beanIDs;
        public UInt32[] slitherIDs;
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Times are Int32 and distances and frameStep are floats. As in CmdLogin, playMode is an
    /// integer.
    /// </summary>
    [MessageID(9009)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcSceneInitialize : CmdOrRpc
    {
        public float sceneRadius;
        public Int32 timeTotal;
        public Int32 timeLeft;
        public Int32 doubleTimeFromStart;
        public Int32 bossFromStart;
        public float collisionDistance;
        public Int32 playMode;
        public float frameStep;
    }

    [MessageID(9010)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcNameSync : CmdOrRpc
    {
        public NameInfo[] names;
    }

    [MessageID(9011)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcReSpawn : CmdOrRpc
    {
        public UInt32 playerID;
        /// <summary>
        /// Sends the respawned player's full NameInfo along with its id and start position, so no
        /// separate RpcNameSync is needed for that player.
        /// </summary>
        public NameInfo playerNameInfo;
        public Vector2 initialPos;
    }

    [MessageID(9012)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcRankSync : CmdOrRpc
    {
        /// <summary>
        /// The topRanks array comes with totalPlayerNum as a separate count.
        /// </summary>
        public RankInfo[] topRanks;
        public Int32 totalPlayerNum;
    }
    #endregion

    #region GameOver
    [MessageID(9013)][Protocal(ProtocalKind.Binary)]
    [System.Serializable]
    public class RpcGameOverRanks : CmdOrRpc
    {
        /// <summary>
        /// One mvp summary plus four rank lists that all use PlayerSummaryRankInfo.
        /// </summary>
        public PlayerSummaryInfo mvp;

        public PlayerSummaryRankInfo[] lengthRanks;
        public PlayerSummaryRankInfo[] killRanks;
        public PlayerSummaryRankInfo[] eatRanks;
        public PlayerSummaryRankInfo[] destroyRanks;
    }
    #endregion

    [MessageID(9014)][Protocal(ProtocalKind.Binary)]
    [Discardable]
    [System.Serializable]
    public class RpcMiniMapSync : CmdOrRpc
    {
        /// <summary>
        /// Minimap slithers arrive as one general array plus separate red, green, yellow and NPC
        /// arrays, and fly beans in their own array. Each array is independent and may be empty or
        /// null on its own.
        /// </summary>
        public MiniSlitherInfo[] slithers;

        public MiniSlitherInfo[] slithersRed;
        public MiniSlitherInfo[] slithersGreen;
        public MiniSlitherInfo[] slithersYellow;
        public MiniSlitherInfo[] slithersNpc;
        public MiniFlyBeanInfo[] flyBeans;        
    }     

#endregion
}
