/*
 * Binary-protocol messages for jackpot matching. The client sends Cmd messages to enter matching,
 * keep a heartbeat and ask to cancel. The server answers with Rpc messages for match skills, a
 * successful match with partner details, a heartbeat, and a cancel or timeout result. Each
 * received Rpc type has a matching virtual handler on GameJackpotNetBehaviour.
 */
using UnityEngine;
using LightNet;
using System;
using Protocal;

namespace GameMessages
{
    // 服务器返回合作者信息
    [Serializable]
    public class PartnerInfo
    {
        public UInt32 roleID;
        public PlayerPublicInfo publicInfo;
        /// <summary>
        /// Same double type as sugarBean in CmdJackpotEnter.
        /// </summary>
        public double sugarBean;
    }

    // 进入头奖匹配(C to S)
    [Serializable]
    [MessageID((UInt16)PROTOCAL.CmdJackpotEnter)]
    [Protocal(ProtocalKind.Binary)]
    public class CmdJackpotEnter : CmdOrRpc
    {
        public Int32 areaID;
        public Int32 jackpotLevel;
        public UInt32 roleID;
        public PlayerPublicInfo info;
        public string authKey;
        public Int32 time;
        public double sugarBean;
        public Int32 jackpotTicket;
        public Int32 failTimes;           
    }

    // 头奖匹配客户端心跳
    [Serializable]
    [MessageID((UInt16)PROTOCAL.CmdJackpotHeartBeat)]
    [Protocal(ProtocalKind.Binary)]
    public class CmdJackpotHeartBeat : CmdOrRpc
    {

    }

    // 用户想取消
    [Serializable]
    [MessageID((UInt16)PROTOCAL.CmdJackpotWantCancel)]
    [Protocal(ProtocalKind.Binary)]
    public class CmdJackpotWantCancel : CmdOrRpc
    {

    }

    // 通知用户匹配中的技能
    [Serializable]
    [MessageID((UInt16)PROTOCAL.RpcJackpotSkill)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcJackpotSkill : CmdOrRpc
    {
        public Int32[] skillIDs;
        /// <summary>
        /// Match timestamps, Int32 like the time field sent in CmdJackpotEnter.
        /// </summary>
        public Int32 cancelableTimestamp;
        public Int32 startMatchTimestamp;
    }

    // 匹配成功
    [Serializable]
    [MessageID((UInt16)PROTOCAL.RpcJackpotMatchSuccess)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcJackpotMatchSuccess : CmdOrRpc
    {
        /// <summary>
        /// One entry per matched partner, each with role id, public info and sugarBean.
        /// </summary>
        public PartnerInfo[] partners;
    }

    // 匹配客户端心跳
    [Serializable]
    [MessageID((UInt16)PROTOCAL.RpcJackpotHeartBeat)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcJackpotHeartBeat : CmdOrRpc
    {       
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.RpcJackpotCancelled)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcJackpotCancelled : CmdOrRpc
    {
        public Int32 ret;  // RpcError.MatchJackpotCancelled/RpcError.MatchJackpotTimeout
    }
}
