using System;
using LightNet;
using UnityEngine;

namespace GameMessages
{
    /// <summary>
    /// Server bean refresh to client
    /// If it's the small beans, they are refreshed with beans parameter
    /// If it's the big beans, they are refreshed with beansByWidth parameter
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_BEAN_REFRESH_BY_WIDTH)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    [Discardable]
    public class RpcBeanRefreshByWidth : CmdOrRpc
    {
        /// <summary>
        /// Small beans and glowing beans arrive in separate lists, and either list may be empty.
        /// </summary>
        public BeanInfo[] beans;//小豆列表
        /// <summary>
        /// Each BeanInfoByWidth groups beans that share one width value.
        /// </summary>
        public BeanInfoByWidth[] beansByWidth;//亮豆列表
    }
}
