// Stand-in for the XLua runtime: the Lua C API that the generated wraps call, on Debian's Lua 5.3 (liblua5.3.so.0).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua.LuaDLL
{
	public static partial class Lua
	{
		/// <summary>
		/// XLua binds its own native library, which also provides the xlua_ C functions. Here only
		/// the plain Lua 5.3 library is bound, so the xlua_ helpers below are written in C# over
		/// the standard API.
		/// </summary>
		const string LUADLL = "liblua5.3.so.0";
		public const int LUA_REGISTRYINDEX = -1001000;
		public const int LUA_MULTRET = -1;
		public const int LUA_RIDX_MAINTHREAD = 1;

		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr luaL_newstate();
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void luaL_openlibs(IntPtr L);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_close(IntPtr L);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gettop(IntPtr L);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_settop(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushvalue(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_type")]
		static extern int lua_type_raw(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_isinteger(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern double lua_tonumberx(IntPtr L, int idx, IntPtr isnum);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern long lua_tointegerx(IntPtr L, int idx, IntPtr isnum);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")]
		static extern int lua_toboolean_raw(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_touserdata(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_tothread(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnil(IntPtr L);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnumber(IntPtr L, double n);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushinteger(IntPtr L, long n);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushboolean")]
		static extern void lua_pushboolean_raw(IntPtr L, int b);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_createtable(IntPtr L, int narr, int nrec);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_getmetatable(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_setmetatable(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawset(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_rawget(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_rawgeti(IntPtr L, int idx, long n);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern UIntPtr lua_rawlen(IntPtr L, int idx);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_setglobal(IntPtr L, string name);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr size, string name, string mode);
		[DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_ref(IntPtr L, int t);

		public static LuaTypes lua_type(IntPtr L, int idx)
		{
			return (LuaTypes)lua_type_raw(L, idx);
		}

		public static bool lua_isnil(IntPtr L, int idx)
		{
			return lua_type(L, idx) == LuaTypes.LUA_TNIL;
		}

		public static void lua_pop(IntPtr L, int n)
		{
			lua_settop(L, -n - 1);
		}

		public static int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc)
		{
			return lua_pcallk(L, nargs, nresults, errfunc, IntPtr.Zero, IntPtr.Zero);
		}

		public static int luaL_loadbuffer(IntPtr L, string chunk, string name)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(chunk);
			return luaL_loadbufferx(L, bytes, (UIntPtr)bytes.Length, name, null);
		}

		public static bool lua_toboolean(IntPtr L, int idx)
		{
			return lua_toboolean_raw(L, idx) != 0;
		}

		public static double lua_tonumber(IntPtr L, int idx)
		{
			return lua_tonumberx(L, idx, IntPtr.Zero);
		}

		public static int xlua_tointeger(IntPtr L, int idx)
		{
			return lua_isinteger(L, idx) != 0 ? (int)lua_tointegerx(L, idx, IntPtr.Zero) : (int)lua_tonumber(L, idx);
		}

		public static uint xlua_touint(IntPtr L, int idx)
		{
			return lua_isinteger(L, idx) != 0 ? (uint)lua_tointegerx(L, idx, IntPtr.Zero) : (uint)lua_tonumber(L, idx);
		}

		public static string lua_tostring(IntPtr L, int idx)
		{
			LuaTypes type = lua_type(L, idx);
			if (type != LuaTypes.LUA_TSTRING && type != LuaTypes.LUA_TNUMBER)
			{
				return null;
			}
			UIntPtr len;
			IntPtr str = lua_tolstring(L, idx, out len);
			byte[] bytes = new byte[(int)len];
			Marshal.Copy(str, bytes, 0, bytes.Length);
			return Encoding.UTF8.GetString(bytes);
		}

		public static void lua_pushboolean(IntPtr L, bool b)
		{
			lua_pushboolean_raw(L, b ? 1 : 0);
		}

		public static void lua_pushstring(IntPtr L, string s)
		{
			if (s == null)
			{
				lua_pushnil(L);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			lua_pushlstring(L, bytes, (UIntPtr)bytes.Length);
		}

		public static void xlua_pushinteger(IntPtr L, int n)
		{
			lua_pushinteger(L, n);
		}

		public static void xlua_pushuint(IntPtr L, uint n)
		{
			lua_pushinteger(L, n);
		}

		/// <summary>
		/// This stub looks values up in the registry by a string key with lua_rawget. XLua's
		/// lua_getref instead takes an integer reference from luaL_ref and reads it with
		/// lua_rawgeti.
		/// </summary>
		public static void lua_getref(IntPtr L, string key)
		{
			lua_pushstring(L, key);
			lua_rawget(L, LUA_REGISTRYINDEX);
		}

		public static void lua_setref(IntPtr L, string key)
		{
			lua_pushstring(L, key);
			lua_pushvalue(L, -2);
			lua_rawset(L, LUA_REGISTRYINDEX);
			lua_pop(L, 1);
		}

		// A C# function cannot raise a Lua error (a longjmp through managed frames): it leaves the error marker and the
		// message on the stack, and the Lua closure every wrap is registered through raises it.
		public static int luaL_error(IntPtr L, string message)
		{
			lua_getref(L, "xlua_err");
			lua_pushstring(L, message);
			return 2;
		}
	}
}
