/*
 * Exposes GameLobbyUI to Lua through xLua by building two sets of tables in __Register. The object
 * set holds six instance methods and getter/setter pairs for the component's fields; the class set
 * holds a constructor, four static methods, the System.Type and the static Inst property. Every
 * callback follows one contract: it finds the ObjectTranslator for the calling Lua state, reads
 * self from stack slot 1 for instance members, converts the remaining slots to C# values, calls
 * GameLobbyUI and returns how many values it pushed. Any C# exception is caught and re-raised as a
 * Lua error carrying the exception text, so Lua code can trap it with pcall.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and no state of its own, so all data read or written lives in
    /// GameLobbyUI instances or in GameLobbyUI.Inst.
    /// </summary>
    public class GameLobbyUIWrap
    {
        /// <summary>
        /// Runs in two phases that must not interleave: BeginObjectRegister/EndObjectRegister build
        /// the tables used for instances, then BeginClassRegister/EndClassRegister build the table
        /// for the type itself. Each Begin leaves working tables on the Lua stack, and the *_IDX
        /// constants passed to RegisterFunc select which of those tables receives an entry, so
        /// nothing else may be pushed between a Begin and its End.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			Type __type = typeof(GameLobbyUI);
			// Translators are kept per Lua state, so looking one up by L keeps object handles tied
			// to the state this registration is for.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The four trailing numbers give the expected counts of metamethods, instance methods,
			// getters and setters and are used to size the tables it creates; the zero means no
			// operator metamethods are added for this type.
			Utils.BeginObjectRegister(__type, L, translator, 0, 6, 38, 38);
			
			// Instance methods are called from Lua with colon syntax, for example
			// lobby:RefreshOverDayInfo(), which is what places the object in stack slot 1 for the
			// callbacks below.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RefreshOverDayInfo", _m_RefreshOverDayInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStartInfiniteClicked", _m_OnStartInfiniteClicked);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStartGameClicked", _m_OnStartGameClicked);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStartMessGameClicked", _m_OnStartMessGameClicked);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnStartBattleRoyaleClicked", _m_OnStartBattleRoyaleClicked);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsNull", _m_IsNull);
			
			// Getter names match the C# field names exactly, so a Lua read of lobby.m_StartPanel
			// is routed to _g_get_m_StartPanel through the getter table filled here.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_LegacyNoticeUI", _g_get_m_LegacyNoticeUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_GraphicNoticeUI", _g_get_m_GraphicNoticeUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_GradeSummaryUI", _g_get_m_GradeSummaryUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_JackpotMatchUI", _g_get_m_JackpotMatchUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_JackptRoomUI", _g_get_m_JackptRoomUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MessRoomsUI", _g_get_m_MessRoomsUI);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_StartPanel", _g_get_m_StartPanel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ButtonsPanel", _g_get_m_ButtonsPanel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_SkinPanel", _g_get_m_SkinPanel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_SharingButton", _g_get_m_SharingButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_GradeButton", _g_get_m_GradeButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_WitnessButton", _g_get_m_WitnessButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MatchButton", _g_get_m_MatchButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_CarnivalButton", _g_get_m_CarnivalButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_TeamButton", _g_get_m_TeamButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_InfiniteButton", _g_get_m_InfiniteButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_TreasureButton", _g_get_m_TreasureButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_HangWidgetGiftButton", _g_get_m_HangWidgetGiftButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Menu", _g_get_m_Menu);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MenuRedPoint", _g_get_m_MenuRedPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MailRedPoint", _g_get_m_MailRedPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_RandomStoreRedPoint", _g_get_m_RandomStoreRedPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_StartGameTips", _g_get_m_StartGameTips);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_EndLessGameTips", _g_get_m_EndLessGameTips);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MaxPauseTime", _g_get_m_MaxPauseTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_TeamPlayStartButton", _g_get_m_TeamPlayStartButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_RandomStoreButton", _g_get_m_RandomStoreButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_LuckyToyButton", _g_get_m_LuckyToyButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_BoxActivityButton", _g_get_m_BoxActivityButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MessStartButton", _g_get_m_MessStartButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_EvolutionButton", _g_get_m_EvolutionButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_GradeRewardButton", _g_get_m_GradeRewardButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_MailButton", _g_get_m_MailButton);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_UnionButton", _g_get_m_UnionButton);
            
			// Each field given a getter above gets a setter here under the same name, so Lua can
			// both read and replace every one of these references; a field left out of this block
			// would be read-only from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_LegacyNoticeUI", _s_set_m_LegacyNoticeUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_GraphicNoticeUI", _s_set_m_GraphicNoticeUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_GradeSummaryUI", _s_set_m_GradeSummaryUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_JackpotMatchUI", _s_set_m_JackpotMatchUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_JackptRoomUI", _s_set_m_JackptRoomUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MessRoomsUI", _s_set_m_MessRoomsUI);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_StartPanel", _s_set_m_StartPanel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ButtonsPanel", _s_set_m_ButtonsPanel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_SkinPanel", _s_set_m_SkinPanel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_SharingButton", _s_set_m_SharingButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_GradeButton", _s_set_m_GradeButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_WitnessButton", _s_set_m_WitnessButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MatchButton", _s_set_m_MatchButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_CarnivalButton", _s_set_m_CarnivalButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_TeamButton", _s_set_m_TeamButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_InfiniteButton", _s_set_m_InfiniteButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_TreasureButton", _s_set_m_TreasureButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_HangWidgetGiftButton", _s_set_m_HangWidgetGiftButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Menu", _s_set_m_Menu);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MenuRedPoint", _s_set_m_MenuRedPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MailRedPoint", _s_set_m_MailRedPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_RandomStoreRedPoint", _s_set_m_RandomStoreRedPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_StartGameTips", _s_set_m_StartGameTips);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_EndLessGameTips", _s_set_m_EndLessGameTips);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MaxPauseTime", _s_set_m_MaxPauseTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_TeamPlayStartButton", _s_set_m_TeamPlayStartButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_RandomStoreButton", _s_set_m_RandomStoreButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_LuckyToyButton", _s_set_m_LuckyToyButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_BoxActivityButton", _s_set_m_BoxActivityButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MessStartButton", _s_set_m_MessStartButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_EvolutionButton", _s_set_m_EvolutionButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_GradeRewardButton", _s_set_m_GradeRewardButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_MailButton", _s_set_m_MailButton);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_UnionButton", _s_set_m_UnionButton);
            
			// Closes the object phase; the null arguments mean no custom indexer callbacks are
			// installed, so field access goes only through the getter and setter tables built
			// above.
			Utils.EndObjectRegister(__type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the handler for calling the class table, so GameLobbyUI()
		    // in Lua constructs an object. The 5 sizes the class table for four static methods
		    // plus UnderlyingSystemType, and the two 1s cover the single static getter and setter,
		    // Inst.
		    Utils.BeginClassRegister(__type, L, __CreateInstance, 5, 1, 1);
			
			//register static methods
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OnStartGameTimeOut", _m_OnStartGameTimeOut_xlua_st_);
			// Static methods are called with dot syntax, such as GameLobbyUI.OnAutoMatch(), so
			// their arguments begin at stack slot 1 with no object in front of them.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OnAutoMatch", _m_OnAutoMatch_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OnAutoStartGame", _m_OnAutoStartGame_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "TryContinueIngame", _m_TryContinueIngame_xlua_st_);
			
			// Gives Lua the System.Type for GameLobbyUI as a plain value, for C# APIs that take a
			// Type argument.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", __type);
			
			// Inst is reachable from Lua as GameLobbyUI.Inst through the class getter table rather
			// than the per-object one.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "Inst", _g_get_Inst);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "Inst", _s_set_Inst);
			
			// Pops the class-phase working tables; after this the type is fully visible to Lua.
			Utils.EndClassRegister(__type, L, translator);
        }

        /// <summary>
        /// Constructor callback. When Lua calls the class table, the table itself is passed as the
        /// first stack value, so a stack height of exactly 1 means a call with no user arguments.
        /// GameLobbyUI() succeeds; GameLobbyUI(x) has height 2, matches nothing and falls through
        /// to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    GameLobbyUI gen_ret = new GameLobbyUI();
					// Push hands Lua a handle to the new object; returning 1 tells Lua that one
					// result is on the stack.
					translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Concatenating the exception uses its ToString, so the Lua error text carries the
                // exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the stack height is not 1, so it reports a wrong call shape rather
            // than a failure inside the constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to GameLobbyUI constructor!");
            
        }
        
        /// <summary>
        /// Wrapper for RefreshOverDayInfo. It checks neither argument count nor type: extra
        /// arguments are ignored, a slot-1 value of another type makes the cast throw, and a null
        /// object makes the call throw; the catch turns either exception into a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RefreshOverDayInfo(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            		// FastGetCSObj resolves the handle in slot 1 back to the C# object it stands
            		// for; the cast then fixes the expected type.
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
            
            
            
                    
                    {
                        
                        gen_to_be_invoked.RefreshOverDayInfo(  );
                        
                        
                        
                        // The method is void and nothing is pushed, so the wrapper reports zero
                        // results to Lua.
                        return 0;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Same shape as the RefreshOverDayInfo wrapper: the object comes from slot 1, no other
        /// argument is read, and nothing is returned. Lua must call it as
        /// lobby:OnStartInfiniteClicked(); dot syntax with no object leaves slot 1 empty and the
        /// call fails with a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnStartInfiniteClicked(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
            
            
            
                    
                    {
                        
                        // Any exception thrown by the handler itself also lands in the catch
                        // below, so Lua sees handler failures and bad-object failures the same
                        // way.
                        gen_to_be_invoked.OnStartInfiniteClicked(  );
                        
                        
                        
                        return 0;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Wrapper for OnStartGameClicked with the same contract: self in slot 1, all further
        /// arguments ignored, zero results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnStartGameClicked(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
            
            
            
                    
                    {
                        
                        // Runs synchronously on the Lua caller's thread; control returns to Lua
                        // only after the C# handler finishes or throws.
                        gen_to_be_invoked.OnStartGameClicked(  );
                        
                        
                        
                        return 0;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Wrapper for OnStartMessGameClicked; like the other click wrappers it reads only slot 1
        /// and reports zero results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnStartMessGameClicked(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
            
            
            
                    
                    {
                        
                        gen_to_be_invoked.OnStartMessGameClicked(  );
                        
                        
                        
                        return 0;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Wrapper for OnStartBattleRoyaleClicked; no argument after the object is read, so values
        /// passed after the object have no effect.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnStartBattleRoyaleClicked(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
            
            
            
                    
                    {
                        
                        // The call runs on the object resolved from slot 1, so it acts on
                        // whichever GameLobbyUI Lua used with colon syntax, not on
                        // GameLobbyUI.Inst.
                        gen_to_be_invoked.OnStartBattleRoyaleClicked(  );
                        
                        
                        
                        return 0;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        /// <summary>
        /// Static OnStartGameTimeOut with two accepted shapes picked by argument count. (mode, n)
        /// passes n as priceIndex; (mode) passes 0. Example: GameLobbyUI.OnStartGameTimeOut(mode,
        /// 3) has stack height 2, passes both type tests and calls OnStartGameTimeOut(mode, 3).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnStartGameTimeOut_xlua_st_(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // The stack height is the number of arguments Lua passed, since static calls have
			    // no object in front.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 1 must convert to GamePlayMode and slot 2 must have Lua type number; a
                // numeric string such as "3" has type string and fails this test.
                if(gen_param_count == 2&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    // xlua_tointeger returns a 64-bit integer and the cast keeps its low 32 bits
                    // under C#'s default unchecked conversion, so an index outside the int range
                    // wraps instead of raising an error.
                    int _priceIndex = (int)LuaAPI.xlua_tointeger(L, 2);
                    
                    GameLobbyUI.OnStartGameTimeOut( _mode, _priceIndex );
                    
                    
                    
                    return 0;
                }
                // The one-argument form stands in for an omitted price index by passing 0, so
                // OnStartGameTimeOut(mode) behaves as OnStartGameTimeOut(mode, 0).
                if(gen_param_count == 1&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    
                    GameLobbyUI.OnStartGameTimeOut( _mode, 0 );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any other shape: no arguments, three or more, a mode that does not
            // convert, or (mode, "3"), which fails the number test and, having two arguments, also
            // the one-argument test.
            return LuaAPI.luaL_error(L, "invalid arguments to GameLobbyUI.OnStartGameTimeOut!");
            
        }
        
        /// <summary>
        /// Static OnAutoMatch with no translator lookup and no argument checks, so anything Lua
        /// passes is ignored. Every path inside the try returns, so there is no trailing
        /// invalid-arguments error; the only failure is an exception from OnAutoMatch itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnAutoMatch_xlua_st_(RealStatePtr L)
        {
		    try {
            
                
                {
                    
                    // Called with no arguments, so its behaviour depends only on state held
                    // elsewhere, not on anything Lua supplies.
                    GameLobbyUI.OnAutoMatch(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static OnAutoStartGame wrapper, built the same way as the OnAutoMatch one: no arguments
        /// read, zero results, and exceptions re-raised as Lua errors.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnAutoStartGame_xlua_st_(RealStatePtr L)
        {
		    try {
            
                
                {
                    
                    // Because no argument is checked, calling it with stray values from Lua still
                    // succeeds rather than reporting invalid arguments.
                    GameLobbyUI.OnAutoStartGame(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static TryContinueIngame, resolved by arity from six arguments down to two. The mode and
        /// runBeforeStart are required; onCanceled, onBegin, onEnd and onDiff are optional from the
        /// right and passed as null when omitted. Example: TryContinueIngame(mode, a, b, c) has
        /// height 4, fails the 6 and 5 tests and calls TryContinueIngame(mode, a, b, c, null,
        /// null).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_TryContinueIngame_xlua_st_(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // Every branch below requires an exact count, so the branches never overlap and
			    // their order only affects which test runs first.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Six-argument form: each slot is tested with Assignable before anything is
                // converted, so a wrong type anywhere skips the whole branch.
                if(gen_param_count == 6&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)&& translator.Assignable<Delegates.VoidCallback>(L, 5)&& translator.Assignable<Delegates.VoidCallback>(L, 6)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    // GetDelegate converts the Lua value in slot 2 into a VoidCallback that the C#
                    // side can invoke later; the remaining callback slots are converted the same
                    // way.
                    Delegates.VoidCallback runBeforeStart = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback onCanceled = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    Delegates.VoidCallback onBegin = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    Delegates.VoidCallback onEnd = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    Delegates.VoidCallback onDiff = translator.GetDelegate<Delegates.VoidCallback>(L, 6);
                    
                    // All six values are supplied, so no callback is null in this form.
                    GameLobbyUI.TryContinueIngame( _mode, runBeforeStart, onCanceled, onBegin, onEnd, onDiff );
                    
                    
                    
                    return 0;
                }
                // Five-argument form; since the count is exact, a bad type in any slot leads to
                // the invalid-arguments error rather than to a shorter form.
                if(gen_param_count == 5&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)&& translator.Assignable<Delegates.VoidCallback>(L, 5)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    Delegates.VoidCallback runBeforeStart = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback onCanceled = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    Delegates.VoidCallback onBegin = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    Delegates.VoidCallback onEnd = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    
                    // onDiff was not supplied, so null is passed in its position.
                    GameLobbyUI.TryContinueIngame( _mode, runBeforeStart, onCanceled, onBegin, onEnd, null );
                    
                    
                    
                    return 0;
                }
                // Four-argument form: mode, runBeforeStart, onCanceled and onBegin.
                if(gen_param_count == 4&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    Delegates.VoidCallback runBeforeStart = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback onCanceled = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    Delegates.VoidCallback onBegin = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                    // onEnd and onDiff were omitted and are passed as null.
                    GameLobbyUI.TryContinueIngame( _mode, runBeforeStart, onCanceled, onBegin, null, null );
                    
                    
                    
                    return 0;
                }
                // Three-argument form: mode, runBeforeStart and onCanceled.
                if(gen_param_count == 3&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    Delegates.VoidCallback runBeforeStart = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback onCanceled = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                    // Only the first two callbacks are real; the last three are passed as null.
                    GameLobbyUI.TryContinueIngame( _mode, runBeforeStart, onCanceled, null, null, null );
                    
                    
                    
                    return 0;
                }
                // Shortest accepted form: mode plus runBeforeStart, with the last four callbacks
                // passed as null.
                if(gen_param_count == 2&& translator.Assignable<GameMessages.GamePlayMode>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    GameMessages.GamePlayMode _mode;translator.Get(L, 1, out _mode);
                    Delegates.VoidCallback runBeforeStart = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    // Four trailing nulls here; a call with only a mode (height 1) has no matching
                    // branch.
                    GameLobbyUI.TryContinueIngame( _mode, runBeforeStart, null, null, null, null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for a lone mode argument, for more than six arguments, or whenever a tested
            // slot has the wrong type for the branch its count selects.
            return LuaAPI.luaL_error(L, "invalid arguments to GameLobbyUI.TryContinueIngame!");
            
        }
        
        /// <summary>
        /// Unlike the void wrappers, this pushes the result of the object's own IsNull as a Lua
        /// boolean and so reports one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsNull(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            	    
            		GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                    
                    {
                        
                            bool gen_ret = gen_to_be_invoked.IsNull(  );
                            // lua_pushboolean maps the C# bool straight to Lua true or false.
                            LuaAPI.lua_pushboolean(L, gen_ret);
                        
                        
                        
                        return 1;
                    }
                    
            
            
        
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        
        
        
        
        /// <summary>
        /// Field getter used when Lua reads lobby.m_LegacyNoticeUI: the object is in slot 1, and
        /// Push converts the field's current UIPopup value to Lua. A null field arrives in Lua as
        /// nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_LegacyNoticeUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_LegacyNoticeUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Exactly one value has been pushed, so the getter reports one result.
            return 1;
        }
        
        /// <summary>
        /// Getter for m_GraphicNoticeUI, another UIPopup field; reads the field at call time, so
        /// Lua sees any value C# stored since the last read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_GraphicNoticeUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_GraphicNoticeUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_GradeSummaryUI, a UIPage field; returns nil to Lua while the field is null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_GradeSummaryUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_GradeSummaryUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_JackpotMatchUI, a UIPage field, following the same slot-1 object and
        /// one-result contract.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_JackpotMatchUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_JackpotMatchUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_JackptRoomUI, a UIPage field; the Lua key must be spelled exactly as the C#
        /// field name registered above.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_JackptRoomUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_JackptRoomUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MessRoomsUI, a UIPopup field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MessRoomsUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MessRoomsUI);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_StartPanel, a UIStateItem field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_StartPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_StartPanel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_ButtonsPanel, a UnityEngine.GameObject field; Push gives Lua a handle to
        /// the GameObject, so Lua can call GameObject methods on the result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_ButtonsPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_ButtonsPanel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_SkinPanel, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_SkinPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_SkinPanel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_SharingButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_SharingButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_SharingButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_GradeButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_GradeButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_GradeButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_WitnessButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_WitnessButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_WitnessButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MatchButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MatchButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MatchButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_CarnivalButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_CarnivalButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_CarnivalButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_TeamButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_TeamButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_TeamButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_InfiniteButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_InfiniteButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_InfiniteButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_TreasureButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_TreasureButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_TreasureButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_HangWidgetGiftButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_HangWidgetGiftButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_HangWidgetGiftButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_Menu, a UnityEngine.UI.Button field, which makes it the one field of this
        /// kind among the lobby widgets.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_Menu(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_Menu);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MenuRedPoint, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MenuRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MenuRedPoint);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MailRedPoint, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MailRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MailRedPoint);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_RandomStoreRedPoint, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_RandomStoreRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_RandomStoreRedPoint);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_StartGameTips, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_StartGameTips(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_StartGameTips);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_EndLessGameTips, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_EndLessGameTips(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_EndLessGameTips);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MaxPauseTime, the one numeric field. lua_pushnumber widens the float to a
        /// Lua double, so 2.5f reads back as 2.5, while 0.1f reads back as about 0.100000001490116
        /// because that is the float's exact value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MaxPauseTime(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_MaxPauseTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_TeamPlayStartButton, whose setter stores a TeamplayStartButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_TeamPlayStartButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_TeamPlayStartButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_RandomStoreButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_RandomStoreButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_RandomStoreButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_LuckyToyButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_LuckyToyButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_LuckyToyButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_BoxActivityButton, whose setter stores a BoxActivityButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_BoxActivityButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_BoxActivityButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MessStartButton, whose setter stores a MessStartButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MessStartButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MessStartButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_EvolutionButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_EvolutionButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_EvolutionButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_GradeRewardButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_GradeRewardButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_GradeRewardButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_MailButton, a GameObject field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_MailButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_MailButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for m_UnionButton, a GameObject field, the last instance getter registered.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_UnionButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_UnionButton);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static getter: no object sits in slot 1, so it pushes GameLobbyUI.Inst directly; Lua
        /// receives nil while Inst is null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Inst(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                translator.Push(L, GameLobbyUI.Inst);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Field setter used when Lua runs lobby.m_LegacyNoticeUI = v: the object is in slot 1 and
        /// v in slot 2. GetObject converts v for the UIPopup type and the cast stores it; assigning
        /// nil stores null. Any exception from conversion or the cast becomes a Lua error and
        /// leaves the field unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_LegacyNoticeUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_LegacyNoticeUI = (UIPopup)translator.GetObject(L, 2, typeof(UIPopup));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // An assignment produces no Lua value, so zero results are reported.
            return 0;
        }
        
        /// <summary>
        /// Setter for m_GraphicNoticeUI; the value in slot 2 is converted for UIPopup before it is
        /// stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_GraphicNoticeUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_GraphicNoticeUI = (UIPopup)translator.GetObject(L, 2, typeof(UIPopup));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_GradeSummaryUI; the value is converted for UIPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_GradeSummaryUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_GradeSummaryUI = (UIPage)translator.GetObject(L, 2, typeof(UIPage));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_JackpotMatchUI; the value is converted for UIPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_JackpotMatchUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_JackpotMatchUI = (UIPage)translator.GetObject(L, 2, typeof(UIPage));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_JackptRoomUI; the value is converted for UIPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_JackptRoomUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_JackptRoomUI = (UIPage)translator.GetObject(L, 2, typeof(UIPage));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MessRoomsUI; the value is converted for UIPopup.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MessRoomsUI(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MessRoomsUI = (UIPopup)translator.GetObject(L, 2, typeof(UIPopup));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_StartPanel; the value is converted for UIStateItem.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_StartPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_StartPanel = (UIStateItem)translator.GetObject(L, 2, typeof(UIStateItem));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_ButtonsPanel; the value in slot 2 must convert to a UnityEngine.GameObject,
        /// and nil clears the reference.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_ButtonsPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_ButtonsPanel = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_SkinPanel, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_SkinPanel(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_SkinPanel = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_SharingButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_SharingButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_SharingButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_GradeButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_GradeButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_GradeButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_WitnessButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_WitnessButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_WitnessButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MatchButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MatchButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MatchButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_CarnivalButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_CarnivalButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_CarnivalButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_TeamButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_TeamButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_TeamButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_InfiniteButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_InfiniteButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_InfiniteButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_TreasureButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_TreasureButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_TreasureButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_HangWidgetGiftButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_HangWidgetGiftButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_HangWidgetGiftButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_Menu; the value is converted for UnityEngine.UI.Button, so assigning a
        /// plain GameObject handle here differs from the neighbouring GameObject fields.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_Menu(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_Menu = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MenuRedPoint, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MenuRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MenuRedPoint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MailRedPoint, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MailRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MailRedPoint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_RandomStoreRedPoint, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_RandomStoreRedPoint(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_RandomStoreRedPoint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_StartGameTips, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_StartGameTips(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_StartGameTips = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_EndLessGameTips, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_EndLessGameTips(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_EndLessGameTips = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MaxPauseTime, the numeric field, which skips the translator and reads the
        /// Lua number directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MaxPauseTime(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                // lua_tonumber yields a double that is narrowed to float; a value that is neither
                // a number nor a numeric string reads as 0, so lobby.m_MaxPauseTime = "1.5" stores
                // 1.5 while lobby.m_MaxPauseTime = true stores 0.
                gen_to_be_invoked.m_MaxPauseTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_TeamPlayStartButton; the value is converted for TeamplayStartButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_TeamPlayStartButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_TeamPlayStartButton = (TeamplayStartButton)translator.GetObject(L, 2, typeof(TeamplayStartButton));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_RandomStoreButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_RandomStoreButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_RandomStoreButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_LuckyToyButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_LuckyToyButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_LuckyToyButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_BoxActivityButton; the value is converted for BoxActivityButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_BoxActivityButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_BoxActivityButton = (BoxActivityButton)translator.GetObject(L, 2, typeof(BoxActivityButton));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MessStartButton; the value is converted for MessStartButton.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MessStartButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MessStartButton = (MessStartButton)translator.GetObject(L, 2, typeof(MessStartButton));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_EvolutionButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_EvolutionButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_EvolutionButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_GradeRewardButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_GradeRewardButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_GradeRewardButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_MailButton, storing a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_MailButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_MailButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for m_UnionButton, storing a GameObject; last of the instance setters registered
        /// in __Register.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_UnionButton(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameLobbyUI gen_to_be_invoked = (GameLobbyUI)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_UnionButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
        /// <summary>
        /// Static setter for GameLobbyUI.Inst. With no object on the stack, the new value is in
        /// slot 1, not slot 2 as in the instance setters, so the two patterns cannot be swapped.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Inst(RealStatePtr L)
        {
		    try {
            	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Assigning nil from Lua sets Inst to null, after which the Inst getter returns
                // nil.
                GameLobbyUI.Inst = (GameLobbyUI)translator.GetObject(L, 1, typeof(GameLobbyUI));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
