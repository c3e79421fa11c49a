// Stand-in for the XLua runtime: a Lua function held from C#, callable as any delegate type the wraps ask for.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	/// <summary>
	/// This stub takes a registry reference in its constructor and never releases it. XLua's
	/// LuaFunction is disposable and frees that reference when disposed.
	/// </summary>
	public class LuaFunction
	{
		ObjectTranslator m_Translator;
		int m_Ref;

		public LuaFunction(ObjectTranslator translator, IntPtr L, int index)
		{
			m_Translator = translator;
			LuaAPI.lua_pushvalue(L, index);
			m_Ref = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
		}

		public void Push(IntPtr L)
		{
			LuaAPI.lua_rawgeti(L, LuaAPI.LUA_REGISTRYINDEX, m_Ref);
		}

		public object[] Call(params object[] args)
		{
			IntPtr L = m_Translator.MainState;
			int top = LuaAPI.lua_gettop(L);
			PCall(L, args, LuaAPI.LUA_MULTRET);
			object[] results = new object[LuaAPI.lua_gettop(L) - top];
			for (int i = 0; i < results.Length; i++)
			{
				results[i] = m_Translator.GetObject(L, top + 1 + i, typeof(object));
			}
			LuaAPI.lua_settop(L, top);
			return results;
		}

		public object Invoke(object[] args, Type returnType)
		{
			IntPtr L = m_Translator.MainState;
			int top = LuaAPI.lua_gettop(L);
			PCall(L, args, 1);
			object result = returnType == typeof(void) ? null : m_Translator.GetObject(L, -1, returnType);
			LuaAPI.lua_settop(L, top);
			return result;
		}

		void PCall(IntPtr L, object[] args, int results)
		{
			int top = LuaAPI.lua_gettop(L);
			Push(L);
			foreach (object arg in args)
			{
				m_Translator.Push(L, arg);
			}
			if (LuaAPI.lua_pcall(L, args.Length, results, 0) != 0)
			{
				string message = LuaAPI.lua_tostring(L, -1);
				LuaAPI.lua_settop(L, top);
				throw new LuaException(message);
			}
		}

		public Delegate ToDelegate(Type delegateType)
		{
			MethodInfo invoke = delegateType.GetMethod("Invoke");
			ParameterExpression[] parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			Expression args = Expression.NewArrayInit(typeof(object), parameters.Select(p => (Expression)Expression.Convert(p, typeof(object))));
			Expression body = Expression.Call(Expression.Constant(this), typeof(LuaFunction).GetMethod("Invoke"), args, Expression.Constant(invoke.ReturnType, typeof(Type)));
			if (invoke.ReturnType != typeof(void))
			{
				body = Expression.Convert(body, invoke.ReturnType);
			}
			return Expression.Lambda(delegateType, body, parameters).Compile();
		}
	}
}
