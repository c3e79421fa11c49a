/*
 * Configuration interface that lists types for each Lua and C# call direction, plus blacklist
 * entries.
 */
using System.Collections.Generic;
using System;

namespace XLua
{
	public interface GenConfig
	{
		List<Type> LuaCallCSharp { get; }

		List<Type> CSharpCallLua { get; }

		List<List<string>> BlackList { get; }
	}
}
