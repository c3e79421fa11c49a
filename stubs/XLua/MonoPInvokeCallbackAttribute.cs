// Stand-in for the XLua runtime: marks the wraps' functions that Lua calls back (no effect outside IL2CPP).
using System;

namespace XLua
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
