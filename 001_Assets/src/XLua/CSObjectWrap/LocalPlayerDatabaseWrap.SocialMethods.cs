/*
 * Exposes the static social, union, guide and store-key calls of LocalPlayerDatabase to Lua as
 * lua_CSFunction callbacks. Each callback reads its arguments from the Lua stack and picks an
 * overload by exact argument count plus per-slot type checks. It then calls the static method and
 * pushes any result back, returning how many values it pushed. A Lua caller may leave off trailing
 * callback or count arguments, and each shortened call maps to a shorter C# overload. An exception
 * thrown while reading arguments or running the call becomes a Lua error. A call whose arguments
 * fit no branch raises an invalid-arguments Lua error that names the method.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public partial class LocalPlayerDatabaseWrap 
    {
		/// <summary>
		/// Binding for ChangePassword. It takes three string-or-nil slots followed by zero, one or
		/// two callbacks, and returns the C# result as one Lua value. The MonoPInvokeCallback
		/// attribute lets native Lua code call this static method on ahead-of-time platforms such
		/// as IL2CPP.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_ChangePassword_xlua_st_(RealStatePtr L)
		{
		    // The translator is looked up on each call from the pool by the state pointer L, and
		    // later converts callbacks and pushes results. It is fetched before the try, so the
		    // catch below covers only argument reading and the call itself.
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // On entry the Lua stack holds only the caller's arguments, so lua_gettop is the
                // argument count. Every branch matches that count exactly, so extra arguments
                // never fall through to a shorter overload.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The longest form is tested first. Each text slot accepts a real string or nil,
                // and slots 4 and 5 must convert to VoidCallback. Because lua_type reports the
                // value's actual type, a number in a text slot fails this test even though Lua
                // could coerce it.
                if(gen_param_count == 5&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 4)&& translator.Assignable<Delegates.VoidCallback>(L, 5)) 
                {
                    // Slots are read by fixed position, so the Lua call order (old value, new
                    // value, validate code, success callback, failed callback) must match the C#
                    // parameter order exactly.
                    string _oldValue = LuaAPI.lua_tostring(L, 1);
                    string _newValue = LuaAPI.lua_tostring(L, 2);
                    string _validateCode = LuaAPI.lua_tostring(L, 3);
                    // GetDelegate wraps the Lua function in slot 4 as a VoidCallback, so
                    // ChangePassword can run Lua code later, when it reports success.
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    Delegates.VoidCallback _failedCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    
                        var gen_ret = LocalPlayerDatabase.ChangePassword( _oldValue, _newValue, _validateCode, _successCallback, _failedCallback );
                        // Push turns the return value into a Lua value. The following return 1
                        // tells Lua that one result sits on top of the stack.
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With four arguments the checks are the same but there is no failure callback, so
                // the four-parameter overload of ChangePassword decides what failure does.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    string _oldValue = LuaAPI.lua_tostring(L, 1);
                    string _newValue = LuaAPI.lua_tostring(L, 2);
                    string _validateCode = LuaAPI.lua_tostring(L, 3);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.ChangePassword( _oldValue, _newValue, _validateCode, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With three arguments only the text slots are used. For example, a Lua call
                // ChangePassword("a", "b", "c") arrives with gen_param_count 3 and lands here. A
                // two-argument call matches no branch and reaches the invalid-arguments error.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    string _oldValue = LuaAPI.lua_tostring(L, 1);
                    string _newValue = LuaAPI.lua_tostring(L, 2);
                    string _validateCode = LuaAPI.lua_tostring(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.ChangePassword( _oldValue, _newValue, _validateCode );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                // An exception from argument conversion or from ChangePassword itself becomes a
                // Lua error: the prefix plus the exception's ToString text, which includes its
                // stack trace. luaL_error raises the error inside Lua, so this return exists only
                // to satisfy the int signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched, for example with two arguments or with a table
            // in a text slot.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangePassword!");
        }
        /// <summary>
        /// Binding for Follow. The remote user id must be an actual Lua number, optionally followed
        /// by a success callback; the result is pushed as one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_Follow_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Both slots are checked before anything is read. A numeric string such as "1001"
                // fails the LUA_TNUMBER test and falls through to the error.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    // xlua_touint reads the checked number as the uint id that Follow takes.
                    uint _remotePlayerUserId = LuaAPI.xlua_touint(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.Follow( _remotePlayerUserId, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Handles a call such as Follow(1001): gen_param_count is 1, and the callback is
                // left to the one-parameter overload.
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _remotePlayerUserId = LuaAPI.xlua_touint(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.Follow( _remotePlayerUserId );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.Follow!");
        }
        /// <summary>
        /// Binding for CancelFollow, with the same argument shapes as Follow: a numeric user id and
        /// an optional success callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_CancelFollow_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Two arguments: a Lua number id followed by something convertible to
                // VoidCallback.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    uint _remotePlayerUserId = LuaAPI.xlua_touint(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.CancelFollow( _remotePlayerUserId, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // One argument: only the id, so the shorter CancelFollow overload runs with no
                // success callback.
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _remotePlayerUserId = LuaAPI.xlua_touint(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CancelFollow( _remotePlayerUserId );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CancelFollow!");
        }
        /// <summary>
        /// Binding for SendFlower, with two, three or four arguments. The flower count comes last,
        /// after the callback, so a Lua caller cannot give a count without also passing a callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SendFlower_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 2 must be a real boolean: nil or 0 fail the LUA_TBOOLEAN test and no branch
                // matches. Slot 4, the count, must be a Lua number.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _receivedId = LuaAPI.xlua_touint(L, 1);
                    bool _directChat = LuaAPI.lua_toboolean(L, 2);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    // xlua_tointeger reads slot 4 as an int. For example, SendFlower(7, true, cb,
                    // 3) passes receivedId 7, directChat true and flowerCount 3.
                    int _flowerCount = LuaAPI.xlua_tointeger(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.SendFlower( _receivedId, _directChat, _successCallback, _flowerCount );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Three arguments leave flowerCount to the three-parameter SendFlower overload.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    uint _receivedId = LuaAPI.xlua_touint(L, 1);
                    bool _directChat = LuaAPI.lua_toboolean(L, 2);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.SendFlower( _receivedId, _directChat, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Two arguments: receiver id and boolean only, so neither a callback nor a count
                // is passed on.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
                    uint _receivedId = LuaAPI.xlua_touint(L, 1);
                    bool _directChat = LuaAPI.lua_toboolean(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.SendFlower( _receivedId, _directChat );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SendFlower!");
        }
        /// <summary>
        /// Binding for SendCustomWords, which takes either one success callback or no arguments and
        /// returns one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SendCustomWords_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument that converts to VoidCallback selects the callback overload.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.SendCustomWords( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Matches only a call with no arguments at all. An explicit nil counts as one
                // argument, so it goes through the Assignable test above instead.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.SendCustomWords(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SendCustomWords!");
        }
        /// <summary>
        /// Binding for SendVoiceChat, with the same optional-callback shape as SendCustomWords.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SendVoiceChat_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A single callback argument; the delegate wraps the Lua function so SendVoiceChat
                // can call back into Lua.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.SendVoiceChat( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With no arguments the parameterless SendVoiceChat runs, and its result is still
                // pushed.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.SendVoiceChat(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SendVoiceChat!");
        }
        /// <summary>
        /// Binding for SetGuide: a numeric step, optionally followed by a success callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_SetGuide_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    // xlua_tointeger reads the step as an int. For example, SetGuide(3, cb) passes
                    // step 3 along with the wrapped callback.
                    int _step = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.SetGuide( _step, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Step only; the one-parameter overload runs without a callback.
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _step = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.SetGuide( _step );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SetGuide!");
        }
        /// <summary>
        /// Binding for RefreshShareInfo, taking an optional success callback and returning one
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshShareInfo_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument convertible to VoidCallback selects the callback overload.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshShareInfo( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // The empty call maps to the parameterless overload.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshShareInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshShareInfo!");
        }
        /// <summary>
        /// Binding for GetTheGoodsInfoAppStoreKey. It uses no translator and does not check the
        /// argument count, so extra Lua arguments are ignored and there is no invalid-arguments
        /// path; only an exception produces a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_GetTheGoodsInfoAppStoreKey_xlua_st_(RealStatePtr L)
		{
		    try {
            
            
                {
                    // Slot 1 is read without a type check. A Lua number there goes through
                    // lua_tostring instead of being rejected as it would be in the checked
                    // bindings.
                    string _goodsId = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetTheGoodsInfoAppStoreKey( _goodsId );
                        // The int result is pushed directly as a Lua integer with
                        // xlua_pushinteger, without going through the translator.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        /// <summary>
        /// Binding for GetTheGoodsInfoGooglePlayStoreKey, built the same way as the App Store
        /// lookup: one unchecked string slot and one integer result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_GetTheGoodsInfoGooglePlayStoreKey_xlua_st_(RealStatePtr L)
		{
		    try {
            
            
                {
                    // As in the App Store binding, the goods id is taken from slot 1 whatever Lua
                    // value is there.
                    string _goodsId = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetTheGoodsInfoGooglePlayStoreKey( _goodsId );
                        // The int result from the store lookup goes back to Lua as a single
                        // integer.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        /// <summary>
        /// Binding for QueryRechargeRecordsNoWait. The method returns nothing, so every matching
        /// branch pushes no value and returns 0, and the Lua caller receives no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_QueryRechargeRecordsNoWait_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 1 must convert to GameMessages.ModuleType, slot 2 to IntCallback and slot 3
                // to VoidCallback. Slot 2 uses a different delegate type from the VoidCallback
                // used elsewhere in this class.
                if(gen_param_count == 3&& translator.Assignable<GameMessages.ModuleType>(L, 1)&& translator.Assignable<Delegates.IntCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    // translator.Get fills the ModuleType enum from slot 1 through its out
                    // parameter; the declaration and the read share one line.
                    GameMessages.ModuleType _module;translator.Get(L, 1, out _module);
                    Delegates.IntCallback _successCallback = translator.GetDelegate<Delegates.IntCallback>(L, 2);
                    Delegates.VoidCallback _failedCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    // Because nothing is returned, nothing is pushed, and the following return 0
                    // reports zero results to Lua.
                    LocalPlayerDatabase.QueryRechargeRecordsNoWait( _module, _successCallback, _failedCallback );
                    
                    
                    
                    return 0;
                }
                // Two arguments: the module plus only the IntCallback, so the failure callback is
                // left to the two-parameter overload.
                if(gen_param_count == 2&& translator.Assignable<GameMessages.ModuleType>(L, 1)&& translator.Assignable<Delegates.IntCallback>(L, 2)) 
                {
                    GameMessages.ModuleType _module;translator.Get(L, 1, out _module);
                    Delegates.IntCallback _successCallback = translator.GetDelegate<Delegates.IntCallback>(L, 2);
                    LocalPlayerDatabase.QueryRechargeRecordsNoWait( _module, _successCallback );
                    
                    return 0;
                }
                // Module only; both callbacks are left to the one-parameter overload.
                if(gen_param_count == 1&& translator.Assignable<GameMessages.ModuleType>(L, 1)) 
                {
                    GameMessages.ModuleType _module;translator.Get(L, 1, out _module);
                    LocalPlayerDatabase.QueryRechargeRecordsNoWait( _module );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.QueryRechargeRecordsNoWait!");
        }
        /// <summary>
        /// Binding for RefreshFollowList, which returns nothing. Both forms, with one callback or
        /// with none, report zero results to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshFollowList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The single argument must convert to VoidCallback before it is wrapped and passed
                // on.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _voidCallBack = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    LocalPlayerDatabase.RefreshFollowList( _voidCallBack );
                    
                    return 0;
                }
                // With no arguments the parameterless overload runs, and nothing is pushed.
                if(gen_param_count == 0) 
                {
                    LocalPlayerDatabase.RefreshFollowList(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshFollowList!");
        }
        /// <summary>
        /// Binding for RefreshRelationCount, taking an optional callback. Unlike RefreshFollowList,
        /// its result is pushed as one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshRelationCount_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument convertible to VoidCallback selects the callback overload.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _voidCallBack = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshRelationCount( _voidCallBack );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // The empty call uses the parameterless overload and still returns one pushed
                // value.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshRelationCount(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshRelationCount!");
        }
        /// <summary>
        /// Binding for RefreshWitnessList, with the same optional-callback shape and one pushed
        /// result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshWitnessList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A single callback argument is wrapped as a VoidCallback and handed to the
                // refresh call.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _voidCallBack = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshWitnessList( _voidCallBack );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With no arguments the parameterless RefreshWitnessList runs.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshWitnessList(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshWitnessList!");
        }
        /// <summary>
        /// Binding for RefreshPlayerUnionInfo, which accepts a union id plus callback, a union id
        /// alone, or nothing. It is the only binding in this class with three call shapes built
        /// around a numeric slot.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshPlayerUnionInfo_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Two arguments: a Lua number union id followed by a VoidCallback.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    // xlua_tointeger reads the union id as an int.
                    int _unionId = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerUnionInfo( _unionId, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Id only, so the one-parameter overload runs without a success callback.
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _unionId = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerUnionInfo( _unionId );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With zero arguments the union id itself is left to the parameterless overload,
                // as in a Lua call RefreshPlayerUnionInfo().
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerUnionInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshPlayerUnionInfo!");
        }
        /// <summary>
        /// Binding for RefreshUnionRecommendList: a numeric list length, optionally followed by a
        /// success callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshUnionRecommendList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    // The length is read as an int. For example, RefreshUnionRecommendList(20)
                    // passes 20 to the one-parameter overload.
                    int _listLength = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionRecommendList( _listLength, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // Length only; no callback is passed on.
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _listLength = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionRecommendList( _listLength );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshUnionRecommendList!");
        }
        /// <summary>
        /// Binding for RefreshUnionPieceDonateList, taking an optional success callback and
        /// returning one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshUnionPieceDonateList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument convertible to VoidCallback selects the callback overload.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionPieceDonateList( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // The empty call uses the parameterless overload.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionPieceDonateList(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshUnionPieceDonateList!");
        }
        /// <summary>
        /// Binding for RefreshUnionReviewList, with the same optional-callback shape and one pushed
        /// result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshUnionReviewList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The single argument is checked as a VoidCallback before it is wrapped.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionReviewList( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With no arguments the parameterless RefreshUnionReviewList runs.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionReviewList(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshUnionReviewList!");
        }
        /// <summary>
        /// Binding for RefreshUnionNewsList. The union id is required here, unlike
        /// RefreshPlayerUnionInfo, so a call with no arguments reaches the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshUnionNewsList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Two arguments: a numeric union id, then a VoidCallback.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _unionId = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionNewsList( _unionId, _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    // Id only; the one-parameter overload runs without a callback.
                    int _unionId = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshUnionNewsList( _unionId );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshUnionNewsList!");
        }
        /// <summary>
        /// Binding for RefreshWishingTreeNewsList, the last entry in this class, taking an optional
        /// success callback and pushing one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_RefreshWishingTreeNewsList_xlua_st_(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument convertible to VoidCallback selects the callback overload.
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _successCallback = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshWishingTreeNewsList( _successCallback );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                // With no arguments the parameterless overload runs. Any other argument count or
                // type falls through to the error below.
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshWishingTreeNewsList(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshWishingTreeNewsList!");
        }
    }
}
