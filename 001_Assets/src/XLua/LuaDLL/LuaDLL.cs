using System;

namespace XLua.LuaDLL
{
    /// <summary>
    /// If use wrap function pointer need define it as lua_CSFunction type and add UnityEngine.Scripting.Preserve attribute
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);
}
