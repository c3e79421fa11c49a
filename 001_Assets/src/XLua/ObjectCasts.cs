/*
 * Delegate shapes for casting or checking the item at an index through a native pointer.
 */
using System;

namespace XLua
{
    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(IntPtr L, int idx);
}
