/*
 * Debug messages: rectangle and sphere gizmo lists to draw, a stats string and a free text string.
 * Each uses the binary protocol under its own message id.
 */
using System;
using LightNet;
using UnityEngine;

namespace GameMessages
{
    /// <summary>
    /// 要求客户端绘制指定Gizmos
    // 服务器发来的Rect来手动绘制GIZMOS
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_DEBUG_GIZMOSRECT)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcDebugGizmosRect : CmdOrRpc
    {
        /// <summary>
        /// A single rectType applies to every rectangle in this message.
        /// </summary>
        public byte rectType;
        public GizmoRectInfo[] gizmos;
    }

    // 服务器发来的Sphere来手动绘制GIZMOS
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_DEBUG_GIZMOSSPHERE)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcDebugGizmosSphere : CmdOrRpc
    {
        public GizmoSphereInfo[] gizmos;
    }

    /// <summary>
    /// Carries one stats string, with no further structure.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_DEBUG_STAT)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcDebugStat : CmdOrRpc
    {
        public string stat;
    }

    /// <summary>
    /// Its class name differs from the RPC_DEBUG_INFO message id it carries.
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.RPC_DEBUG_INFO)]
    [Protocal(ProtocalKind.Binary)]     // use custom tcp protocal
    public class RpcCustomInfo : CmdOrRpc
    {
        public string szContent;
    }
}
