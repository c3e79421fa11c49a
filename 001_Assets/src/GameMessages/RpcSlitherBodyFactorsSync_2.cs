/*
 * Body factor sync for slithers, derived from UdpCmdOrRpc rather than CmdOrRpc.
 */
using LightNet;
using System;

namespace GameMessages
{
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_SLITHER_BODYFACTORSSYNC_2)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcSlitherBodyFactorsSync_2 : UdpCmdOrRpc
    {
        [ArrayCountUseByte]
        public SlitherBodyFactorsInfo_2[] slithers;
    }
}
