/*
 * Makes the scene class InGameScene usable from Lua through xLua. __Register fills the member
 * tables for instances and for the class, and every other static method here is a native callback
 * that Lua invokes with a raw state pointer. Each instance callback finds the ObjectTranslator for
 * that state, reads the InGameScene receiver from stack slot 1 and any arguments from slot 2
 * onward, forwards to the C# member, pushes any result and returns how many values it left on the
 * Lua stack. Exceptions raised on the C# side during conversion or the call are caught and turned
 * into Lua errors. Lua reaches a scene through the static Inst property, because construction from
 * Lua is refused.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own. Every value it reads or writes lives on an InGameScene object or
    /// on the static InGameScene.Inst, and each callback looks up its translator again from the
    /// state pointer instead of caching it.
    /// </summary>
    public class InGameSceneWrap
    {	
		
		
        /// <summary>
        /// Installs the whole binding for one Lua state. The translator found here comes from the
        /// same pool lookup by state pointer that every callback below repeats, so a callback
        /// invoked for this state works with the same translator that registered it.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			
			// Opens instance registration. The 0 matches the absence of any metamethod
			// registration below, and 26, 23 and 17 equal the counts of method, getter and setter
			// registrations that follow; keep these numbers in step with the lists when a member
			// is added or removed.
			Utils.BeginObjectRegister(typeof(InGameScene), L, translator, 0, 26, 23, 17, -1);
			
			// Each string is the key Lua uses after the colon, as in
			// scene:OnSlitherInViewSync(msg), and is bound to the static callback that unwraps the
			// receiver and forwards the call. The first sixteen entries take one network message
			// each and push no result.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSlitherInViewSync", _m_OnSlitherInViewSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSlitherBirthDeathSync", _m_OnSlitherBirthDeathSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSlitherHeadSync", _m_OnSlitherHeadSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPlayerInfoSync", _m_OnPlayerInfoSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSlitherBodySync", _m_OnSlitherBodySync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnFlyBeansSync", _m_OnFlyBeansSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnFlyBeansExtraSync", _m_OnFlyBeansExtraSync);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnFlyBeanDevoured", _m_OnFlyBeanDevoured);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanSpawned", _m_OnBeanSpawned);
			// OnBeanSpawned_2, OnBeanDevoured_2 and OnBeanRefresh_2 are separate Lua keys, each
			// bound to its own callback taking a different message type, so Lua picks the variant
			// by name and not by the type of the argument it passes.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanSpawned_2", _m_OnBeanSpawned_2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanDevoured", _m_OnBeanDevoured);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanDevoured_2", _m_OnBeanDevoured_2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanFromSlitherSpawned", _m_OnBeanFromSlitherSpawned);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanRefresh", _m_OnBeanRefresh);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanRefresh_2", _m_OnBeanRefresh_2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeanFromSlitherRefresh", _m_OnBeanFromSlitherRefresh);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDebugGizmosSphere", _m_OnDebugGizmosSphere);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDebugGizmosRect", _m_OnDebugGizmosRect);
			// The two Containes entries are predicates: each takes an array and an id and gives
			// Lua one boolean back.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ContainesSlitherID", _m_ContainesSlitherID);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ContainesFlyBeanID", _m_ContainesFlyBeanID);
			// FindSlither is a single Lua key for two C# overloads; its callback chooses between
			// them at run time by the Lua type of the argument.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FindSlither", _m_FindSlither);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FindFlyBean", _m_FindFlyBean);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BackToLobby", _m_BackToLobby);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSlitherNameInfo", _m_SetSlitherNameInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendSlitherCmd", _m_SendSlitherCmd);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsNull", _m_IsNull);
            
			
			// Getter entries let Lua read a member as scene.Name. There are 23 of them against 17
			// setters because PlayerInfo, Slithers, PlayerID, Radius, TimeLeft and Center have a
			// getter only and are therefore read-only from Lua.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsGameOver", _g_get_IsGameOver);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PlayerInfo", _g_get_PlayerInfo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Slithers", _g_get_Slithers);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PlayerID", _g_get_PlayerID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Radius", _g_get_Radius);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TimeLeft", _g_get_TimeLeft);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Center", _g_get_Center);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Camera", _g_get_m_Camera);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_WidthToView", _g_get_m_WidthToView);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_CameraViewAnimDuration", _g_get_m_CameraViewAnimDuration);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_CamaraViewFactor", _g_get_m_CamaraViewFactor);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_CollisionThreshold", _g_get_m_CollisionThreshold);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Border", _g_get_m_Border);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_BeanManager", _g_get_m_BeanManager);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_PlayerPrefab", _g_get_m_PlayerPrefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_OtherPrefab", _g_get_m_OtherPrefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_SlitherContainer", _g_get_m_SlitherContainer);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_FlyBeanContainer", _g_get_m_FlyBeanContainer);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ActivityFlyBeanName", _g_get_m_ActivityFlyBeanName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Background", _g_get_m_Background);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_LoadingGameTips", _g_get_m_LoadingGameTips);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OnGameEnd", _g_get_OnGameEnd);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ExtraViewSize", _g_get_m_ExtraViewSize);
            
			// Setters reuse the getter names, so scene.m_Border = t and scene.m_Border resolve to
			// a matching pair. A Lua assignment to one of the six read-only names finds no setter
			// registered here.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsGameOver", _s_set_IsGameOver);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Camera", _s_set_m_Camera);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_WidthToView", _s_set_m_WidthToView);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_CameraViewAnimDuration", _s_set_m_CameraViewAnimDuration);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_CamaraViewFactor", _s_set_m_CamaraViewFactor);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_CollisionThreshold", _s_set_m_CollisionThreshold);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Border", _s_set_m_Border);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_BeanManager", _s_set_m_BeanManager);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_PlayerPrefab", _s_set_m_PlayerPrefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_OtherPrefab", _s_set_m_OtherPrefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_SlitherContainer", _s_set_m_SlitherContainer);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_FlyBeanContainer", _s_set_m_FlyBeanContainer);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ActivityFlyBeanName", _s_set_m_ActivityFlyBeanName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Background", _s_set_m_Background);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_LoadingGameTips", _s_set_m_LoadingGameTips);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OnGameEnd", _s_set_OnGameEnd);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ExtraViewSize", _s_set_m_ExtraViewSize);
            
			// Closes instance registration; the five nulls supply no extra indexer hooks, so
			// member lookup on an instance relies on the tables filled above.
			Utils.EndObjectRegister(typeof(InGameScene), L, translator, null, null,
			    null, null, null);

		    // Opens class registration. __CreateInstance answers calls to the class table itself,
		    // and the three 1s match the one class field, one static getter and one static setter
		    // registered below.
		    Utils.BeginClassRegister(typeof(InGameScene), L, __CreateInstance, 1, 1, 1);
			// Exposes the System.Type of the scene class as a plain field of the class table,
			// readable in Lua as InGameScene.UnderlyingSystemType.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(InGameScene));
			
            // Inst is the static entry point; Lua reads it as InGameScene.Inst without any
            // receiver.
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "Inst", _g_get_Inst);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "Inst", _s_set_Inst);
            
			
			// Closes class registration; after this the class table and the instance tables are
			// both ready for Lua code in this state.
			Utils.EndClassRegister(typeof(InGameScene), L, translator);
        }
		
		
        /// <summary>
        /// Runs when Lua calls the class table as a function, as in InGameScene(). It always raises
        /// a Lua error, so scene objects reach Lua only from C#, for example through the Inst
        /// getter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                // luaL_error raises the error and does not return normally; the int return only
                // satisfies the callback signature.
                return LuaAPI.luaL_error(L, "InGameScene does not have a constructor!");
            }
            catch(Exception e)
            {
                // Any exception while raising the first error is reported as a Lua error carrying
                // the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }        
        }
        
        
        
        
        
        /// <summary>
        /// Lua calls this as scene:OnSlitherInViewSync(msg): slot 1 holds the scene and slot 2 the
        /// RpcSlitherInViewSync message. Nothing is pushed, so Lua receives no values from the
        /// call.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnSlitherInViewSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The receiver is resolved from slot 1 before the try block, so this lookup sits
            // outside the catch below; only argument conversion and the handler call are inside
            // it.
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    // Slot 2 is converted with the message class as the target type, and the cast
                    // gives the C# handler the exact message type it declares.
                    GameMessages.RpcSlitherInViewSync _request = (GameMessages.RpcSlitherInViewSync)translator.GetObject(L, 2, typeof(GameMessages.RpcSlitherInViewSync));
                    
                    // The handler runs inside this Lua call and has returned before Lua resumes,
                    // so anything it changes on the scene is visible to the next Lua statement.
                    gen_to_be_invoked.OnSlitherInViewSync( _request );
                    
                    
                    
                    // Returning 0 tells Lua the call produced no results; a Lua line such as local
                    // r = scene:OnSlitherInViewSync(msg) leaves r nil.
                    return 0;
                }
                
            } catch(Exception gen_e) {
                // Any exception from the conversion or the handler becomes a Lua error whose
                // message is "c# exception:" followed by the exception text, so a pcall around the
                // Lua call can catch it.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcSlitherBirthDeathSync from slot 2 to OnSlitherBirthDeathSync, using the
        /// same receiver, conversion, return-0 and error pattern as the in-view handler above.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnSlitherBirthDeathSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    // The message class differs from the in-view one, so a Lua caller must pass
                    // the birth/death message here and not reuse the other handler's message.
                    GameMessages.RpcSlitherBirthDeathSync _request = (GameMessages.RpcSlitherBirthDeathSync)translator.GetObject(L, 2, typeof(GameMessages.RpcSlitherBirthDeathSync));
                    
                    gen_to_be_invoked.OnSlitherBirthDeathSync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcSlitherHeadSync from slot 2 to OnSlitherHeadSync; no value is pushed
        /// back, so Lua learns of failure only through the raised error.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnSlitherHeadSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcSlitherHeadSync _request = (GameMessages.RpcSlitherHeadSync)translator.GetObject(L, 2, typeof(GameMessages.RpcSlitherHeadSync));
                    
                    gen_to_be_invoked.OnSlitherHeadSync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcPlayerInfoSync from slot 2 to OnPlayerInfoSync. The PlayerInfo getter
        /// further down reads the scene's player information back out.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnPlayerInfoSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcPlayerInfoSync _request = (GameMessages.RpcPlayerInfoSync)translator.GetObject(L, 2, typeof(GameMessages.RpcPlayerInfoSync));
                    
                    gen_to_be_invoked.OnPlayerInfoSync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcSlitherBodySync from slot 2 to OnSlitherBodySync; arguments past slot 2
        /// are never read and are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnSlitherBodySync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcSlitherBodySync _request = (GameMessages.RpcSlitherBodySync)translator.GetObject(L, 2, typeof(GameMessages.RpcSlitherBodySync));
                    
                    gen_to_be_invoked.OnSlitherBodySync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcFlyBeansSync from slot 2 to OnFlyBeansSync. FindFlyBean and
        /// ContainesFlyBeanID below are the Lua-side queries over fly beans.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnFlyBeansSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcFlyBeansSync _request = (GameMessages.RpcFlyBeansSync)translator.GetObject(L, 2, typeof(GameMessages.RpcFlyBeansSync));
                    
                    gen_to_be_invoked.OnFlyBeansSync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcFlyBeansExtraSync from slot 2 to OnFlyBeansExtraSync, a separate key from
        /// OnFlyBeansSync with its own message class.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnFlyBeansExtraSync(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcFlyBeansExtraSync _request = (GameMessages.RpcFlyBeansExtraSync)translator.GetObject(L, 2, typeof(GameMessages.RpcFlyBeansExtraSync));
                    
                    gen_to_be_invoked.OnFlyBeansExtraSync( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcFlyBeanDevoured from slot 2 to OnFlyBeanDevoured and returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnFlyBeanDevoured(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcFlyBeanDevoured _request = (GameMessages.RpcFlyBeanDevoured)translator.GetObject(L, 2, typeof(GameMessages.RpcFlyBeanDevoured));
                    
                    gen_to_be_invoked.OnFlyBeanDevoured( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcBeanSpawned from slot 2 to OnBeanSpawned; the _2 variant below takes an
        /// RpcBeanSpawnedByWidth instead.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanSpawned(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanSpawned _request = (GameMessages.RpcBeanSpawned)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanSpawned));
                    
                    gen_to_be_invoked.OnBeanSpawned( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Lua calls this as scene:OnBeanSpawned_2(msg) with an RpcBeanSpawnedByWidth; the C#
        /// method it reaches is OnBeanSpawned_2, not OnBeanSpawned.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanSpawned_2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanSpawnedByWidth _request = (GameMessages.RpcBeanSpawnedByWidth)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanSpawnedByWidth));
                    
                    gen_to_be_invoked.OnBeanSpawned_2( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcBeanDevoured from slot 2 to OnBeanDevoured; the _2 variant below takes
        /// RpcBeanDevoured_2.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanDevoured(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanDevoured _request = (GameMessages.RpcBeanDevoured)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanDevoured));
                    
                    gen_to_be_invoked.OnBeanDevoured( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Lua calls this as scene:OnBeanDevoured_2(msg) with an RpcBeanDevoured_2, which is a
        /// different message class from the one OnBeanDevoured takes.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanDevoured_2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanDevoured_2 _request = (GameMessages.RpcBeanDevoured_2)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanDevoured_2));
                    
                    gen_to_be_invoked.OnBeanDevoured_2( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcBeanFromSlitherSpawned from slot 2 to OnBeanFromSlitherSpawned and
        /// returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanFromSlitherSpawned(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanFromSlitherSpawned _request = (GameMessages.RpcBeanFromSlitherSpawned)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanFromSlitherSpawned));
                    
                    gen_to_be_invoked.OnBeanFromSlitherSpawned( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcBeanRefresh from slot 2 to OnBeanRefresh; the _2 variant below takes an
        /// RpcBeanRefreshByWidth instead.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanRefresh(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanRefresh _request = (GameMessages.RpcBeanRefresh)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanRefresh));
                    
                    gen_to_be_invoked.OnBeanRefresh( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Lua calls this as scene:OnBeanRefresh_2(msg) with an RpcBeanRefreshByWidth; the name
        /// suffix, not the argument, selects this handler.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanRefresh_2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanRefreshByWidth _request = (GameMessages.RpcBeanRefreshByWidth)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanRefreshByWidth));
                    
                    gen_to_be_invoked.OnBeanRefresh_2( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcBeanFromSlitherRefresh from slot 2 to OnBeanFromSlitherRefresh and
        /// returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnBeanFromSlitherRefresh(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcBeanFromSlitherRefresh _request = (GameMessages.RpcBeanFromSlitherRefresh)translator.GetObject(L, 2, typeof(GameMessages.RpcBeanFromSlitherRefresh));
                    
                    gen_to_be_invoked.OnBeanFromSlitherRefresh( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcDebugGizmosSphere from slot 2 to OnDebugGizmosSphere; no result is
        /// returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnDebugGizmosSphere(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcDebugGizmosSphere _request = (GameMessages.RpcDebugGizmosSphere)translator.GetObject(L, 2, typeof(GameMessages.RpcDebugGizmosSphere));
                    
                    gen_to_be_invoked.OnDebugGizmosSphere( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an RpcDebugGizmosRect from slot 2 to OnDebugGizmosRect; no result is returned
        /// to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_OnDebugGizmosRect(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.RpcDebugGizmosRect _request = (GameMessages.RpcDebugGizmosRect)translator.GetObject(L, 2, typeof(GameMessages.RpcDebugGizmosRect));
                    
                    gen_to_be_invoked.OnDebugGizmosRect( _request );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes two arguments after the receiver: an array of SlitherHeadInfo in slot 2 and an id
        /// in slot 3. The boolean answer from C# is pushed and 1 is returned, so Lua receives it as
        /// the value of the call.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_ContainesSlitherID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.SlitherHeadInfo[] _infos = (GameMessages.SlitherHeadInfo[])translator.GetObject(L, 2, typeof(GameMessages.SlitherHeadInfo[]));
                    // xlua_touint reads the Lua number as an unsigned 32-bit id, the same type the
                    // PlayerID getter pushes, so an id read from PlayerID can be passed straight
                    // back here.
                    uint _id = LuaAPI.xlua_touint(L, 3);
                    
                    bool gen_ret = gen_to_be_invoked.ContainesSlitherID( _infos, _id );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    // One value, the boolean, is left on the stack for Lua.
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same shape as ContainesSlitherID but over an array of FlyBeanInfo; slot 3 again carries
        /// the id as a uint.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_ContainesFlyBeanID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                        
            try {
                
                
                {
                    GameMessages.FlyBeanInfo[] _infos = (GameMessages.FlyBeanInfo[])translator.GetObject(L, 2, typeof(GameMessages.FlyBeanInfo[]));
                    uint _id = LuaAPI.xlua_touint(L, 3);
                    
                    bool gen_ret = gen_to_be_invoked.ContainesFlyBeanID( _infos, _id );
                    // The result is pushed as a Lua boolean, so Lua can use it directly in an if.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Dispatches one Lua key to two C# overloads, choosing by the Lua type of the single
        /// argument: a number selects the uint id overload, a string or nil selects the name
        /// overload.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_FindSlither(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            // lua_gettop counts every value on the stack including the receiver, so
            // scene:FindSlither(7) gives 2. Any other count skips both branches and ends in the
            // argument error below.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Numbers are checked first, so scene:FindSlither(42) takes the uint branch.
                // lua_type reports a numeric string such as "42" as a string, so that call goes to
                // the name overload instead.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _userID = LuaAPI.xlua_touint(L, 2);
                    
                    var gen_ret = gen_to_be_invoked.FindSlither( _userID );
                    // translator.Push picks the Lua form from the found object; a null result
                    // reaches Lua as nil.
                    translator.Push(L, gen_ret);
                        
                    
                    
                    return 1;
                }
                // nil is accepted together with strings, so scene:FindSlither(nil) calls the name
                // overload rather than failing.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _playerName = LuaAPI.lua_tostring(L, 2);
                    
                    var gen_ret = gen_to_be_invoked.FindSlither( _playerName );
                    translator.Push(L, gen_ret);
                        
                    
                    
                    return 1;
                }
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the argument count is not 2, or the argument is neither number, string
            // nor nil, for example a table or a boolean; the error names the method so the Lua
            // traceback points at this call.
            return LuaAPI.luaL_error(L, "invalid arguments to InGameScene.FindSlither!");
        }
        
        /// <summary>
        /// Unlike FindSlither there is one overload and no count or type check: slot 2 is read with
        /// xlua_touint whatever it holds.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_FindFlyBean(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    uint _beanID = LuaAPI.xlua_touint(L, 2);
                    
                        var gen_ret = gen_to_be_invoked.FindFlyBean( _beanID );
                        // The fly bean, or nil for a null result, is pushed as the single return
                        // value.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes nothing beyond the receiver and returns nothing to Lua; any extra arguments Lua
        /// passes are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_BackToLobby(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.BackToLobby(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Slot 2 must convert to a Slither object and slot 3 is read as the new length level, an
        /// unsigned 32-bit number; the call pushes nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_SetSlitherNameInfo(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    Slither _slither = (Slither)translator.GetObject(L, 2, typeof(Slither));
                    uint _newLengthLevel = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.SetSlitherNameInfo( _slither, _newLengthLevel );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Lua calls this as scene:SendSlitherCmd(dir, speedUp), with a Vector2 direction in slot 2
        /// and a flag in slot 3.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_SendSlitherCmd(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    // The Vector2 is read into a local through an out parameter because it is a
                    // value type, filled in place from slot 2.
                    UnityEngine.Vector2 _dir;translator.Get(L, 2, out _dir);
                    // lua_toboolean uses Lua truth: nil and false give false, any other value,
                    // including the number 0, gives true, so scene:SendSlitherCmd(d, 0) sends
                    // speedUp as true.
                    bool _speedUp = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.SendSlitherCmd( _dir, _speedUp );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns one boolean computed by the C# IsNull method on the receiver, so the answer
        /// comes from the object itself rather than from a nil comparison in Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof (LuaCSFunction))]
        static int _m_IsNull(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                        bool gen_ret = gen_to_be_invoked.IsNull(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Getters receive only the receiver in slot 1 and push exactly one value, hence the fixed
        /// return of 1 after the try block. IsGameOver goes through lua_pushboolean, so Lua sees
        /// true or false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_IsGameOver(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsGameOver);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// PlayerInfo has no setter; it is the read side that OnPlayerInfoSync feeds, pushed
        /// through the general translator.Push path.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PlayerInfo(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.PlayerInfo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read-only from Lua: no setter is registered for Slithers, so Lua can read the collection
        /// but cannot assign a new one through this binding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Slithers(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Slithers);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushed as an unsigned 32-bit value, matching the uint ids that FindSlither,
        /// ContainesSlitherID and ContainesFlyBeanID read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PlayerID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushuint(L, gen_to_be_invoked.PlayerID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushed with lua_pushnumber as a Lua number; with no setter registered, Lua cannot change
        /// the radius here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Radius(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Radius);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read-only number. Each access in Lua runs this callback again, so a Lua loop reading
        /// scene.TimeLeft gets the current value on every read rather than a snapshot.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_TimeLeft(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.TimeLeft);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Vector2 has its own push method, PushUnityEngineVector2, instead of the general Push
        /// used for object members; there is no setter for Center.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Center(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector2(L, gen_to_be_invoked.Center);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Readable and writable; the matching setter converts slot 2 back to a UnityEngine.Camera.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_Camera(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_Camera);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The AnimationCurve is pushed as an object; its setter expects an AnimationCurve in slot
        /// 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_WidthToView(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_WidthToView);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Float member pushed as a Lua number; the setter narrows the Lua number back to float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_CameraViewAnimDuration(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_CameraViewAnimDuration);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Float member pushed as a Lua number; the key keeps the spelling m_CamaraViewFactor, and
        /// Lua must use that exact spelling.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_CamaraViewFactor(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_CamaraViewFactor);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Float member pushed as a Lua number; writable through the matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_CollisionThreshold(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_CollisionThreshold);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Transform member pushed as an object; the setter converts slot 2 to a Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_Border(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_Border);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// m_BeanManager, m_PlayerPrefab and m_OtherPrefab all hold a DynamicPrefab, and their
        /// three setters convert to that same type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_BeanManager(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_BeanManager);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// DynamicPrefab member pushed as an object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_PlayerPrefab(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_PlayerPrefab);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// DynamicPrefab member pushed as an object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_OtherPrefab(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_OtherPrefab);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Transform member pushed as an object; m_FlyBeanContainer below has the same type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_SlitherContainer(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_SlitherContainer);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Transform member pushed as an object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_FlyBeanContainer(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_FlyBeanContainer);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushed with lua_pushstring, so Lua receives a plain Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_ActivityFlyBeanName(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.m_ActivityFlyBeanName);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// TiledBackground member pushed as an object; the setter converts slot 2 to
        /// TiledBackground.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_Background(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_Background);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// LoadingGameTips member pushed as an object; the setter converts slot 2 to
        /// LoadingGameTips.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_LoadingGameTips(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_LoadingGameTips);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The UnityEvent is pushed as an object, so Lua works with the event object that OnGameEnd
        /// holds at the time of the read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_OnGameEnd(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.OnGameEnd);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Float member pushed as a Lua number; the setter narrows it back to float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_ExtraViewSize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_ExtraViewSize);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Static getter: there is no receiver, so nothing is read from slot 1; the current
        /// InGameScene.Inst is pushed, and a null Inst reaches Lua as nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Inst(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, InGameScene.Inst);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters read the receiver from slot 1 and the new value from slot 2, assign it, and
        /// return 0 because nothing is pushed. With lua_toboolean, scene.IsGameOver = 0 stores
        /// true, since only nil and false are false in Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_IsGameOver(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsGameOver = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with Camera as the target type, and the cast gives the member its
        /// declared type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_Camera(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_Camera = (UnityEngine.Camera)translator.GetObject(L, 2, typeof(UnityEngine.Camera));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with AnimationCurve as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_WidthToView(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_WidthToView = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// lua_tonumber returns a double that the cast narrows to float; for example 0.1 is stored
        /// as the nearest float, about 0.100000001. A value Lua cannot read as a number yields 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_CameraViewAnimDuration(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_CameraViewAnimDuration = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same double-to-float narrowing as the duration setter; a non-numeric value is stored as
        /// 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_CamaraViewFactor(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_CamaraViewFactor = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same double-to-float narrowing; scene.m_CollisionThreshold = "1.5" stores 1.5, because
        /// lua_tonumber also accepts numeric strings.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_CollisionThreshold(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_CollisionThreshold = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with Transform as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_Border(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_Border = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with DynamicPrefab as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_BeanManager(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_BeanManager = (DynamicPrefab)translator.GetObject(L, 2, typeof(DynamicPrefab));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with DynamicPrefab as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_PlayerPrefab(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_PlayerPrefab = (DynamicPrefab)translator.GetObject(L, 2, typeof(DynamicPrefab));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with DynamicPrefab as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_OtherPrefab(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_OtherPrefab = (DynamicPrefab)translator.GetObject(L, 2, typeof(DynamicPrefab));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with Transform as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_SlitherContainer(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_SlitherContainer = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with Transform as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_FlyBeanContainer(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_FlyBeanContainer = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// lua_tostring also accepts a Lua number and yields its text form, so
        /// scene.m_ActivityFlyBeanName = 5 stores "5".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_ActivityFlyBeanName(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_ActivityFlyBeanName = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with TiledBackground as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_Background(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_Background = (TiledBackground)translator.GetObject(L, 2, typeof(TiledBackground));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Slot 2 is converted with LoadingGameTips as the target type before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_LoadingGameTips(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_LoadingGameTips = (LoadingGameTips)translator.GetObject(L, 2, typeof(LoadingGameTips));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces the OnGameEnd member with the UnityEvent converted from slot 2; reads through
        /// the getter afterwards return that new event object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_OnGameEnd(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OnGameEnd = (UnityEngine.Events.UnityEvent)translator.GetObject(L, 2, typeof(UnityEngine.Events.UnityEvent));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Narrows the Lua number in slot 2 to float; a non-numeric value is stored as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_ExtraViewSize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene gen_to_be_invoked = (InGameScene)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_ExtraViewSize = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
        /// <summary>
        /// Static setter: with no receiver, the new value sits in slot 1 instead of slot 2, which
        /// is why GetObject reads index 1 here, unlike each instance setter above. The value is
        /// passed to the static C# Inst, so later reads from Lua or C# see it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Inst(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                InGameScene.Inst = (InGameScene)translator.GetObject(L, 1, typeof(InGameScene));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
    }
}
