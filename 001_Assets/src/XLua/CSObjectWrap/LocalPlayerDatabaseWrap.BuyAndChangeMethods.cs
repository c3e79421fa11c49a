/*
 * Exposes a set of static LocalPlayerDatabase operations to Lua as native-callable C functions,
 * covering skins, dress, pendants, piece exchange, item sale, chat refresh, advice and profile
 * edits. Each function looks up the ObjectTranslator bound to the Lua state and counts the
 * arguments on the stack. It then runs the branch whose exact count and type checks match, and
 * passes null for any trailing callback Lua left out. Except for RefreshJackpotWheelInfo, each
 * function pushes the GameMessages.GameAsyncCallback the call returns and reports one result. A C#
 * exception, or an argument list no branch accepts, becomes a Lua error.
 */
namespace XLua.CSObjectWrap {
	using System;
	using LuaAPI = XLua.LuaDLL.Lua;

	public partial class LocalPlayerDatabaseWrap {

		/// <summary>
		/// The attribute marks this static method as one native Lua code may call back into on AOT
		/// platforms such as IL2CPP. The lua_CSFunction delegate fixes its shape: it takes the
		/// state pointer and returns how many values it left for Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshJackpotWheelInfo_xlua_st_(System.IntPtr L) {
			// The translator is tied to this Lua state. It converts stack slots into C# values and
			// delegates and pushes results back, so it must be found from the same L the call
			// arrived on.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			// When a C function starts, its stack holds only the arguments, so the top index is
			// the argument count. The branches compare it with exact equality, so extra trailing
			// arguments make the call fail instead of being ignored.
			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// The count is tested before Assignable, so the type check never looks at a slot
				// above the stack top. Only two shapes are accepted: one callback, or no
				// arguments.
				if (__gen_param_count == 1 && translator.Assignable<Delegates.VoidCallback>(L, 1)) {
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);

					LocalPlayerDatabase.RefreshJackpotWheelInfo(_callback);

					// The refresh's result is not pushed, so zero Lua return values are reported.
					return 0;
				} else if (__gen_param_count == 0) {
					// With no arguments the refresh still runs, with a null callback.
					LocalPlayerDatabase.RefreshJackpotWheelInfo(null);

					return 0;
				}
			} catch (Exception __gen_e) {
				// Any exception from argument conversion or from the database call reaches Lua as
				// an error whose text is "c# exception:" followed by the exception's string form,
				// which includes its type, message and stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// Reached when no branch matched, for example a single string argument or two
			// arguments. The call then fails as a Lua error naming the method.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshJackpotWheelInfo!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_BuyCoinOrDiamondSkin_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Two numeric ids, then an optional trailing callback. A Lua call with (5, 12)
				// fails this branch on count alone and falls to the two-argument branch, which
				// passes null as the callback.
				if (__gen_param_count == 3 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 3)) {
					// The LUA_TNUMBER check only ensures the slot holds a number; the conversion
					// to int happens here.
					int _skinId = LuaAPI.xlua_tointeger(L, 1);
					int _playerSkinId = LuaAPI.xlua_tointeger(L, 2);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.BuyCoinOrDiamondSkin(_skinId, _playerSkinId, __gen_callback);

					// The returned GameAsyncCallback is pushed so Lua receives it, and the 1 below
					// tells Lua that one value was left on the stack.
					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) {
					int _skinId = LuaAPI.xlua_tointeger(L, 1);
					int _playerSkinId = LuaAPI.xlua_tointeger(L, 2);

					// Without a callback the purchase still returns its handle to Lua; only the
					// callback is null.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.BuyCoinOrDiamondSkin(_skinId, _playerSkinId, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// Three arguments whose last is not a callback, or any count other than two or three,
			// end here.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.BuyCoinOrDiamondSkin!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_BuySkin_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Accepts the same shapes as the coin-or-diamond purchase above: two numeric ids
				// plus an optional callback, routed to LocalPlayerDatabase.BuySkin.
				if (__gen_param_count == 3 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 3)) {
					int _skinId = LuaAPI.xlua_tointeger(L, 1);
					int _playerSkinId = LuaAPI.xlua_tointeger(L, 2);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.BuySkin(_skinId, _playerSkinId, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) {
					int _skinId = LuaAPI.xlua_tointeger(L, 1);
					int _playerSkinId = LuaAPI.xlua_tointeger(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.BuySkin(_skinId, _playerSkinId, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.BuySkin!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RenewPendant_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// One numeric pendant id, optionally followed by a callback; no other count is
				// accepted.
				if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 2)) {
					int _pendantId = LuaAPI.xlua_tointeger(L, 1);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RenewPendant(_pendantId, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) {
					int _pendantId = LuaAPI.xlua_tointeger(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RenewPendant(_pendantId, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// A pendant id that is not a number, or a second argument that is not a callback, ends
			// here as a Lua error.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RenewPendant!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ExchangePiece_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// The first argument must be assignable to int[] rather than a number. The
				// optional callback is checked as Delegates.IntCallback, not the VoidCallback used
				// elsewhere in this class.
				if (__gen_param_count == 2 && translator.Assignable<int[]>(L, 1) && translator.Assignable<Delegates.IntCallback>(L, 2)) {
					// GetObject is asked for typeof(int[]) and returns object, so the result is
					// cast back. The Assignable test above gates this branch on the same type.
					int[] _pieceGrpIdList = (int[])translator.GetObject(L, 1, typeof(int[]));
					Delegates.IntCallback __gen_callback = translator.GetDelegate<Delegates.IntCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ExchangePiece(_pieceGrpIdList, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1 && translator.Assignable<int[]>(L, 1)) {
					int[] _pieceGrpIdList = (int[])translator.GetObject(L, 1, typeof(int[]));

					// A lone id array with no callback is accepted, and the exchange still returns
					// its handle.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ExchangePiece(_pieceGrpIdList, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ExchangePiece!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeDress_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Accepts three, four or five arguments: two numbers, a LayoutBoxState, then up to
				// two VoidCallbacks. Missing callbacks are trimmed from the end, so the
				// four-argument form fills the first callback parameter and passes null for the
				// second.
				if (__gen_param_count == 5 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<GameMessages.LayoutBoxState>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4) && translator.Assignable<Delegates.VoidCallback>(L, 5)) {
					int _dressId = LuaAPI.xlua_tointeger(L, 1);
					int _type = LuaAPI.xlua_tointeger(L, 2);
					// The state comes from the translator's typed out-parameter Get, which fills
					// _state directly from slot 3.
					GameMessages.LayoutBoxState _state;translator.Get(L, 3, out _state);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 5);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDress(_dressId, _type, _state, _callback, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 4 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<GameMessages.LayoutBoxState>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4)) {
					int _dressId = LuaAPI.xlua_tointeger(L, 1);
					int _type = LuaAPI.xlua_tointeger(L, 2);
					GameMessages.LayoutBoxState _state;translator.Get(L, 3, out _state);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 4);

					// The single callback given in slot 4 goes to ChangeDress's fourth parameter.
					// This is the same position the five-argument form fills from _callback.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDress(_dressId, _type, _state, _callback, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 3 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<GameMessages.LayoutBoxState>(L, 3)) {
					int _dressId = LuaAPI.xlua_tointeger(L, 1);
					int _type = LuaAPI.xlua_tointeger(L, 2);
					GameMessages.LayoutBoxState _state;translator.Get(L, 3, out _state);

					// With only the three required values, both callback parameters receive null.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDress(_dressId, _type, _state, null, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeDress!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangePendantForUsing_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// One numeric pendant id plus an optional callback, which is passed straight
				// through as ChangePendantForUsing's callback parameter.
				if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 2)) {
					int _pendantId = LuaAPI.xlua_tointeger(L, 1);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangePendantForUsing(_pendantId, _callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) {
					int _pendantId = LuaAPI.xlua_tointeger(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangePendantForUsing(_pendantId, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangePendantForUsing!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangePendant_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Both leading arguments pass the same LUA_TNUMBER check. Lua must send putOrBack
				// first and the pendant id second, because a swapped pair would still match this
				// branch.
				if (__gen_param_count == 3 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 3)) {
					int _putOrBack = LuaAPI.xlua_tointeger(L, 1);
					int _pendantId = LuaAPI.xlua_tointeger(L, 2);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangePendant(_putOrBack, _pendantId, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) {
					int _putOrBack = LuaAPI.xlua_tointeger(L, 1);
					int _pendantId = LuaAPI.xlua_tointeger(L, 2);

					// Without a callback the same two numbers are forwarded in the same order,
					// with null in the callback position.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangePendant(_putOrBack, _pendantId, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangePendant!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SellDropItem_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// One numeric id with an optional trailing callback, forwarded to SellDropItem.
				if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 2)) {
					int _id = LuaAPI.xlua_tointeger(L, 1);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SellDropItem(_id, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) {
					int _id = LuaAPI.xlua_tointeger(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SellDropItem(_id, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SellDropItem!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeSkin_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Only a single skin id is taken here, unlike the two purchase wrappers above,
				// which need two ids.
				if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 2)) {
					int _skinId = LuaAPI.xlua_tointeger(L, 1);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeSkin(_skinId, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) {
					int _skinId = LuaAPI.xlua_tointeger(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeSkin(_skinId, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// Reached for a non-numeric id, a non-callback second argument, or a count other than
			// one or two.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeSkin!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeBubble_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			try {
					// Neither the argument count nor the type of slot 1 is checked. Slot 1 is read
					// as an integer directly, any further arguments are ignored, and this function
					// has no invalid-arguments path like the others.
					int _pendantId = LuaAPI.xlua_tointeger(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeBubble(_pendantId);
					translator.Push(L, __gen_ret);

				return 1;
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshChatChannel_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			try {
				// The stack is never inspected, so any arguments Lua passes are ignored. The
				// result is pushed as in the other wrappers.
				GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshChatChannel();
				translator.Push(L, __gen_ret);

				return 1;
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SubmitAdvice_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Slot 1 passes when it is nil or a string. A number there is rejected, even
				// though Lua could convert it, because only LUA_TSTRING is accepted besides nil.
				if(__gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
				{
					string _description = LuaAPI.lua_tostring(L, 1);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SubmitAdvice(_description, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
				{
					string _description = LuaAPI.lua_tostring(L, 1);

					// In the one-argument form the advice is submitted with a null callback, and
					// the handle is still returned.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SubmitAdvice(_description, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SubmitAdvice!");
		}

		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeDescription_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// A nil-or-string description followed by up to two VoidCallbacks. As in
				// ChangeDress, omitted callbacks are trimmed from the end, so the two-argument
				// form sets only the first callback.
				if(__gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
				{
					string _description = LuaAPI.lua_tostring(L, 1);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDescription(_description, _callback, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
				{
					string _description = LuaAPI.lua_tostring(L, 1);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDescription(_description, _callback, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
				{
					string _description = LuaAPI.lua_tostring(L, 1);

					// With only a description, both callback parameters receive null.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeDescription(_description, null, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// A numeric description, a non-callback in slot 2 or 3, or more than three arguments
			// ends here.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeDescription!");
		}
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeSexAndAge_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Two numbers, sex first and age id second, then up to two callbacks. A swapped
				// pair of numbers would still match, so argument order on the Lua side matters.
				if (__gen_param_count == 4 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4)) {
					int _sex = LuaAPI.xlua_tointeger(L, 1);
					int _ageId = LuaAPI.xlua_tointeger(L, 2);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 4);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeSexAndAge(_sex, _ageId, _callback, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 3 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && translator.Assignable<Delegates.VoidCallback>(L, 3)) {
					int _sex = LuaAPI.xlua_tointeger(L, 1);
					int _ageId = LuaAPI.xlua_tointeger(L, 2);
					// The single callback from slot 3 goes to ChangeSexAndAge's third parameter,
					// the position the four-argument form fills from _callback, and the fourth
					// parameter gets null.
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeSexAndAge(_sex, _ageId, __gen_callback, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) {
					int _sex = LuaAPI.xlua_tointeger(L, 1);
					int _ageId = LuaAPI.xlua_tointeger(L, 2);

					// With only the two numbers, both callback parameters receive null.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeSexAndAge(_sex, _ageId, null, null);
					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeSexAndAge!");
		}
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangeAccountName_xlua_st_(System.IntPtr L) {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			int __gen_param_count = LuaAPI.lua_gettop(L);

			try {
				// Has the same shape as ChangeDescription: a nil-or-string name followed by zero,
				// one or two VoidCallbacks, with the missing ones becoming null from the end.
				if(__gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
				{
					string _accountName = LuaAPI.lua_tostring(L, 1);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
					Delegates.VoidCallback __gen_callback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeAccountName(_accountName, _callback, __gen_callback);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
				{
					string _accountName = LuaAPI.lua_tostring(L, 1);
					Delegates.VoidCallback _callback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);

					// The one callback supplied fills the first callback parameter; the second is
					// null.
					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeAccountName(_accountName, _callback, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
                else if (__gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
				{
					string _accountName = LuaAPI.lua_tostring(L, 1);

					GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ChangeAccountName(_accountName, null, null);

					translator.Push(L, __gen_ret);

					return 1;
				}
			} catch (Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			// A name given as a number, a non-callback after the name, or more than three
			// arguments ends here as a Lua error.
			return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeAccountName!");
		}
	}
}
