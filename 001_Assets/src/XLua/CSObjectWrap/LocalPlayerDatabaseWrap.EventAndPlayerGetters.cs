/*
 * Exposes the current values of static members of LocalPlayerDatabase to Lua, with one read-only
 * getter callback per member: most are the On... members, followed by data members such as
 * ShareInfo, PlayerInfo, Follows and Settings. Each callback takes the raw Lua state pointer and
 * looks up the ObjectTranslator that belongs to that state. It then pushes the member's value, as
 * it stands at that moment, onto that state's stack. The methods keep no state of their own and
 * never call one another; apart from the member read, the only thing they touch is the translator
 * pool, which is queried by the Lua state. A C# exception thrown while reading or pushing is
 * turned into a Lua error that carries the exception text, so it never unwinds through the native
 * Lua frames.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public partial class LocalPlayerDatabaseWrap
    {
		/// <summary>
		/// The attribute marks this static method as a native callback of the lua_CSFunction
		/// delegate type. Ahead-of-time compiled runtimes such as IL2CPP need that mark so that Lua
		/// can call the method through a raw function pointer, and without it the callback can fail
		/// on those platforms.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMyVipInfoChanged(System.IntPtr L)
		{
			// Find resolves the translator tied to this particular state L, so the pushed value is
			// registered with that state's own table of C# objects; the lookup is repeated on
			// every call instead of being cached in a field.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Both the static member read and the push run managed code that can throw, so both
			// sit inside the try and no exception crosses back into the Lua C API.
			try {
				// The member is read from LocalPlayerDatabase on every call rather than captured
				// once, so a value reassigned in C# is what the next Lua read sees.
				translator.Push(L, LocalPlayerDatabase.OnMyVipInfoChanged);
			} catch(System.Exception e) {
				// luaL_error raises a Lua error and does not return normally, so this return
				// statement only satisfies the C# signature. Concatenating e calls
				// Exception.ToString, which means Lua gets the exception type, its message and its
				// stack trace.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			// Returning 1 tells Lua that one value, the one just pushed, is this getter's result.
			return 1;
		}

		/// <summary>
		/// Each getter keeps nothing between calls and depends on no other getter, so Lua may
		/// invoke them in any order and any number of times.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnRechargeRecordChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// The same sequence applies to every getter: look up the translator, read the
				// member, push it, and report one result; only the member named here differs.
				translator.Push(L, LocalPlayerDatabase.OnRechargeRecordChanged);
			} catch(System.Exception e) {
				// Worked case: if reading this member threw an InvalidOperationException with the
				// message "bad", the Lua error text would begin with "c#
				// exception:System.InvalidOperationException: bad", followed by the stack trace.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			// Lua takes the top 1 value of the stack as the result and drops whatever lay below it
			// in this call's frame, so values already present on entry do no harm.
			return 1;
		}

		/// <summary>
		/// A new getter written the same way needs this attribute, the static signature taking an
		/// IntPtr and returning int, and the same try/catch shape. If the attribute is left off,
		/// the failure may only appear on AOT builds.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnFirstRechargeStatesChanged(System.IntPtr L)
		{
			// The pool is queried by L, so when more than one Lua state exists, each call converts
			// its value with the translator of the state that made the call.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnFirstRechargeStatesChanged);
			} catch(System.Exception e) {
				// The catch takes any System.Exception, so a null dereference inside a property
				// getter, an error while LocalPlayerDatabase's static fields are initialized
				// (which arrives as TypeInitializationException), or a failure inside Push all
				// become the same kind of Lua error.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnSpringActivityInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Only reading happens here: none of these callbacks assigns to
				// LocalPlayerDatabase, so a call has no side effect on C# state beyond what the
				// member's own getter code does.
				translator.Push(L, LocalPlayerDatabase.OnSpringActivityInfoChanged);
			} catch(System.Exception e) {
				// If Lua made the call through pcall, pcall returns false plus this message
				// string. Without pcall, the error propagates to whatever started the Lua call,
				// and the return 1 below is never reached.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnGradeActivityInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnGradeActivityInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnRefFollowList(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Reading LocalPlayerDatabase can be the first use of that type, so its static
				// initialization may run inside this try rather than at some earlier point.
				translator.Push(L, LocalPlayerDatabase.OnRefFollowList);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMailListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Lua gets the value the member holds at this instant. If the Lua side keeps the
				// result and the C# member is later reassigned, the kept result stays on the old
				// value until the getter is called again.
				translator.Push(L, LocalPlayerDatabase.OnMailListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMailOpened(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnMailOpened);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			// The literal 1 must match the number of pushes in the try block. If two values were
			// pushed, returning 1 would hand Lua only the second one, since Lua counts results
			// from the top of the stack.
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnNewSkinAndDressInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnNewSkinAndDressInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMailDeleted(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnMailDeleted);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnSugarBeanRecharged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// A failure during the push itself follows the same path as a failure in the
				// member read, so the caller cannot tell the two apart except from the exception
				// text.
				translator.Push(L, LocalPlayerDatabase.OnSugarBeanRecharged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnJackpotWheelInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnJackpotWheelInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnJackpotInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// L is used only for the length of this call and is not stored anywhere, so
				// nothing here outlives the Lua invocation that supplied it.
				translator.Push(L, LocalPlayerDatabase.OnJackpotInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnGuideInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnGuideInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnRandomStoreUpdated(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnRandomStoreUpdated);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnRandomGoodsBought(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Trace of a successful call: Lua asks for this value, Find returns the state's
				// translator, the member is read and placed on top of the stack, and the method
				// returns 1 so that Lua passes that value back to the caller.
				translator.Push(L, LocalPlayerDatabase.OnRandomGoodsBought);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnCommonGoodsBought(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnCommonGoodsBought);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnLuckyToyInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnLuckyToyInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnResidenceAwardStatusChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnResidenceAwardStatusChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnBoxActivityInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// None of these callbacks checks the value before pushing it; whatever the member
				// holds, including an unset value, goes straight to the translator.
				translator.Push(L, LocalPlayerDatabase.OnBoxActivityInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMessInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnMessInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnDailyMedalChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnDailyMedalChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnHangWidgetGiftsInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnGloryRoadInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// The getter does no locking around the read, so it returns whatever the member
				// holds on the thread that is running the Lua code at that moment.
				translator.Push(L, LocalPlayerDatabase.OnGloryRoadInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnBubbleChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnBubbleChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnRefreshChatChannelChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnRefreshChatChannelChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnChatChannelChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// OnRefreshChatChannelChanged and OnChatChannelChanged are separate members with
				// separate getters, and reading one never reads the other.
				translator.Push(L, LocalPlayerDatabase.OnChatChannelChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// The getters from OnUnionChanged through OnUnionPieceDonateListChanged follow the
				// same single-push pattern. In this code they share nothing beyond the translator
				// lookup, despite the common prefix in their names.
				translator.Push(L, LocalPlayerDatabase.OnUnionChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionRecommendItemListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionRecommendItemListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionMembersListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionMembersListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnPlayerUnionInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnPlayerUnionInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionReviewListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionReviewListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionNewsListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionNewsListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionPieceDonateListChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionPieceDonateListChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnDirectionalGiftDataChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Each getter formats its error message identically, so a Lua handler that checks
				// for the "c# exception:" prefix catches failures from any of them.
				translator.Push(L, LocalPlayerDatabase.OnDirectionalGiftDataChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnSkinActivityChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnSkinActivityChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnClothActivityChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnClothActivityChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnMyOwnedGiftsChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnMyOwnedGiftsChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnBeInvitedStatusChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnBeInvitedStatusChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnSendGiftSuccess(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnSendGiftSuccess);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnTableSystemChatReceived(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// The value is pushed as it is, without conversion in this method; how it looks on
				// the Lua side is decided entirely by the translator.
				translator.Push(L, LocalPlayerDatabase.OnTableSystemChatReceived);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnFirstRechargeGiftDataChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnFirstRechargeGiftDataChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnCharmValueChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnCharmValueChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnGiftAwardPageItemChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnGiftAwardPageItemChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnUnionMatchGambleRecordChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnUnionMatchGambleRecordChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnGoldTreeInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnGoldTreeInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnDiamondShootInfoChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnDiamondShootInfoChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnTimeLimitedTaskChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.OnTimeLimitedTaskChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_OnExchangeTaskChanged(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// This is the last of the On... getters; the methods below apply the same pattern
				// to LocalPlayerDatabase's data members.
				translator.Push(L, LocalPlayerDatabase.OnExchangeTaskChanged);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		/// <summary>
		/// The attribute, together with the IntPtr-to-int signature, is what lets the method be
		/// used as a lua_CSFunction. Changing the parameter type or the return type would break
		/// that match.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_ShareInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.ShareInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_PlayerInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// When the member holds a class instance, Lua receives a handle to that same
				// object rather than a snapshot of its fields, so changes made to it later in C#
				// show through the handle.
				translator.Push(L, LocalPlayerDatabase.PlayerInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_SkinStoreInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.SkinStoreInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_NoticeInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.NoticeInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_LoginInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.LoginInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_HistoryAccounts(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Only the reference held by the member is pushed here. Whether Lua can enumerate
				// or index the result depends on the translator's handling of that type, not on
				// this getter.
				translator.Push(L, LocalPlayerDatabase.HistoryAccounts);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_PlatformLoginInfo(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.PlatformLoginInfo);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_LoginPlatformID(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Whatever its type, the value goes through the same Push call, and the translator
				// chooses the Lua form; a numeric value, for example, arrives in Lua as a number.
				translator.Push(L, LocalPlayerDatabase.LoginPlatformID);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_Follows(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				translator.Push(L, LocalPlayerDatabase.Follows);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_Settings(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// Settings is the last getter here; like the others, it reads the member, pushes
				// one value and leaves the member unchanged.
				translator.Push(L, LocalPlayerDatabase.Settings);
			} catch(System.Exception e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
			// As in every getter, the 1 counts the single value pushed in the try block; the error
			// path never reaches this line.
			return 1;
		}
	}
}
