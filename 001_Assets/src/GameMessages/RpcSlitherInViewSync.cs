/*
 * Binary message that carries the ids of slithers currently in view, as a plain uint array.
 */
using LightNet;
using System;

namespace GameMessages
{
    /// <summary>
    /// 广播可视野内蛇ID(包括食饵蛇)接收端需要与之前的蛇ID进行比较,存在则忽略
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SLITHER_INVIEWSYNC)]
    [Protocal(ProtocalKind.Binary)]
    public class RpcSlitherInViewSync : CmdOrRpc
    {
        public uint[] ids;  //可视类蛇ID
    }
}
