/*
 * Binary message that lists newly spawned small beans alongside groups of beans spawned by width.
 */
using System;
using LightNet;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_BEAN_SPAWNED_BY_WIDTH)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcBeanSpawnedByWidth : CmdOrRpc
    {
        public BeanInfo[] beans;
        public BeanInfoByWidth[] beansByWidth;
    }
}
