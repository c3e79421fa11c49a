// Stand-in for the XLua runtime: moves values between C# and a Lua state (objects as userdata holding a handle).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class ObjectTranslator
	{
		// Delegates handed to Lua as C functions must outlive the state.
		static readonly List<lua_CSFunction> s_Functions = new List<lua_CSFunction>();
		static readonly lua_CSFunction s_Gc = Gc;
		static readonly lua_CSFunction s_ToString = ToString;

		IntPtr m_L;
		List<object> m_Objects = new List<object>();
		Stack<int> m_FreeSlots = new Stack<int>();
		Dictionary<Type, bool> m_Wraps = new Dictionary<Type, bool>();

		public ObjectTranslator(IntPtr L)
		{
			m_L = L;
		}

		public IntPtr MainState
		{
			get { return m_L; }
		}

		public static void PushCSFunction(IntPtr L, lua_CSFunction func)
		{
			lock (s_Functions)
			{
				s_Functions.Add(func);
			}
			LuaAPI.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(func), 0);
		}

		// Pushes a wrap's function inside the Lua closure that turns its luaL_error answer into a Lua error.
		public static void PushWrappedFunction(IntPtr L, lua_CSFunction func)
		{
			LuaAPI.lua_getref(L, "xlua_wrap");
			PushCSFunction(L, func);
			LuaAPI.lua_pcall(L, 1, 1, 0);
		}

		public void Push(IntPtr L, object o)
		{
			if (o == null)
			{
				LuaAPI.lua_pushnil(L);
			}
			else if (o is bool)
			{
				LuaAPI.lua_pushboolean(L, (bool)o);
			}
			else if (o is string)
			{
				LuaAPI.lua_pushstring(L, (string)o);
			}
			else if (o is Enum || o is int || o is uint || o is short || o is ushort || o is byte || o is sbyte || o is long || o is char)
			{
				LuaAPI.lua_pushinteger(L, Convert.ToInt64(o, CultureInfo.InvariantCulture));
			}
			else if (o is float || o is double || o is decimal || o is ulong)
			{
				// ulong is turned into a double here, so values above 2^53 lose precision. XLua
				// keeps ulong as a 64-bit integer.
				LuaAPI.lua_pushnumber(L, Convert.ToDouble(o, CultureInfo.InvariantCulture));
			}
			else if (o is LuaFunction)
			{
				((LuaFunction)o).Push(L);
			}
			else
			{
				// Each push makes a new userdata with a fresh handle, so one object pushed twice
				// gives two distinct Lua values. XLua reuses the userdata of a reference-type
				// object that is already in Lua.
				IntPtr ud = LuaAPI.lua_newuserdata(L, (UIntPtr)4);
				Marshal.WriteInt32(ud, AddObject(o));
				PushMetatable(L, o.GetType());
				LuaAPI.lua_setmetatable(L, -2);
			}
		}

		public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 v)
		{
			Push(L, v);
		}

		public object FastGetCSObj(IntPtr L, int index)
		{
			if (LuaAPI.lua_type(L, index) != LuaTypes.LUA_TUSERDATA || LuaAPI.lua_getmetatable(L, index) == 0)
			{
				return null;
			}
			LuaAPI.lua_pushstring(L, "xlua_obj");
			LuaAPI.lua_rawget(L, -2);
			bool ours = LuaAPI.lua_toboolean(L, -1);
			LuaAPI.lua_pop(L, 2);
			if (!ours)
			{
				return null;
			}
			int handle = Marshal.ReadInt32(LuaAPI.lua_touserdata(L, index));
			return m_Objects[handle];
		}

		public object GetObject(IntPtr L, int index, Type type)
		{
			switch (LuaAPI.lua_type(L, index))
			{
				case LuaTypes.LUA_TNUMBER:
					object number = LuaAPI.lua_isinteger(L, index) != 0 ? (object)LuaAPI.lua_tointegerx(L, index, IntPtr.Zero) : LuaAPI.lua_tonumber(L, index);
					return ConvertValue(number, type);
				case LuaTypes.LUA_TBOOLEAN:
					return ConvertValue(LuaAPI.lua_toboolean(L, index), type);
				case LuaTypes.LUA_TSTRING:
					return ConvertValue(LuaAPI.lua_tostring(L, index), type);
				case LuaTypes.LUA_TUSERDATA:
					return FastGetCSObj(L, index);
				case LuaTypes.LUA_TFUNCTION:
					LuaFunction function = new LuaFunction(this, L, index);
					return typeof(Delegate).IsAssignableFrom(type) ? (object)function.ToDelegate(type) : function;
				// Only arrays and concrete IList types are built from tables here; any other
				// target type gives null. For a target of object, XLua gives a LuaTable instead.
				case LuaTypes.LUA_TTABLE:
					return GetCollection(L, index, type);
				default:
					return ConvertValue(null, type);
			}
		}

		public void Get<T>(IntPtr L, int index, out T v)
		{
			v = (T)GetObject(L, index, typeof(T));
		}

		public T GetDelegate<T>(IntPtr L, int index) where T : class
		{
			return GetObject(L, index, typeof(T)) as T;
		}

		public bool Assignable<T>(IntPtr L, int index)
		{
			return Assignable(L, index, typeof(T));
		}

		public bool Assignable(IntPtr L, int index, Type type)
		{
			Type plain = Nullable.GetUnderlyingType(type) ?? type;
			switch (LuaAPI.lua_type(L, index))
			{
				case LuaTypes.LUA_TNIL:
				case LuaTypes.LUA_TNONE:
					return !type.IsValueType || plain != type;
				case LuaTypes.LUA_TNUMBER:
					return plain == typeof(object) || plain.IsEnum || (plain.IsPrimitive && plain != typeof(bool)) || plain == typeof(decimal);
				case LuaTypes.LUA_TBOOLEAN:
					return plain == typeof(bool) || plain == typeof(object);
				case LuaTypes.LUA_TSTRING:
					return plain == typeof(string) || plain == typeof(object);
				case LuaTypes.LUA_TUSERDATA:
					return plain.IsInstanceOfType(FastGetCSObj(L, index));
				case LuaTypes.LUA_TFUNCTION:
					return typeof(Delegate).IsAssignableFrom(type) || type == typeof(object);
				case LuaTypes.LUA_TTABLE:
					return type.IsArray || typeof(IList).IsAssignableFrom(type);
				default:
					return false;
			}
		}

		public static object ConvertValue(object v, Type type)
		{
			if (v == null)
			{
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			}
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type.IsInstanceOfType(v))
			{
				return v;
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, Convert.ToInt64(v, CultureInfo.InvariantCulture));
			}
			if (v is IConvertible && (type.IsPrimitive || type == typeof(decimal) || type == typeof(string)))
			{
				return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
			}
			return v;
		}

		object GetCollection(IntPtr L, int index, Type type)
		{
			if (index < 0)
			{
				index = LuaAPI.lua_gettop(L) + index + 1;
			}
			int count = (int)LuaAPI.lua_rawlen(L, index);
			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, count);
				for (int i = 0; i < count; i++)
				{
					LuaAPI.lua_rawgeti(L, index, i + 1);
					array.SetValue(GetObject(L, -1, elementType), i);
					LuaAPI.lua_pop(L, 1);
				}
				return array;
			}
			if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
			{
				Type elementType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
				IList list = (IList)Activator.CreateInstance(type);
				for (int i = 0; i < count; i++)
				{
					LuaAPI.lua_rawgeti(L, index, i + 1);
					list.Add(GetObject(L, -1, elementType));
					LuaAPI.lua_pop(L, 1);
				}
				return list;
			}
			return null;
		}

		int AddObject(object o)
		{
			if (m_FreeSlots.Count > 0)
			{
				int slot = m_FreeSlots.Pop();
				m_Objects[slot] = o;
				return slot;
			}
			m_Objects.Add(o);
			return m_Objects.Count - 1;
		}

		// Pushes the metatable of a type: the one its wrap built, else its nearest wrapped base type's, else a plain one.
		void PushMetatable(IntPtr L, Type type)
		{
			string key = "xlua_meta:" + type.FullName;
			LuaAPI.lua_getref(L, key);
			if (!LuaAPI.lua_isnil(L, -1))
			{
				return;
			}
			LuaAPI.lua_pop(L, 1);
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (LoadWrap(L, t))
				{
					LuaAPI.lua_getref(L, "xlua_meta:" + t.FullName);
					if (!LuaAPI.lua_isnil(L, -1))
					{
						if (t != type)
						{
							LuaAPI.lua_pushvalue(L, -1);
							LuaAPI.lua_setref(L, key);
						}
						return;
					}
					LuaAPI.lua_pop(L, 1);
				}
			}
			LuaAPI.lua_createtable(L, 0, 0);
			LuaAPI.lua_createtable(L, 0, 0);
			LuaAPI.lua_createtable(L, 0, 0);
			LuaAPI.lua_createtable(L, 0, 0);
			FinishMetatable(L, key);
			LuaAPI.lua_getref(L, key);
		}

		// Stack: metatable, methods, getters, setters (popped). Fills the metatable and stores it under the key.
		internal void FinishMetatable(IntPtr L, string key)
		{
			LuaAPI.lua_getref(L, "xlua_objmeta");
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			LuaAPI.lua_pushvalue(L, -5);
			PushCSFunction(L, s_Gc);
			PushWrappedFunction(L, s_ToString);
			LuaAPI.lua_pcall(L, 6, 0, 0);
			LuaAPI.lua_pushvalue(L, -4);
			LuaAPI.lua_setref(L, key);
			LuaAPI.lua_pop(L, 4);
		}

		// Loads the generated wrap of a type (XLua.CSObjectWrap.<FullName without dots>Wrap), once.
		public bool LoadWrap(IntPtr L, Type type)
		{
			bool found;
			if (m_Wraps.TryGetValue(type, out found))
			{
				return found;
			}
			Type wrap = typeof(ObjectTranslator).Assembly.GetType("XLua.CSObjectWrap." + type.FullName.Replace(".", "").Replace("+", "") + "Wrap");
			MethodInfo register = wrap == null ? null : wrap.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static);
			found = register != null;
			m_Wraps[type] = found;
			if (found)
			{
				register.Invoke(null, new object[] { L });
			}
			return found;
		}

		public Type FindType(string name)
		{
			Type type = typeof(ObjectTranslator).Assembly.GetType(name);
			if (type == null)
			{
				type = typeof(UnityEngine.Object).Assembly.GetType(name);
			}
			return type;
		}

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
		static int Gc(IntPtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				IntPtr ud = LuaAPI.lua_touserdata(L, 1);
				if (translator != null && ud != IntPtr.Zero)
				{
					int handle = Marshal.ReadInt32(ud);
					translator.m_Objects[handle] = null;
					translator.m_FreeSlots.Push(handle);
				}
			}
			catch (Exception)
			{
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
		static int ToString(IntPtr L)
		{
			try
			{
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				object o = translator.FastGetCSObj(L, 1);
				LuaAPI.lua_pushstring(L, o == null ? "null" : o.ToString());
				return 1;
			}
			catch (Exception e)
			{
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
		}
	}
}
