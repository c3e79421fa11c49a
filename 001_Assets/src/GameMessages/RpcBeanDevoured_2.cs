using System;
using LightNet;
using UnityEngine;

namespace GameMessages
{
    /// <summary>
    /// Server bean devoured to client
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_BEAN_DEVOURED_2)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcBeanDevoured_2 : CmdOrRpc
    {
        /// <summary>
        /// the kill bid
        /// </summary>
        public bool kill;              //是否击杀

        /// <summary>
        /// The bean id list to be devoured
        /// </summary>
        [ArrayCountUseByte]
        public BeanDevouredInfo[] beans;
    }
}
