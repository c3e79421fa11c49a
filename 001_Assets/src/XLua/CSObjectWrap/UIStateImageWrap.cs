/*
 * Exposes UIStateImage to Lua through xLua. __Register fills an instance metatable with three
 * methods and getter/setter pairs for three members, then builds a class table that creates new
 * instances when called. Each callback finds the ObjectTranslator for the calling Lua state, reads
 * the target from stack slot 1, forwards to the C# member and pushes any result back. It returns
 * the number of values left for Lua. A C# exception becomes a Lua error carrying the exception
 * text, so scripts see a raised error instead of an unhandled managed exception.
 */
using System;
using System.Collections.Generic;
using XLua;
using UnityEngine.UI;
using UnityEngine;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class UIStateImageWrap
    {

        public UIStateImageWrap()
        {
        }

        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UIStateImage);
            // The counts size the tables for zero metamethods, three methods, three getters and
            // three setters, matching the RegisterFunc calls below; adding or removing a
            // registration means changing these numbers too.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 3, 3, -1);

            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ToggleState", _m_ToggleState);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getImg", _m_getImg);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsNull", _m_IsNull);


            Utils.RegisterFunc(L, Utils.GETTER_IDX, "State", _g_get_State);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Sprites", _g_get_m_Sprites);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_UseNativeSize", _g_get_m_UseNativeSize);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "State", _s_set_State);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Sprites", _s_set_m_Sprites);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_UseNativeSize", _s_set_m_UseNativeSize);

            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // One class field (UnderlyingSystemType, registered next) and no static getters or
            // setters, so the count arguments are 1, 0, 0.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(UIStateImage));
            

            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Calling the class table passes the table itself in slot 1, so a stack height of
                // exactly 1 means the script gave no constructor arguments; any other height falls
                // through to the invalid-arguments error.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UIStateImage gen_ret = new UIStateImage();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The exception's ToString output is appended, so the Lua error message carries
                // the C# type, message and stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIStateImage constructor!");
            
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ToggleState(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            // Slot 1 holds the instance because a Lua colon call such as img:ToggleState() passes
            // self as the first argument.
            UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
            
            try {
                
                {
                    
                    gen_to_be_invoked.ToggleState(  );
                    
                    
                    
                    // ToggleState produces no value, so zero results are reported to Lua.
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_getImg(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
            
            try {
                
                {
                    
                    UnityEngine.UI.Image gen_ret = gen_to_be_invoked.getImg(  );
                    // The returned Image is pushed through the translator, so Lua receives it as a
                    // wrapped C# object it can call methods on.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsNull(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
            
            try {
                
                {
                    
                    // IsNull is an extension method from ExtensionClass, exposed here as if it
                    // were an instance method; the instance read from slot 1 is passed in as its
                    // argument.
                    bool gen_ret = ExtensionClass.IsNull( gen_to_be_invoked );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_State(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                // State is pushed with xLua's integer push, so Lua sees an integer rather than a
                // float.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.State);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_Sprites(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                // The sprite list goes through the general object push path, since a List<Sprite>
                // has no direct Lua primitive form.
                translator.Push(L, gen_to_be_invoked.m_Sprites);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_UseNativeSize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.m_UseNativeSize);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_State(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                // For a Lua assignment such as img.State = 2, the object is in slot 1 and the new
                // value in slot 2; xlua_tointeger reads slot 2.
                gen_to_be_invoked.State = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters leave nothing on the stack, so they return zero.
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_Sprites(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward List<Sprite>, and the explicit cast throws if
                // the result is some other type; the catch below turns that into a Lua error.
                gen_to_be_invoked.m_Sprites = (System.Collections.Generic.List<UnityEngine.Sprite>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Sprite>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_UseNativeSize(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIStateImage gen_to_be_invoked = (UIStateImage)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false, so
                // assigning 0 or an empty string from Lua sets the flag to true.
                gen_to_be_invoked.m_UseNativeSize = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
    }
}
