/*
 * Binary message that carries union id and name pairs, sent under the Union_Info_Sync message id.
 */
using System;
using LightNet;

namespace GameMessages
{
    /// <summary>
    /// 公会信息
    /// </summary>
    [Serializable]
    [MessageID((ushort)GameMessageID.Union_Info_Sync)]
    [Protocal(ProtocalKind.Binary)]
    public class UnionMatchInitUnionName : CmdOrRpc
    {
        /// <summary>
        /// Each entry pairs an integer id with a display name.
        /// </summary>
        public UnionName[] names;
    }

    /// <summary>
    /// 公会信息
    /// </summary>
    [Serializable]
    public class UnionName
    {
        public int id;
        public string name;
    }
}
