// Stand-in for the XLua runtime: the Lua C API that the generated wraps call (grown by the XLua issue).
namespace XLua.LuaDLL
{
	public static partial class Lua
	{
	}
}
