/*
 * Exposes eleven static LocalPlayerDatabase operations to Lua scripts: time-limited and exchange
 * task refreshes, note board paging, writing, deleting and marking notes, reply-note paging and a
 * box activity refresh. Each entry point looks up the ObjectTranslator for the calling Lua state
 * and counts the arguments on the Lua stack. It then picks an overload by exact argument count
 * plus a type check on each slot. The matched arguments are converted to C# values and delegates,
 * the static method runs, and its GameAsyncCallback result is pushed back as the single Lua return
 * value. A thrown exception, or an argument list that fits no overload, becomes a Lua error
 * instead of escaping into native code.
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
        /// Lua entry for RefreshTimeLimitedTaskInfo, accepting (logId) or (logId,
        /// onFinishedBeforeClose). The MonoPInvokeCallback attribute ties it to the lua_CSFunction
        /// signature so native Lua can call it. That is why it receives only the raw state pointer
        /// and returns an int count of pushed results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshTimeLimitedTaskInfo_xlua_st_(System.IntPtr L)
        {
			// Resolved from the state pointer on every call. Every type check, delegate conversion
			// and push below goes through this one translator, so each Lua state converts values
			// with its own translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                // A C function sees only its own arguments on the stack, so the top index is the
                // argument count; for example, a script call passing (5, cb) yields 2.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Branches match on exact argument count, so they never overlap and their order
                // does not change which one runs. Slot 1 must carry the Lua number type tag, so a
                // numeric string fails. Slot 2 must pass the translator's VoidCallback
                // assignability test.
                if(gen_param_count == 2
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && translator.Assignable<Delegates.VoidCallback>(L, 2))
                {
                    // Read as a C# int; the branch condition has already proved slot 1 is a
                    // number, and no range check is made here before it is passed on.
                    int _logId = LuaAPI.xlua_tointeger(L, 1);
                    // The Lua value in slot 2 is wrapped as a VoidCallback delegate, so C# code
                    // can invoke the script's function through an ordinary delegate call.
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshTimeLimitedTaskInfo( _logId, _onFinishedBeforeClose );
                        // The GameAsyncCallback returned by the C# method is pushed onto the Lua
                        // stack, so the script receives it as the call's result.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // Returning 1 tells Lua that exactly one result, the pushed GameAsyncCallback,
                    // sits on top of the stack.
                    return 1;
                }
                // Single-argument form: the same numeric check on logId, and the C# overload
                // without a callback is called.
                if(gen_param_count == 1
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER))
                {
                    int _logId = LuaAPI.xlua_tointeger(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshTimeLimitedTaskInfo( _logId );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exceptions from argument conversion or from the called method are caught here so
                // they never cross into native Lua. The message joins a fixed prefix with the
                // exception's ToString text, which carries its type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched: a wrong count, such as three arguments, or a
            // wrong type in a slot, such as a string logId.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshTimeLimitedTaskInfo!");
            
        }
        
        /// <summary>
        /// Lua entry for RefreshTimeLimitedTaskTextMessage, which takes no id: either a single
        /// callback or no arguments at all.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshTimeLimitedTaskTextMessage_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // With one argument, the only accepted shape is a value the translator can assign
                // to VoidCallback; any other single value falls through to the invalid-arguments
                // error.
                if(gen_param_count == 1
                     && translator.Assignable<Delegates.VoidCallback>(L, 1))
                {
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshTimeLimitedTaskTextMessage( _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // An empty stack selects the parameterless overload; there are no slots, so no
                // type check is needed.
                if(gen_param_count == 0)
                {
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshTimeLimitedTaskTextMessage(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Also raised for two or more arguments, because only counts 0 and 1 are handled.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshTimeLimitedTaskTextMessage!");
            
        }
        
        /// <summary>
        /// Lua entry for RefreshExchangeTaskInfo; its argument shapes mirror the time-limited task
        /// refresh: a numeric logId with an optional trailing VoidCallback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshExchangeTaskInfo_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && translator.Assignable<Delegates.VoidCallback>(L, 2))
                {
                    // Slot 1 is read as a signed int logId, the same conversion the time-limited
                    // task entry uses.
                    int _logId = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshExchangeTaskInfo( _logId, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 1
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER))
                {
                    int _logId = LuaAPI.xlua_tointeger(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshExchangeTaskInfo( _logId );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A call with no arguments lands here as well: unlike the text-message refreshers,
            // this entry requires a logId.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshExchangeTaskInfo!");
            
        }
        
        /// <summary>
        /// Lua entry for RefreshExchangeTaskTextMessage, accepting an optional VoidCallback and
        /// nothing else.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshExchangeTaskTextMessage_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1
                     && translator.Assignable<Delegates.VoidCallback>(L, 1))
                {
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshExchangeTaskTextMessage( _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Zero arguments maps straight to the parameterless C# call.
                if(gen_param_count == 0)
                {
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshExchangeTaskTextMessage(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshExchangeTaskTextMessage!");
            
        }
        
        /// <summary>
        /// Lua entry for RefreshNoteBoard, with three accepted shapes: (page), (page,
        /// responseHandler) and (page, responseHandler, onFinishedBeforeClose). Callbacks can only
        /// be dropped from the end, so a callback given in the second position is always taken as
        /// the response handler.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshNoteBoard_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 2 must be assignable to Action<HttpResponseNoteBoard> and slot 3 to
                // VoidCallback. All checks run before any conversion, so a failed check converts
                // nothing and moves on to the next branch.
                if(gen_param_count == 3
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseNoteBoard>>(L, 2) && translator.Assignable<Delegates.VoidCallback>(L, 3))
                {
                    // The page is read unsigned via xlua_touint, unlike the signed int reads used
                    // for the task logIds.
                    uint _page = LuaAPI.xlua_touint(L, 1);
                    // The Lua function becomes an Action that takes an HttpResponseNoteBoard, so
                    // the script's handler receives that response object as its argument.
                    System.Action<GameMessages.HttpResponseNoteBoard> _onHttpResponseRefreshNoteBoard = translator.GetDelegate<System.Action<GameMessages.HttpResponseNoteBoard>>(L, 2);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshNoteBoard( _page, _onHttpResponseRefreshNoteBoard, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Two-argument form: page plus response handler only.
                if(gen_param_count == 2
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseNoteBoard>>(L, 2))
                {
                    uint _page = LuaAPI.xlua_touint(L, 1);
                    System.Action<GameMessages.HttpResponseNoteBoard> _onHttpResponseRefreshNoteBoard = translator.GetDelegate<System.Action<GameMessages.HttpResponseNoteBoard>>(L, 2);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshNoteBoard( _page, _onHttpResponseRefreshNoteBoard );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Page-only form; no handler is passed to C#.
                if(gen_param_count == 1
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER))
                {
                    uint _page = LuaAPI.xlua_touint(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshNoteBoard( _page );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised, for instance, for four arguments or when page is passed as a string.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshNoteBoard!");
            
        }
        
        /// <summary>
        /// Lua entry for RequestMoreNotes. noteId, subType and limit are required numbers, followed
        /// by up to three optional callbacks in a fixed order, so argument counts 3 to 6 are
        /// accepted.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RequestMoreNotes_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Six-argument form: slots 1 to 3 must be numbers, slot 4 an
                // Action<HttpResponseMoreNotes>, and slots 5 and 6 VoidCallbacks. Both of the last
                // two share one type, so swapping them in a script silently swaps onHttpLowVersion
                // and onFinishedBeforeClose without any error.
                if(gen_param_count == 6
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4) && translator.Assignable<Delegates.VoidCallback>(L, 5) && translator.Assignable<Delegates.VoidCallback>(L, 6))
                {
                    // noteId is read unsigned, while subType and limit are read as signed ints,
                    // matching the C# parameter types they are passed to.
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _subType = LuaAPI.xlua_tointeger(L, 2);
                    int _limit = LuaAPI.xlua_tointeger(L, 3);
                    System.Action<GameMessages.HttpResponseMoreNotes> _onHttpResponseRequestMoreNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4);
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 6);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestMoreNotes( _noteId, _subType, _limit, _onHttpResponseRequestMoreNotes, _onHttpLowVersion, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Five arguments: everything except onFinishedBeforeClose.
                if(gen_param_count == 5
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4) && translator.Assignable<Delegates.VoidCallback>(L, 5))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _subType = LuaAPI.xlua_tointeger(L, 2);
                    int _limit = LuaAPI.xlua_tointeger(L, 3);
                    System.Action<GameMessages.HttpResponseMoreNotes> _onHttpResponseRequestMoreNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4);
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestMoreNotes( _noteId, _subType, _limit, _onHttpResponseRequestMoreNotes, _onHttpLowVersion );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Four arguments: the three numbers plus the response handler.
                if(gen_param_count == 4
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _subType = LuaAPI.xlua_tointeger(L, 2);
                    int _limit = LuaAPI.xlua_tointeger(L, 3);
                    System.Action<GameMessages.HttpResponseMoreNotes> _onHttpResponseRequestMoreNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseMoreNotes>>(L, 4);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestMoreNotes( _noteId, _subType, _limit, _onHttpResponseRequestMoreNotes );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Numbers only; for example, (100, 2, 20) calls RequestMoreNotes(100u, 2, 20) with
                // no callbacks.
                if(gen_param_count == 3
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _subType = LuaAPI.xlua_tointeger(L, 2);
                    int _limit = LuaAPI.xlua_tointeger(L, 3);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestMoreNotes( _noteId, _subType, _limit );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for counts outside 3 to 6, or when any of the first three slots holds a
            // non-number.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestMoreNotes!");
            
        }
        
        /// <summary>
        /// Lua entry for WriteNote. It takes noteId, messageType and parentNoteId as numbers, a
        /// word as a string or nil, then up to three optional callbacks, so argument counts 4 to 7
        /// are accepted.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_WriteNote_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 4 passes only if it is nil or carries the Lua string type tag. A number
                // there fails, because only the tag is compared, so the script cannot rely on
                // number-to-string coercion for the word.
                if(gen_param_count == 7
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) &&((LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)) && translator.Assignable<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5) && translator.Assignable<Delegates.VoidCallback>(L, 6) && translator.Assignable<Delegates.VoidCallback>(L, 7))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _messageType = LuaAPI.xlua_tointeger(L, 2);
                    // parentNoteId is read unsigned here, like noteId, while messageType is read
                    // as a signed int.
                    uint _parentNoteId = LuaAPI.xlua_touint(L, 3);
                    // For a nil slot, xLua's lua_tostring wrapper yields null, so WriteNote can
                    // receive a null word.
                    string _ingameWord = LuaAPI.lua_tostring(L, 4);
                    // The typed response handler fills the parameter named onHttpResponseGeneric
                    // on the C# side.
                    System.Action<GameMessages.HttpResponseWriteNote> _onHttpResponseGeneric = translator.GetDelegate<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5);
                    // Slots 6 and 7 are both VoidCallbacks, so only their order in the script
                    // decides which becomes onHttpLowVersion and which becomes
                    // onFinishedBeforeClose.
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 6);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 7);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.WriteNote( _noteId, _messageType, _parentNoteId, _ingameWord, _onHttpResponseGeneric, _onHttpLowVersion, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Six arguments: drops only onFinishedBeforeClose.
                if(gen_param_count == 6
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) &&((LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)) && translator.Assignable<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5) && translator.Assignable<Delegates.VoidCallback>(L, 6))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _messageType = LuaAPI.xlua_tointeger(L, 2);
                    uint _parentNoteId = LuaAPI.xlua_touint(L, 3);
                    string _ingameWord = LuaAPI.lua_tostring(L, 4);
                    System.Action<GameMessages.HttpResponseWriteNote> _onHttpResponseGeneric = translator.GetDelegate<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5);
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 6);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.WriteNote( _noteId, _messageType, _parentNoteId, _ingameWord, _onHttpResponseGeneric, _onHttpLowVersion );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Five arguments: the word plus the response handler.
                if(gen_param_count == 5
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) &&((LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)) && translator.Assignable<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _messageType = LuaAPI.xlua_tointeger(L, 2);
                    uint _parentNoteId = LuaAPI.xlua_touint(L, 3);
                    string _ingameWord = LuaAPI.lua_tostring(L, 4);
                    System.Action<GameMessages.HttpResponseWriteNote> _onHttpResponseGeneric = translator.GetDelegate<System.Action<GameMessages.HttpResponseWriteNote>>(L, 5);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.WriteNote( _noteId, _messageType, _parentNoteId, _ingameWord, _onHttpResponseGeneric );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // The minimal form; a call such as (0, 1, 0, nil) matches here and sends a null
                // word with no callbacks.
                if(gen_param_count == 4
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _messageType = LuaAPI.xlua_tointeger(L, 2);
                    uint _parentNoteId = LuaAPI.xlua_touint(L, 3);
                    string _ingameWord = LuaAPI.lua_tostring(L, 4);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.WriteNote( _noteId, _messageType, _parentNoteId, _ingameWord );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised, for example, when the word is a table or when fewer than four arguments
            // arrive.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.WriteNote!");
            
        }
        
        /// <summary>
        /// Lua entry for DeleteNote: (noteId, parentNoteId) with an optional trailing VoidCallback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DeleteNote_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<Delegates.VoidCallback>(L, 3))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    // parentNoteId is read as a signed int here, whereas WriteNote reads its
                    // parentNoteId slot unsigned; each read produces the type its C# call
                    // receives.
                    int _parentNoteId = LuaAPI.xlua_tointeger(L, 2);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.DeleteNote( _noteId, _parentNoteId, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _parentNoteId = LuaAPI.xlua_tointeger(L, 2);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.DeleteNote( _noteId, _parentNoteId );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for a single argument, or for a non-number in either id slot.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.DeleteNote!");
            
        }
        
        /// <summary>
        /// Lua entry for MarkNote: two numeric ids, a MessageMarkType value and an optional
        /// VoidCallback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_MarkNote_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 3 is checked through the translator's Assignable for MessageMarkType rather
                // than against a plain Lua type tag. Which Lua values count as that type is
                // therefore decided by the translator.
                if(gen_param_count == 4
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<GameMessages.MessageMarkType>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _parentNoteId = LuaAPI.xlua_tointeger(L, 2);
                    // translator.Get fills _markType through an out parameter, converting slot 3
                    // under the same translator that accepted it in the check.
                    GameMessages.MessageMarkType _markType;translator.Get(L, 3, out _markType);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.MarkNote( _noteId, _parentNoteId, _markType, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Three-argument form without the callback.
                if(gen_param_count == 3
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<GameMessages.MessageMarkType>(L, 3))
                {
                    uint _noteId = LuaAPI.xlua_touint(L, 1);
                    int _parentNoteId = LuaAPI.xlua_tointeger(L, 2);
                    GameMessages.MessageMarkType _markType;translator.Get(L, 3, out _markType);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.MarkNote( _noteId, _parentNoteId, _markType );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised for counts other than 3 and 4, or when slot 3 fails the MessageMarkType
            // check.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.MarkNote!");
            
        }
        
        /// <summary>
        /// Lua entry for RequestReplyNotes: page and limit as numbers, then up to three optional
        /// callbacks, so argument counts 2 to 5 are accepted.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RequestReplyNotes_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slots 4 and 5 are both VoidCallbacks, so only their position tells
                // onHttpLowVersion from onFinishedBeforeClose.
                if(gen_param_count == 5
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4) && translator.Assignable<Delegates.VoidCallback>(L, 5))
                {
                    // Unlike RefreshNoteBoard, page is read here as a signed int, as is limit.
                    int _page = LuaAPI.xlua_tointeger(L, 1);
                    int _limit = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseReplyNotes> _onHttpResponseRequestReplyNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3);
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestReplyNotes( _page, _limit, _onHttpResponseRequestReplyNotes, _onHttpLowVersion, _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 4
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3) && translator.Assignable<Delegates.VoidCallback>(L, 4))
                {
                    int _page = LuaAPI.xlua_tointeger(L, 1);
                    int _limit = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseReplyNotes> _onHttpResponseRequestReplyNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3);
                    Delegates.VoidCallback _onHttpLowVersion = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestReplyNotes( _page, _limit, _onHttpResponseRequestReplyNotes, _onHttpLowVersion );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 3
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && translator.Assignable<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3))
                {
                    int _page = LuaAPI.xlua_tointeger(L, 1);
                    int _limit = LuaAPI.xlua_tointeger(L, 2);
                    System.Action<GameMessages.HttpResponseReplyNotes> _onHttpResponseRequestReplyNotes = translator.GetDelegate<System.Action<GameMessages.HttpResponseReplyNotes>>(L, 3);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestReplyNotes( _page, _limit, _onHttpResponseRequestReplyNotes );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2
                     && (LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
                {
                    // For example, (1, 20) calls RequestReplyNotes(1, 20) with no handlers.
                    int _page = LuaAPI.xlua_tointeger(L, 1);
                    int _limit = LuaAPI.xlua_tointeger(L, 2);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RequestReplyNotes( _page, _limit );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised for fewer than two or more than five arguments, or a non-number page or
            // limit.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestReplyNotes!");
            
        }
        
        /// <summary>
        /// Lua entry for RefreshBoxActivityInfo, which takes only an optional VoidCallback, the
        /// same shape as the two text-message refreshers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RefreshBoxActivityInfo_xlua_st_(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A single argument the translator does not accept as a VoidCallback fails here
                // and also fails the zero-count branch, ending in the invalid-arguments error.
                if(gen_param_count == 1
                     && translator.Assignable<Delegates.VoidCallback>(L, 1))
                {
                    Delegates.VoidCallback _onFinishedBeforeClose = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshBoxActivityInfo( _onFinishedBeforeClose );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 0)
                {
                    
                        GameMessages.GameAsyncCallback gen_ret = LocalPlayerDatabase.RefreshBoxActivityInfo(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // As in every entry point here, an exception from the C# call is reported to Lua
                // with the prefix and the full exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any argument count above one, or for a single argument that is not a
            // callback.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshBoxActivityInfo!");
            
        }
        
		
		
		
		
    }
}
