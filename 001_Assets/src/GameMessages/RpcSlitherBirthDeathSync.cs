/*
 * Binary message that carries a batch of slither birth and death entries, its array count marked
 * ArrayCountUseByte.
 */
using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 蛇类生成/消亡
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SLITHER_BIRTHDEATH)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcSlitherBirthDeathSync : CmdOrRpc
    {
        [ArrayCountUseByte]
        public SlitherBirthDeathInfo[] slithers;
    }
}
