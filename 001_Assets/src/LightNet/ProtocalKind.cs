using UnityEngine;

namespace LightNet
{
    /// <summary>
    ///  为了跟msgid区分 编号偏大
    /// </summary>
    public enum ProtocalKind
    {

        Json = 10352,

        /// <summary>
        /// Keep these values above every message id so the two can't collide.
        /// </summary>
        Binary = 10353
    }
}
