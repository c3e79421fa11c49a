/*
 * Binary message that carries win and loss counts and the target cups; its id is CmdGetPlayerInfo.
 */
using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.CmdGetPlayerInfo)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcSingleArenaPlayerInfo : CmdOrRpc
    {
        public int winCount;    //胜利场次
        public int lostCount;   //失败场次
        public int[] targetCups;//小目标杯赛
    }
}
