// Stand-in for the XLua runtime: the register helpers the generated wraps call to build each class's tables.
// Begin*Register pushes four tables, which the *_IDX constants name relative to the top of the stack:
// an object's metatable, methods, getters and setters; a class's table, metatable, static getters and setters.
using System;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public static partial class Utils
	{
		public const int OBJ_META_IDX = -4;
		public const int METHOD_IDX = -3;
		public const int GETTER_IDX = -2;
		public const int SETTER_IDX = -1;
		public const int CLS_IDX = -4;
		public const int CLS_META_IDX = -3;
		public const int CLS_GETTER_IDX = -2;
		public const int CLS_SETTER_IDX = -1;

		public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
		{
			LuaAPI.lua_createtable(L, 0, meta_count);
			LuaAPI.lua_createtable(L, 0, method_count);
			LuaAPI.lua_createtable(L, 0, getter_count);
			LuaAPI.lua_createtable(L, 0, setter_count);
		}

		/// <summary>
		/// The indexer, base-type and array-indexer arguments are ignored here. A member not
		/// registered for this very type therefore reads as nil on its objects, while XLua chains
		/// these into the metatable's __index and __newindex.
		/// </summary>
		public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
		{
			translator.FinishMetatable(L, "xlua_meta:" + type.FullName);
		}

		public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
		{
			LuaAPI.lua_createtable(L, 0, class_field_count);
			LuaAPI.lua_createtable(L, 0, 3);
			if (creator != null)
			{
				LuaAPI.lua_pushstring(L, "__call");
				ObjectTranslator.PushWrappedFunction(L, creator);
				LuaAPI.lua_rawset(L, -3);
			}
			LuaAPI.lua_createtable(L, 0, static_getter_count);
			LuaAPI.lua_createtable(L, 0, static_setter_count);
		}

		public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
		{
			LuaAPI.lua_getref(L, "xlua_clsmeta");
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pcall(L, 4, 0, 0);
			LuaAPI.lua_pushvalue(L, -4);
			LuaAPI.lua_setref(L, "xlua_cls:" + type.FullName);
			LuaAPI.lua_pop(L, 4);
		}

		public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
		{
			LuaAPI.lua_pushstring(L, name);
			ObjectTranslator.PushWrappedFunction(L, func);
			LuaAPI.lua_rawset(L, idx - 2);
		}

		public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
		{
			LuaAPI.lua_pushstring(L, name);
			translator.Push(L, obj);
			LuaAPI.lua_rawset(L, idx - 2);
		}
	}
}
