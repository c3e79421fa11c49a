/*
 * Binary message that carries compressed base body state for several slithers; the array count is
 * marked ArrayCountUseByte.
 */
using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 蛇身体基础信息同步
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SLITHER_BODYBASESYNC_2)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcSlitherBodyBaseSync_2 : CmdOrRpc
    {
        [ArrayCountUseByte]
        public SlitherBodyBaseInfoCompressed_2[] slithers;
    }
}
