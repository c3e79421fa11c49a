// Stand-in for the XLua runtime: finds the translator of a Lua state (or of a coroutine running in it).
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class ObjectTranslatorPool
	{
		public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

		Dictionary<IntPtr, ObjectTranslator> m_Translators = new Dictionary<IntPtr, ObjectTranslator>();

		public void Add(IntPtr L, ObjectTranslator translator)
		{
			lock (m_Translators)
			{
				m_Translators[L] = translator;
			}
		}

		public void Remove(IntPtr L)
		{
			lock (m_Translators)
			{
				m_Translators.Remove(L);
			}
		}

		public ObjectTranslator Find(IntPtr L)
		{
			ObjectTranslator translator;
			lock (m_Translators)
			{
				if (m_Translators.TryGetValue(L, out translator))
				{
					return translator;
				}
			}
			LuaAPI.lua_rawgeti(L, LuaAPI.LUA_REGISTRYINDEX, LuaAPI.LUA_RIDX_MAINTHREAD);
			IntPtr main = LuaAPI.lua_tothread(L, -1);
			LuaAPI.lua_pop(L, 1);
			lock (m_Translators)
			{
				m_Translators.TryGetValue(main, out translator);
			}
			return translator;
		}
	}
}
