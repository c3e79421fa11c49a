// Stand-in for the XLua runtime: a Lua state where the generated wraps are reachable as CS.<Type>, and DoString runs a chunk in it.
using System;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class LuaEnv : IDisposable
	{
		const string INIT = @"
local import, write = ...
local reg = debug.getregistry()
local ERR = {}
local function check(...)
	if (...) == ERR then error((select(2, ...)), 2) end
	return ...
end
reg.xlua_err = ERR
reg.xlua_wrap = function(f) return function(...) return check(f(...)) end end
reg.xlua_objmeta = function(meta, methods, getters, setters, gc, tostr)
	meta.xlua_obj = true
	meta.__gc = gc
	meta.__tostring = tostr
	meta.__index = function(obj, k)
		local m = methods[k]
		if m ~= nil then return m end
		local g = getters[k]
		if g ~= nil then return g(obj) end
		return nil
	end
	meta.__newindex = function(obj, k, v)
		local s = setters[k]
		if s == nil then error('cannot set ' .. tostring(k), 2) end
		s(obj, v)
	end
end
reg.xlua_clsmeta = function(cls, meta, getters, setters)
	meta.__index = function(t, k)
		local g = getters[k]
		if g ~= nil then return g() end
		return nil
	end
	meta.__newindex = function(t, k, v)
		local s = setters[k]
		if s == nil then error('cannot set ' .. tostring(k), 2) end
		s(v)
	end
	setmetatable(cls, meta)
end
local function namespace(prefix)
	return setmetatable({}, {__index = function(t, k)
		local v = import(prefix .. k)
		if v == nil then v = namespace(prefix .. k .. '.') end
		rawset(t, k, v)
		return v
	end})
end
CS = namespace('')
print = function(...)
	local t = {}
	for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
	write(table.concat(t, '\t'))
end
";
		static readonly lua_CSFunction s_Import = Import;
		static readonly lua_CSFunction s_Write = Write;

		public IntPtr L;
		public ObjectTranslator translator;

		public LuaEnv()
		{
			L = LuaAPI.luaL_newstate();
			LuaAPI.luaL_openlibs(L);
			translator = new ObjectTranslator(L);
			ObjectTranslatorPool.Instance.Add(L, translator);
			LuaAPI.luaL_loadbuffer(L, INIT, "xlua_init");
			ObjectTranslator.PushCSFunction(L, s_Import);
			ObjectTranslator.PushCSFunction(L, s_Write);
			LuaAPI.lua_pcall(L, 2, 0, 0);
		}

		/// <summary>
		/// No environment table parameter here, unlike XLua's DoString, which also takes an
		/// optional LuaTable to run the chunk in.
		/// </summary>
		public object[] DoString(string chunk, string chunkName = "chunk")
		{
			int top = LuaAPI.lua_gettop(L);
			if (LuaAPI.luaL_loadbuffer(L, chunk, chunkName) != 0 || LuaAPI.lua_pcall(L, 0, LuaAPI.LUA_MULTRET, 0) != 0)
			{
				string message = LuaAPI.lua_tostring(L, -1);
				LuaAPI.lua_settop(L, top);
				throw new LuaException(message);
			}
			object[] results = new object[LuaAPI.lua_gettop(L) - top];
			for (int i = 0; i < results.Length; i++)
			{
				results[i] = translator.GetObject(L, top + 1 + i, typeof(object));
			}
			LuaAPI.lua_settop(L, top);
			return results;
		}

		public void Dispose()
		{
			if (L != IntPtr.Zero)
			{
				LuaAPI.lua_close(L);
				ObjectTranslatorPool.Instance.Remove(L);
				L = IntPtr.Zero;
			}
		}

		// CS.<name>: the class table a type's wrap registers, or nil (a namespace then).
		[MonoPInvokeCallback(typeof(lua_CSFunction))]
		static int Import(IntPtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				Type type = translator.FindType(LuaAPI.lua_tostring(L, 1));
				if (type == null || !translator.LoadWrap(L, type))
				{
					LuaAPI.lua_pushnil(L);
					return 1;
				}
				LuaAPI.lua_getref(L, "xlua_cls:" + type.FullName);
				return 1;
			}
			catch (Exception e)
			{
				LuaAPI.lua_pushnil(L);
				UnityEngine.Debug.LogError("import: " + e);
				return 1;
			}
		}

		// Lua's print, to the log as Debug.Log lines go.
		[MonoPInvokeCallback(typeof(lua_CSFunction))]
		static int Write(IntPtr L)
		{
			try
			{
				UnityEngine.Debug.Log(LuaAPI.lua_tostring(L, 1));
			}
			catch (Exception)
			{
			}
			return 0;
		}
	}
}
