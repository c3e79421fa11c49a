/*
 * Lets Lua scripts call static request and refresh methods of LocalPlayerDatabase through xLua.
 * Each entry point receives the raw Lua state pointer, finds the ObjectTranslator bound to that
 * state, and reads how many arguments Lua passed. It compares that count and each argument's type
 * against the call shapes it accepts, converts the Lua values into C# values (functions into
 * delegates, numbers into ints, a string, an enum) and forwards them to LocalPlayerDatabase. When
 * the target returns a GameAsyncCallback, that object is pushed back as the single Lua result;
 * void targets push nothing. A C# exception or an argument list that matches no shape is raised in
 * Lua as an error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public partial class LocalPlayerDatabaseWrap 
    {
        /// <summary>
        /// Entry point for GetJackpotBenefit, which Lua can call with zero to three arguments. The
        /// attribute marks this static method as a native callback of the lua_CSFunction delegate
        /// type, which ahead-of-time compiled Unity builds need before native Lua can call into
        /// managed code. The int it returns tells Lua how many values on top of the stack are the
        /// call's results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetJackpotBenefit_xlua_st_(IntPtr L)
        {
			// The translator is looked up from the state pointer, so delegate creation and pushing
			// use the object tables of this particular Lua state.
			var translator = ObjectTranslatorPool.Instance.Find(L);
            // When a C function is entered, its stack holds only the arguments at indices 1 to n,
            // so lua_gettop gives the argument count. For example, a Lua call that passes one
            // function yields 1 here.
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            // Every step that can throw is inside the try, so a managed exception becomes a Lua
            // error instead of unwinding into native Lua code.
            try {
                // Each branch requires an exact argument count, so branches with different counts
                // cannot shadow one another. Within a count, every position must also pass its
                // Assignable check: position 1 must convert to ObjectCallback of
                // HttpResponseJackpotBenefit, and positions 2 and 3 must convert to VoidCallback.
                if(__gen_param_count == 3&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    // GetDelegate wraps the Lua value at the given index as a delegate of the
                    // requested type. LocalPlayerDatabase can then invoke the Lua function later
                    // as an ordinary C# delegate.
                    Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit> __gen_param_1 = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback __gen_param_3 = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        // The object LocalPlayerDatabase returns is pushed onto the Lua stack. The
                        // "return 1" below must stay in step with this single push.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetJackpotBenefit( __gen_param_1, __gen_param_2, __gen_param_3 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    // Returning 1 makes Lua take the value just pushed as the call's only result.
                    return 1;
                }
                // Two-argument form: the same leading response callback plus one VoidCallback. The
                // third C# parameter is not supplied here.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit> __gen_param_1 = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetJackpotBenefit( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // One-argument form, with only the typed response callback. A plain number in
                // position 1 fails Assignable and drops through to the error at the end.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1)) 
                {
                    Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit> __gen_param_1 = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseJackpotBenefit>>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetJackpotBenefit( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // With no arguments there is nothing to check or convert. The call is forwarded as
                // is and still yields one result.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetJackpotBenefit(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                // The exception's ToString text, which includes its type and stack trace, is
                // prefixed with "c# exception:" and raised in Lua. luaL_error does not return
                // normally, so the return statement only satisfies the method's int signature.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached when the count is outside 0 to 3 or some argument failed its type check. For
            // example, four arguments, or a number where a callback belongs, gives Lua an "invalid
            // arguments" error naming the method.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetJackpotBenefit!");
        }
        
        /// <summary>
        /// GetMyVipInfo wrapper. It accepts up to two VoidCallback arguments and returns
        /// LocalPlayerDatabase's GetMyVipInfo result to Lua as one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetMyVipInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // A Lua call GetMyVipInfo(a, b) with two functions takes this branch.
                // GetMyVipInfo(a) skips it because the count is 1 rather than 2.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetMyVipInfo( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // Single-callback form: only the first C# argument is supplied.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetMyVipInfo( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // Zero arguments still produce one result, pushed on the following lines.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetMyVipInfo(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                // The exception text reaches Lua as the error message, so the Lua side sees the C#
                // failure instead of a silent nil.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Three or more arguments, or a non-callback value in either position, end at this
            // error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetMyVipInfo!");
        }
        
        /// <summary>
        /// GetDiamondShootInfo wrapper. Its shape matches GetMyVipInfo: zero, one or two
        /// VoidCallback arguments and one GameAsyncCallback result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetDiamondShootInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Both positions are checked before either is converted. A bad second argument
                // therefore rejects the call without creating a delegate for the first.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetDiamondShootInfo( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // For example, GetDiamondShootInfo(f) arrives with a count of 1, converts f once
                // and forwards it alone.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetDiamondShootInfo( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // The empty call needs no translator conversions; the translator is used only to
                // push the result.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetDiamondShootInfo(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Any count or type mismatch ends here, and LocalPlayerDatabase is never called.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetDiamondShootInfo!");
        }
        
        /// <summary>
        /// GetSingleArenaInfo wrapper. It follows the same pattern: optional VoidCallback arguments
        /// in positions 1 and 2, and one GameAsyncCallback pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSingleArenaInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The checks run left to right and stop at the first failure because of the &&
                // chain. A failed position 1 skips the test on position 2.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetSingleArenaInfo( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // Used when Lua supplies exactly one callback.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetSingleArenaInfo( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // Bare call form, forwarded without arguments.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetSingleArenaInfo(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Raises the invalid-arguments error for GetSingleArenaInfo when no branch matched.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSingleArenaInfo!");
        }
        
        /// <summary>
        /// GetClothStoreInfo wrapper: up to two VoidCallback arguments, returning
        /// LocalPlayerDatabase's GetClothStoreInfo result to Lua as one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetClothStoreInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Two callbacks must both pass Assignable; otherwise control moves on to the
                // one-argument test, which also fails because the count differs.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetClothStoreInfo( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // One-callback form, which leaves the second C# argument unsupplied.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetClothStoreInfo( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // No arguments: forwarded directly.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.GetClothStoreInfo(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // An unmatched call stops here with no partial call to LocalPlayerDatabase.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetClothStoreInfo!");
        }
        
        /// <summary>
        /// InitStoreInfoData wrapper. It forwards an optional single VoidCallback to a void method,
        /// so Lua gets no return values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitStoreInfoData_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Only counts of 1 and 0 are accepted. Passing a second argument makes the call
                // fall through to the invalid-arguments error.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.InitStoreInfoData( __gen_param_1 );
                    
                    
                    
                    // Returns 0 because nothing was pushed; assigning the Lua call's result
                    // therefore gives nil.
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // The zero-argument form calls the method with no callback.
                    LocalPlayerDatabase.InitStoreInfoData(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Names InitStoreInfoData in the error so the failing Lua call can be traced.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.InitStoreInfoData!");
        }
        
        /// <summary>
        /// RefreshWardrobeNewObtain wrapper. Like InitStoreInfoData it takes an optional callback,
        /// calls a void method and produces zero results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshWardrobeNewObtain_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // One function argument is converted to VoidCallback before the call.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshWardrobeNewObtain( __gen_param_1 );
                    
                    
                    
                    // No value is pushed, so the result count is 0.
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // Without arguments the method is invoked bare.
                    LocalPlayerDatabase.RefreshWardrobeNewObtain(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // More than one argument, or a non-callback value, raises this error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshWardrobeNewObtain!");
        }
        
        /// <summary>
        /// RefreshResidenceAwardStatus wrapper, with the same void shape: one optional VoidCallback
        /// and no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshResidenceAwardStatus_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The argument must be convertible to VoidCallback; a number or string fails here.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshResidenceAwardStatus( __gen_param_1 );
                    
                    
                    
                    // Zero results, matching the void call above.
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // Bare call when Lua passes nothing.
                    LocalPlayerDatabase.RefreshResidenceAwardStatus(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Unmatched calls surface as a Lua error naming RefreshResidenceAwardStatus.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshResidenceAwardStatus!");
        }
        
        /// <summary>
        /// RefreshNotice wrapper: an optional VoidCallback, a void target and zero Lua results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshNotice_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The single accepted argument is converted to a VoidCallback.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshNotice( __gen_param_1 );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // The zero-argument call is forwarded directly.
                    LocalPlayerDatabase.RefreshNotice(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Any other argument list ends in this error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshNotice!");
        }
        
        /// <summary>
        /// RefreshGradeSummary wrapper. Unlike the void refresh wrappers, its target returns a
        /// GameAsyncCallback, so both branches push it and report one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGradeSummary_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // One callback argument is accepted; there is no two-callback form here, so a
                // second function makes the call fail.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshGradeSummary( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    // One value was pushed, so 1 is returned.
                    return 1;
                }
                if(__gen_param_count == 0) 
                {
                    
                        // The zero-argument call also pushes its returned object.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshGradeSummary(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Counts above 1, or a non-callback argument, raise this error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGradeSummary!");
        }
        
        /// <summary>
        /// RefreshGuide wrapper, shaped like RefreshGradeSummary: an optional VoidCallback and one
        /// GameAsyncCallback result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGuide_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The callback in position 1 is the only argument allowed.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshGuide( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshGuide(  );
                        // The bare call's result is pushed just like the one-argument form's.
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached for two or more arguments or a wrongly typed one.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGuide!");
        }
        
        /// <summary>
        /// LevelUpper wrapper. It takes two numbers, then a typed response callback and an optional
        /// VoidCallback. No form accepts fewer than three arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LevelUpper_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Positions 1 and 2 must be Lua numbers by raw type, so a numeric string such as
                // "5" fails here even though Lua could coerce it. Position 3 must convert to
                // Action of HttpResponseLevelUpper, and position 4 to VoidCallback.
                if(__gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseLevelUpper>>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    // Stack indices follow Lua's argument order: index 1 is the first argument,
                    // index 2 the second.
                    int __gen_param_1 = LuaAPI.xlua_tointeger(L, 1);
                    int __gen_param_2 = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseLevelUpper> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseLevelUpper>>(L, 3);
                    Delegates.VoidCallback __gen_param_4 = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        // The arguments are forwarded in that order, and the returned
                        // GameAsyncCallback becomes the single Lua result.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.LevelUpper( __gen_param_1, __gen_param_2, __gen_param_3, __gen_param_4 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // The three-argument form drops the trailing VoidCallback and keeps the same
                // checks on the first three positions.
                if(__gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseLevelUpper>>(L, 3)) 
                {
                    // Example: LevelUpper(3, 10, cb) arrives with a count of 3, so 3 and 10 are
                    // read here as the two ints and cb becomes the Action delegate.
                    int __gen_param_1 = LuaAPI.xlua_tointeger(L, 1);
                    int __gen_param_2 = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseLevelUpper> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseLevelUpper>>(L, 3);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.LevelUpper( __gen_param_1, __gen_param_2, __gen_param_3 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Counts of 0, 1, 2, or 5 and more reach this error directly, since no branch handles
            // them.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.LevelUpper!");
        }
        
        /// <summary>
        /// ActivateEvolutionPoint wrapper. It uses the same argument rules as LevelUpper, but its
        /// response callback is typed for HttpResponseEvolutionPoint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ActivateEvolutionPoint_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // All four checks must pass. A number in position 3 fails this branch, and then
                // the three-argument branch too, ending in the invalid-arguments error.
                if(__gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseEvolutionPoint>>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    // The two leading numbers are read as ints in argument order.
                    int __gen_param_1 = LuaAPI.xlua_tointeger(L, 1);
                    int __gen_param_2 = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseEvolutionPoint> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseEvolutionPoint>>(L, 3);
                    Delegates.VoidCallback __gen_param_4 = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ActivateEvolutionPoint( __gen_param_1, __gen_param_2, __gen_param_3, __gen_param_4 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // The three-argument form has no trailing VoidCallback.
                if(__gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseEvolutionPoint>>(L, 3)) 
                {
                    int __gen_param_1 = LuaAPI.xlua_tointeger(L, 1);
                    int __gen_param_2 = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseEvolutionPoint> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseEvolutionPoint>>(L, 3);
                    
                        // The result is pushed as the call's only return value.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.ActivateEvolutionPoint( __gen_param_1, __gen_param_2, __gen_param_3 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Calls with fewer than three arguments always end here.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ActivateEvolutionPoint!");
        }
        
        /// <summary>
        /// SendSearchUnion wrapper. It takes a SearchType, a search text, a typed response callback
        /// and an optional VoidCallback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendSearchUnion_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Position 2 passes when it is nil as well as when it is a Lua string, so a call
                // with nil for the text still matches. Position 1 must be convertible to the
                // SearchType enum by the translator.
                if(__gen_param_count == 4&& translator.Assignable<GameMessages.SearchType>(L, 1)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action<GameMessages.HttpResponseSearchUnion>>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    // The enum is read through translator.Get with an out parameter, because it is
                    // a value rather than a callback.
                    GameMessages.SearchType __gen_param_1;translator.Get(L, 1, out __gen_param_1);
                    // lua_tostring reads the text at index 2, which the check above allows to be
                    // nil.
                    string __gen_param_2 = LuaAPI.lua_tostring(L, 2);
                    System.Action<GameMessages.HttpResponseSearchUnion> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseSearchUnion>>(L, 3);
                    Delegates.VoidCallback __gen_param_4 = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        // All four converted values are forwarded in argument order, and the
                        // GameAsyncCallback result is pushed.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SendSearchUnion( __gen_param_1, __gen_param_2, __gen_param_3, __gen_param_4 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // The three-argument form omits the VoidCallback and otherwise applies the same
                // checks.
                if(__gen_param_count == 3&& translator.Assignable<GameMessages.SearchType>(L, 1)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action<GameMessages.HttpResponseSearchUnion>>(L, 3)) 
                {
                    // The enum conversion is repeated here because each branch reads its own
                    // locals.
                    GameMessages.SearchType __gen_param_1;translator.Get(L, 1, out __gen_param_1);
                    string __gen_param_2 = LuaAPI.lua_tostring(L, 2);
                    System.Action<GameMessages.HttpResponseSearchUnion> __gen_param_3 = translator.GetDelegate<System.Action<GameMessages.HttpResponseSearchUnion>>(L, 3);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.SendSearchUnion( __gen_param_1, __gen_param_2, __gen_param_3 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // A wrong enum value, a number in place of the text or too few arguments ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SendSearchUnion!");
        }
        
        /// <summary>
        /// RefreshAssetsInfo wrapper. It accepts zero to two VoidCallback arguments, like
        /// GetMyVipInfo, and returns one GameAsyncCallback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshAssetsInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Both callbacks are type-checked before conversion.
                if(__gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback __gen_param_2 = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshAssetsInfo( __gen_param_1, __gen_param_2 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // One-callback form.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshAssetsInfo( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                // No-argument form, still returning one value.
                if(__gen_param_count == 0) 
                {
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshAssetsInfo(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Raised for three or more arguments or a non-callback value.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshAssetsInfo!");
        }
        
        /// <summary>
        /// RefreshMatchInfo wrapper: an optional VoidCallback, a void target and no Lua results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshMatchInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Only a single callback-convertible argument is accepted.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshMatchInfo( __gen_param_1 );
                    
                    
                    
                    // Nothing was pushed, so the result count is 0.
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshMatchInfo(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Any other argument list raises this error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshMatchInfo!");
        }
        
        /// <summary>
        /// RefreshSpringActivityInfo wrapper, with the same void shape of one optional callback and
        /// zero results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshSpringActivityInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Converts the one allowed argument to VoidCallback.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshSpringActivityInfo( __gen_param_1 );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // Bare call when no argument is given.
                    LocalPlayerDatabase.RefreshSpringActivityInfo(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reports unmatched calls for RefreshSpringActivityInfo.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshSpringActivityInfo!");
        }
        
        /// <summary>
        /// RefreshGradeActivityInfo wrapper: an optional VoidCallback forwarded to a void method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGradeActivityInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The count must be exactly 1 and the value callback-convertible.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshGradeActivityInfo( __gen_param_1 );
                    
                    
                    
                    // No return values are left for Lua.
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshGradeActivityInfo(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached for two or more arguments or a wrong type.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGradeActivityInfo!");
        }
        
        /// <summary>
        /// RefreshRewardAddress wrapper. It takes one optional callback, and because the target
        /// returns a GameAsyncCallback, that object is pushed as one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshRewardAddress_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The single argument must convert to VoidCallback.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshRewardAddress( __gen_param_1 );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    // One value pushed, so 1 is returned.
                    return 1;
                }
                if(__gen_param_count == 0) 
                {
                    
                        // The bare call's result is pushed as well.
                        GameMessages.GameAsyncCallback __gen_ret = LocalPlayerDatabase.RefreshRewardAddress(  );
                        translator.Push(L, __gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Extra or mistyped arguments raise this error.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshRewardAddress!");
        }
        
        /// <summary>
        /// RefreshCarnivalInfo wrapper: an optional VoidCallback, a void target and zero results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshCarnivalInfo_xlua_st_(IntPtr L)
        {
			var translator = ObjectTranslatorPool.Instance.Find(L);
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Accepts one callback-convertible argument.
                if(__gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback __gen_param_1 = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshCarnivalInfo( __gen_param_1 );
                    
                    
                    
                    return 0;
                }
                if(__gen_param_count == 0) 
                {
                    
                    // Forwards the bare call when Lua passes nothing.
                    LocalPlayerDatabase.RefreshCarnivalInfo(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Unmatched calls surface in Lua as an error naming RefreshCarnivalInfo.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshCarnivalInfo!");
        }
    }
}
