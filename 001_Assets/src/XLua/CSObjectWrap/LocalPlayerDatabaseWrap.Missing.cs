// The LocalPlayerDatabaseWrap functions that LocalPlayerDatabaseWrap.cs registers and no other part defines,
// in the form of the generated parts, one per member LocalPlayerDatabase has (written with a throwaway generator).
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public partial class LocalPlayerDatabaseWrap 
    {
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BoxID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.BoxID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CoinFly(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.CoinFly);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CurrChannelMaskId(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.CurrChannelMaskId);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EnableSharing(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.EnableSharing);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Endless_revive(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.Endless_revive);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FbDisplay(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.FbDisplay);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FbLogined(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.FbLogined);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FbShareUrl(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushstring(L, LocalPlayerDatabase.FbShareUrl);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HideRefreshTip(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.HideRefreshTip);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsHangWidgetGiftSelling(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.IsHangWidgetGiftSelling);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsLogined(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.IsLogined);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsMyVip(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.IsMyVip);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsRewardAddressEmpty(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.IsRewardAddressEmpty);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_JackpotBenefitAvailable(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.JackpotBenefitAvailable);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LoginTime(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.LoginTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MyGiftScore(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.MyGiftScore);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MyUnionJob(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyUnionJob);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnBoxInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnBoxInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnCarnivalInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnCarnivalInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnDiamondStoreStatusRefreshed(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnDiamondStoreStatusRefreshed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnFollowListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnFollowListChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnGetCountryCodeResult(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnGetCountryCodeResult);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnHistoryAccountsChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnHistoryAccountsChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnLoginInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnLoginInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnNoticeChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnNoticeChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnPlayerDiamondChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnPlayerDiamondChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnPlayerInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnPlayerInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnRecentTeammatesChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnRecentTeammatesChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnShareInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnShareInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnStoreInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnStoreInfoChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnWitnessListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OnWitnessListChanged);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RefuseInvitationTime(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.xlua_pushinteger(L, LocalPlayerDatabase.RefuseInvitationTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RelayChatButtonDot(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.RelayChatButtonDot);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ServerParamsInitialScore(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushnumber(L, LocalPlayerDatabase.ServerParamsInitialScore);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ShieldChatRoleID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ShieldChatRoleID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UnionMatchGambleRecords(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionMatchGambleRecords);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UnionMatchKnockoutGroups(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionMatchKnockoutGroups);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UnionMatchResult(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionMatchResult);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_SkinActivityLuckyToyGiftOpend(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, LocalPlayerDatabase.m_SkinActivityLuckyToyGiftOpend);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddBoxListInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<GameMessages.BoxItemInfo>(L, 1)) 
                {
                    GameMessages.BoxItemInfo _boxiItemInfo = (GameMessages.BoxItemInfo)translator.GetObject(L, 1, typeof(GameMessages.BoxItemInfo));
                    
                    LocalPlayerDatabase.AddBoxListInfo( _boxiItemInfo );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.AddBoxListInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BuyCommonGoods_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 1);
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.BuyCommonGoods( _id, _type, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 1);
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.BuyCommonGoods( _id, _type );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.BuyCommonGoods!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BuyRandomGoods_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _pos = LuaAPI.xlua_tointeger(L, 1);
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.BuyRandomGoods( _pos, _id, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pos = LuaAPI.xlua_tointeger(L, 1);
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.BuyRandomGoods( _pos, _id );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.BuyRandomGoods!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CanReceivedGloryRoadRewards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CanReceivedGloryRoadRewards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CanReceivedGloryRoadRewards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CanReceivedGradeActivityRewards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CanReceivedGradeActivityRewards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CanReceivedGradeActivityRewards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CanSetAppStoreStar_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.CanSetAppStoreStar(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CanSetAppStoreStar!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CanShowInterstitialAd_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CanShowInterstitialAd(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CanShowInterstitialAd!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ChangeMailStatus_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& translator.Assignable<GameMessages.MailStatus>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    GameMessages.MailStatus _status;translator.Get(L, 1, out _status);
                    uint _mailID = LuaAPI.xlua_touint(L, 2);
                    int _typeID = LuaAPI.xlua_tointeger(L, 3);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.ChangeMailStatus( _status, _mailID, _typeID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& translator.Assignable<GameMessages.MailStatus>(L, 1)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    GameMessages.MailStatus _status;translator.Get(L, 1, out _status);
                    uint _mailID = LuaAPI.xlua_touint(L, 2);
                    int _typeID = LuaAPI.xlua_tointeger(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.ChangeMailStatus( _status, _mailID, _typeID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChangeMailStatus!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ChannelLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    bool _reportErrors = LuaAPI.lua_toboolean(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.ChannelLogin( _onSuccess, _onFailure, _reportErrors );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.ChannelLogin( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.ChannelLogin( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.ChannelLogin(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ChannelLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckDirectionalGiftSoonExpire_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.CheckDirectionalGiftSoonExpire(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckDirectionalGiftSoonExpire!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckDirectionalGiftState_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    
                        var gen_ret = LocalPlayerDatabase.CheckDirectionalGiftState( _type );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckDirectionalGiftState!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckDirectionalGift_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                    LocalPlayerDatabase.CheckDirectionalGift( _type, _onSuccess, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.CheckDirectionalGift( _type, _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    
                    LocalPlayerDatabase.CheckDirectionalGift( _type );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckDirectionalGift!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckEvolutionPointActiveStatus_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _evolutionPointID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckEvolutionPointActiveStatus( _evolutionPointID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckEvolutionPointActiveStatus!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckExistsUnreadMail_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckExistsUnreadMail(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckExistsUnreadMail!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckHasNewOrnament_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckHasNewOrnament(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckHasNewOrnament!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckHasNewPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckHasNewPendant(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckHasNewPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckInGroupOwnedPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _groupID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckInGroupOwnedPendant( _groupID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckInGroupOwnedPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckMatchDateTime_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckMatchDateTime(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckMatchDateTime!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckMessAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckMessAward(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckMessAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewDress_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewDress(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewDress!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewEvolution_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewEvolution(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewEvolution!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewOrnamentForResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewOrnamentForResidence( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewOrnamentForResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewOrnamentForSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewOrnamentForSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewOrnamentForSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewOrnament_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewOrnament( _ornamentID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewOrnament!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewPailPipe_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pailPipeID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewPailPipe( _pailPipeID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewPailPipe!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewPendantInGroup_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _groupID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewPendantInGroup( _groupID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewPendantInGroup!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendantID = LuaAPI.xlua_tointeger(L, 1);
                    int _skillID = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewPendant( _pendantID, _skillID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewSkinAndDressOfResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewSkinAndDressOfResidence( _residenceID );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewSkinAndDressOfResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewTailPipeForSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewTailPipeForSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewTailPipeForSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewWardrobe_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewWardrobe(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewWardrobe!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewWingsForSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewWingsForSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewWingsForSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckNewWings_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _wingsID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CheckNewWings( _wingsID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckNewWings!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CheckSkillMessAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.CheckSkillMessAward(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CheckSkillMessAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearHistoryAccounts_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.ClearHistoryAccounts(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ClearHistoryAccounts!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearNewSkinAndDress_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.PendantInfo>(L, 3)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinId = LuaAPI.xlua_tointeger(L, 1);
                    int _ornamentId = LuaAPI.xlua_tointeger(L, 2);
                    GameMessages.PendantInfo _pendant = (GameMessages.PendantInfo)translator.GetObject(L, 3, typeof(GameMessages.PendantInfo));
                    int _tailPipeId = LuaAPI.xlua_tointeger(L, 4);
                    int _wingsId = LuaAPI.xlua_tointeger(L, 5);
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress( _skinId, _ornamentId, _pendant, _tailPipeId, _wingsId );
                    
                    return 0;
                }
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.PendantInfo>(L, 3)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinId = LuaAPI.xlua_tointeger(L, 1);
                    int _ornamentId = LuaAPI.xlua_tointeger(L, 2);
                    GameMessages.PendantInfo _pendant = (GameMessages.PendantInfo)translator.GetObject(L, 3, typeof(GameMessages.PendantInfo));
                    int _tailPipeId = LuaAPI.xlua_tointeger(L, 4);
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress( _skinId, _ornamentId, _pendant, _tailPipeId );
                    
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.PendantInfo>(L, 3)) 
                {
                    int _skinId = LuaAPI.xlua_tointeger(L, 1);
                    int _ornamentId = LuaAPI.xlua_tointeger(L, 2);
                    GameMessages.PendantInfo _pendant = (GameMessages.PendantInfo)translator.GetObject(L, 3, typeof(GameMessages.PendantInfo));
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress( _skinId, _ornamentId, _pendant );
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinId = LuaAPI.xlua_tointeger(L, 1);
                    int _ornamentId = LuaAPI.xlua_tointeger(L, 2);
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress( _skinId, _ornamentId );
                    
                    return 0;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinId = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress( _skinId );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.ClearNewSkinAndDress(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ClearNewSkinAndDress!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Clear_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.Clear(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.Clear!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CollectDecorationOfSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CollectDecorationOfSkin( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CollectDecorationOfSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CollectSkinsOfResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<int>>(L, 2)) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<int> _skins = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
                    
                        var gen_ret = LocalPlayerDatabase.CollectSkinsOfResidence( _residenceID, _skins );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CollectSkinsOfResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CollectSkinsOwnedOfResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<int>>(L, 2)&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 3)) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<int> _skins = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 3, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.CollectSkinsOwnedOfResidence( _residenceID, _skins, _otherPlayer );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Collections.Generic.List<int>>(L, 2)) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    System.Collections.Generic.List<int> _skins = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
                    
                        var gen_ret = LocalPlayerDatabase.CollectSkinsOwnedOfResidence( _residenceID, _skins );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CollectSkinsOwnedOfResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CollectTailPipeOfSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CollectTailPipeOfSkin( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CollectTailPipeOfSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CollectWingsOfSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.CollectWingsOfSkin( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.CollectWingsOfSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DeleteBoxListInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _boxPosition = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.DeleteBoxListInfo( _boxPosition );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.DeleteBoxListInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DeleteHistoryAccount_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    
                    LocalPlayerDatabase.DeleteHistoryAccount( _accountName );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.DeleteHistoryAccount!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_EveryBoxPositionEnpy_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.EveryBoxPositionEnpy(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.EveryBoxPositionEnpy!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FacebookLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _fbID = LuaAPI.lua_tostring(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    bool _reportErrors = LuaAPI.lua_toboolean(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.FacebookLogin( _fbID, _onSuccess, _onFailure, _reportErrors );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    string _fbID = LuaAPI.lua_tostring(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.FacebookLogin( _fbID, _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    string _fbID = LuaAPI.lua_tostring(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.FacebookLogin( _fbID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _fbID = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FacebookLogin( _fbID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FacebookLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindBestPendantSkillFromOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _skillID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.FindBestPendantSkillFromOwned( _skillID, _otherPlayer );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skillID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindBestPendantSkillFromOwned( _skillID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindBestPendantSkillFromOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindDropItemFromTypeId_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<DropItemType>(L, 2)) 
                {
                    int _typeId = LuaAPI.xlua_tointeger(L, 1);
                    DropItemType _type;translator.Get(L, 2, out _type);
                    
                        var gen_ret = LocalPlayerDatabase.FindDropItemFromTypeId( _typeId, _type );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _typeId = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindDropItemFromTypeId( _typeId );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindDropItemFromTypeId!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindHistoryAccount_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindHistoryAccount( _accountName );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindHistoryAccount!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindOneBoxListInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _boxPosition = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindOneBoxListInfo( _boxPosition );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindOneBoxListInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindOrnamentOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindOrnamentOwned( _ornamentID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindOrnamentOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindPendantOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendantID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindPendantOwned( _pendantID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindPendantOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindResidenceInfoOfSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindResidenceInfoOfSkin( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindResidenceInfoOfSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindServerSkinInfoFromPlayerInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindServerSkinInfoFromPlayerInfo( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindServerSkinInfoFromPlayerInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinPieceInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinPieceInfo( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinPieceInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinRelationFromPlayerInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinRelationFromPlayerInfo( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinRelationFromPlayerInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinRelationFromSkinID_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinRelationFromSkinID( _skinID, _otherPlayer );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinRelationFromSkinID( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinRelationFromSkinID!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinStoreItemInfoFromID_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _ID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinStoreItemInfoFromID( _ID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinStoreItemInfoFromID!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinStoreItemInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    int _timeSce = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinStoreItemInfo( _skinID, _timeSce );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinStoreItemInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FindSkinsOwnedItemInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _playerInfo = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinsOwnedItemInfo( _skinID, _playerInfo );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.FindSkinsOwnedItemInfo( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.FindSkinsOwnedItemInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetADdataInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<GameMessages.ADawardType>(L, 1)) 
                {
                    GameMessages.ADawardType _type;translator.Get(L, 1, out _type);
                    
                        var gen_ret = LocalPlayerDatabase.GetADdataInfo( _type );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetADdataInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetExpiredTime_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _timeInt = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetExpiredTime( _timeInt );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetExpiredTime!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetGroupPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _groupID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetGroupPendant( _groupID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetGroupPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetMonthStr_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetMonthStr( _num );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetMonthStr!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetMsgInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetMsgInfo( _id );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetMsgInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetMyPreCharmValue_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetMyPreCharmValue(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetMyPreCharmValue!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNewArrivalPendants_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _count = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetNewArrivalPendants( _count );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetNewArrivalPendants(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetNewArrivalPendants!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNewSkinIDOfResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetNewSkinIDOfResidence( _residenceID );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetNewSkinIDOfResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetOpenWardrobeDressSkinID_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetOpenWardrobeDressSkinID(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetOpenWardrobeDressSkinID!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetOpenWardrobeSkinID_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetOpenWardrobeSkinID(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetOpenWardrobeSkinID!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPendantDownActivitRemainingTime_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetPendantDownActivitRemainingTime(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetPendantDownActivitRemainingTime!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPendantDropItem_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendantID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetPendantDropItem( _pendantID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetPendantDropItem!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPrefValueFloat_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetPrefValueFloat( _key );
                        LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetPrefValueFloat!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPrefValueInt_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _defaultVal = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.GetPrefValueInt( _key, _defaultVal );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetPrefValueInt( _key );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetPrefValueInt!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPrefValue_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    string _defaultVal = LuaAPI.lua_tostring(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.GetPrefValue( _key, _defaultVal );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetPrefValue( _key );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetPrefValue!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSeasonStr_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetSeasonStr( _num );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSeasonStr!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSkinActivitState_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetSkinActivitState(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSkinActivitState!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSkinDownActivitRemainingTime_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetSkinDownActivitRemainingTime(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSkinDownActivitRemainingTime!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSkinForeverDropItem_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.GetSkinForeverDropItem( _skinID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSkinForeverDropItem!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSkinUpActivitRemainingTime_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.GetSkinUpActivitRemainingTime(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.GetSkinUpActivitRemainingTime!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasCanActivationForResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.HasCanActivationForResidence( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasCanActivationForResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasCanComposeForSkinResidence_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.HasCanComposeForSkinResidence( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasCanComposeForSkinResidence!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasCanComposeForSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.HasCanComposeForSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasCanComposeForSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasDownFrameDraw6YSkinActivityAwards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasDownFrameDraw6YSkinActivityAwards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasDownFrameDraw6YSkinActivityAwards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasDownFrameDraw6YSkinActivityCanBuy_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasDownFrameDraw6YSkinActivityCanBuy(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasDownFrameDraw6YSkinActivityCanBuy!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasDownFrameLuckyToyGift_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasDownFrameLuckyToyGift(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasDownFrameLuckyToyGift!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasDownFramePieceRestoreAwards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasDownFramePieceRestoreAwards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasDownFramePieceRestoreAwards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasForeverOfSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.HasForeverOfSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasForeverOfSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasRecentTeammates_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasRecentTeammates(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasRecentTeammates!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameCollectActivityAwards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameCollectActivityAwards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameCollectActivityAwards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameDraw6YSkinActivityAwards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameDraw6YSkinActivityAwards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameDraw6YSkinActivityAwards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameDraw6YSkinActivityCanBuy_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameDraw6YSkinActivityCanBuy(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameDraw6YSkinActivityCanBuy!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameLuckyToyGift_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameLuckyToyGift(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameLuckyToyGift!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameLuckyToyRestoreActivityAwards_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameLuckyToyRestoreActivityAwards(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameLuckyToyRestoreActivityAwards!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasUpFrameTheServerLuckyToyRestoreAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.HasUpFrameTheServerLuckyToyRestoreAward(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HasUpFrameTheServerLuckyToyRestoreAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HeartBeat_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat>>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat> _onResponse = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat>>(L, 1);
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.HeartBeat( _onResponse, _onComplete );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat>>(L, 1)) 
                {
                    Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat> _onResponse = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseHeartbeat>>(L, 1);
                    
                    LocalPlayerDatabase.HeartBeat( _onResponse );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.HeartBeat(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.HeartBeat!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InDownFrame_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.InDownFrame( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.InDownFrame!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InUpFrame_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.InUpFrame( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.InUpFrame!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Is6YuanDrawSkinActivityOpen_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.Is6YuanDrawSkinActivityOpen(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.Is6YuanDrawSkinActivityOpen!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsAudio_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _messageStr = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsAudio( _messageStr );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsAudio!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsCanRenewPendantShow_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsCanRenewPendantShow( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsCanRenewPendantShow!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsCanRenewPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsCanRenewPendant( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsCanRenewPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsDoublePiece_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _residenceID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsDoublePiece( _residenceID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsDoublePiece!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsFristCheckDirectionalGift_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.IsFristCheckDirectionalGift(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsFristCheckDirectionalGift!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsGuideComplete_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _guideId = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsGuideComplete( _guideId );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsGuideComplete!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsInFollowList_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _id = LuaAPI.xlua_touint(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsInFollowList( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsInFollowList!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsInFriendList_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _id = LuaAPI.xlua_touint(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsInFriendList( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsInFriendList!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsMyMonthCardVip_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.IsMyMonthCardVip(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsMyMonthCardVip!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsMyWeekCardVip_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.IsMyWeekCardVip(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsMyWeekCardVip!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsNewPendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendantID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsNewPendant( _pendantID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsNewPendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsNpc_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _id = LuaAPI.xlua_touint(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsNpc( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsNpc!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsOrnamentOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsOrnamentOwned( _ornamentID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsOrnamentOwned( _ornamentID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsOrnamentOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsOrnamentUsing_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsOrnamentUsing( _ornamentID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _ornamentID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsOrnamentUsing( _ornamentID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsOrnamentUsing!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsOverduePendant_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsOverduePendant( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsOverduePendant!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPendantCanUse_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsPendantCanUse( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsPendantCanUse!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPendantOwnedAndCanUse_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsPendantOwnedAndCanUse( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsPendantOwnedAndCanUse!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPendantOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsPendantOwned( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsPendantOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPendantUsing_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    int _skinID = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.IsPendantUsing( _pendanID, _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsPendantUsing!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsReceiveResidenceAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _awardID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsReceiveResidenceAward( _awardID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsReceiveResidenceAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsSkinHaveAnyPiece_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsSkinHaveAnyPiece( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsSkinHaveAnyPiece!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsSkinOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsSkinOwned( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsSkinOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTailPipeOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _tailPipeID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsTailPipeOwned( _tailPipeID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _tailPipeID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsTailPipeOwned( _tailPipeID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsTailPipeOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTailPipeUsing_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _tailPipeID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsTailPipeUsing( _tailPipeID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _tailPipeID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsTailPipeUsing( _tailPipeID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsTailPipeUsing!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTimeLimitSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _skinID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsTimeLimitSkin( _skinID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsTimeLimitSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsWingsOwned_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _wingsID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsWingsOwned( _wingsID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _wingsID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsWingsOwned( _wingsID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsWingsOwned!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsWingsUsing_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.HttpResponsePlayerInfo>(L, 2)) 
                {
                    int _wingsID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.HttpResponsePlayerInfo _otherPlayer = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 2, typeof(GameMessages.HttpResponsePlayerInfo));
                    
                        var gen_ret = LocalPlayerDatabase.IsWingsUsing( _wingsID, _otherPlayer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _wingsID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.IsWingsUsing( _wingsID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.IsWingsUsing!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadRecentTeammatesLocal_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.LoadRecentTeammatesLocal(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.LoadRecentTeammatesLocal!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnFbShare_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.OnFbShare(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.OnFbShare!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnGetChangeAccountNameInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.OnGetChangeAccountNameInfo( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.OnGetChangeAccountNameInfo(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.OnGetChangeAccountNameInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnHttpLoginAwardInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<GameMessages.HttpResponseLoginAwardInfo>(L, 1)) 
                {
                    GameMessages.HttpResponseLoginAwardInfo _response = (GameMessages.HttpResponseLoginAwardInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseLoginAwardInfo));
                    
                    LocalPlayerDatabase.OnHttpLoginAwardInfo( _response );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.OnHttpLoginAwardInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnHttpRandomStoreInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<GameMessages.HttpResponseRandomStore>(L, 1)) 
                {
                    GameMessages.HttpResponseRandomStore _msg = (GameMessages.HttpResponseRandomStore)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseRandomStore));
                    
                    LocalPlayerDatabase.OnHttpRandomStoreInfo( _msg );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.OnHttpRandomStoreInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlatformAutoLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    string _loginKey = LuaAPI.lua_tostring(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformAutoLogin( _accountName, _loginKey, _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    string _loginKey = LuaAPI.lua_tostring(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformAutoLogin( _accountName, _loginKey, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    string _loginKey = LuaAPI.lua_tostring(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformAutoLogin( _accountName, _loginKey );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlatformAutoLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlatformBind_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 6&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)&& translator.Assignable<GameMessages.PlatformID>(L, 5)&& translator.Assignable<Delegates.VoidCallback>(L, 6)) 
                {
                    string _openID = LuaAPI.lua_tostring(L, 1);
                    string _phone = LuaAPI.lua_tostring(L, 2);
                    string _phoneAuthCode = LuaAPI.lua_tostring(L, 3);
                    string _pwd = LuaAPI.lua_tostring(L, 4);
                    GameMessages.PlatformID _pfID;translator.Get(L, 5, out _pfID);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 6);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformBind( _openID, _phone, _phoneAuthCode, _pwd, _pfID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 5&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)&& translator.Assignable<GameMessages.PlatformID>(L, 5)) 
                {
                    string _openID = LuaAPI.lua_tostring(L, 1);
                    string _phone = LuaAPI.lua_tostring(L, 2);
                    string _phoneAuthCode = LuaAPI.lua_tostring(L, 3);
                    string _pwd = LuaAPI.lua_tostring(L, 4);
                    GameMessages.PlatformID _pfID;translator.Get(L, 5, out _pfID);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformBind( _openID, _phone, _phoneAuthCode, _pwd, _pfID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlatformBind!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlatformPasswordLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    string _password = LuaAPI.lua_tostring(L, 2);
                    bool _isPhone = LuaAPI.lua_toboolean(L, 3);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPasswordLogin( _accountName, _password, _isPhone, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _accountName = LuaAPI.lua_tostring(L, 1);
                    string _password = LuaAPI.lua_tostring(L, 2);
                    bool _isPhone = LuaAPI.lua_toboolean(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPasswordLogin( _accountName, _password, _isPhone );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlatformPasswordLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlatformPhoneAuthCode_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<GameMessages.PhoneAuthCodeReason>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    string _phone = LuaAPI.lua_tostring(L, 1);
                    GameMessages.PhoneAuthCodeReason _reason;translator.Get(L, 2, out _reason);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPhoneAuthCode( _phone, _reason, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<GameMessages.PhoneAuthCodeReason>(L, 2)) 
                {
                    string _phone = LuaAPI.lua_tostring(L, 1);
                    GameMessages.PhoneAuthCodeReason _reason;translator.Get(L, 2, out _reason);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPhoneAuthCode( _phone, _reason );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlatformPhoneAuthCode!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlatformPhoneLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    string _phone = LuaAPI.lua_tostring(L, 1);
                    string _phoneAuthCode = LuaAPI.lua_tostring(L, 2);
                    string _newPassword = LuaAPI.lua_tostring(L, 3);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPhoneLogin( _phone, _phoneAuthCode, _newPassword, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    string _phone = LuaAPI.lua_tostring(L, 1);
                    string _phoneAuthCode = LuaAPI.lua_tostring(L, 2);
                    string _newPassword = LuaAPI.lua_tostring(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.PlatformPhoneLogin( _phone, _phoneAuthCode, _newPassword );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlatformPhoneLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayLuckToy_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.DrawType>(L, 2)&& translator.Assignable<System.Action<GameMessages.HttpResponsePlayLuckyToy>>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    int _luckyToyID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.DrawType _type;translator.Get(L, 2, out _type);
                    System.Action<GameMessages.HttpResponsePlayLuckyToy> _OnLuckyToyAward = translator.GetDelegate<System.Action<GameMessages.HttpResponsePlayLuckyToy>>(L, 3);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.PlayLuckToy( _luckyToyID, _type, _OnLuckyToyAward, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.DrawType>(L, 2)&& translator.Assignable<System.Action<GameMessages.HttpResponsePlayLuckyToy>>(L, 3)) 
                {
                    int _luckyToyID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.DrawType _type;translator.Get(L, 2, out _type);
                    System.Action<GameMessages.HttpResponsePlayLuckyToy> _OnLuckyToyAward = translator.GetDelegate<System.Action<GameMessages.HttpResponsePlayLuckyToy>>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.PlayLuckToy( _luckyToyID, _type, _OnLuckyToyAward );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<GameMessages.DrawType>(L, 2)) 
                {
                    int _luckyToyID = LuaAPI.xlua_tointeger(L, 1);
                    GameMessages.DrawType _type;translator.Get(L, 2, out _type);
                    
                        var gen_ret = LocalPlayerDatabase.PlayLuckToy( _luckyToyID, _type );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.PlayLuckToy!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReceiveAdAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _type = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                    LocalPlayerDatabase.ReceiveAdAward( _type, _onSuccess, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _type = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.ReceiveAdAward( _type, _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _type = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.ReceiveAdAward( _type );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ReceiveAdAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReceiveResidenceAward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _receiveID = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onResponse = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                    LocalPlayerDatabase.ReceiveResidenceAward( _receiveID, _onResponse, _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _receiveID = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onResponse = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.ReceiveResidenceAward( _receiveID, _onResponse );
                    
                    return 0;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _receiveID = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.ReceiveResidenceAward( _receiveID );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ReceiveResidenceAward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RechargeSugarBean_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _goodsID = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RechargeSugarBean( _goodsID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _goodsID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RechargeSugarBean( _goodsID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RechargeSugarBean!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshBoxList_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshBoxList( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshBoxList(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshBoxList!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshClothActivity_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.RefreshClothActivity( _onComplete, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshClothActivity( _onComplete );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshClothActivity(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshClothActivity!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshDailyMedalInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshDailyMedalInfo( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshDailyMedalInfo(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshDailyMedalInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGiftHistoryList_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 5)) 
                {
                    int _start = LuaAPI.xlua_tointeger(L, 1);
                    int _end = LuaAPI.xlua_tointeger(L, 2);
                    uint _roleID = LuaAPI.xlua_touint(L, 3);
                    int _giftID = LuaAPI.xlua_tointeger(L, 4);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 5);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGiftHistoryList( _start, _end, _roleID, _giftID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER) 
                {
                    int _start = LuaAPI.xlua_tointeger(L, 1);
                    int _end = LuaAPI.xlua_tointeger(L, 2);
                    uint _roleID = LuaAPI.xlua_touint(L, 3);
                    int _giftID = LuaAPI.xlua_tointeger(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGiftHistoryList( _start, _end, _roleID, _giftID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGiftHistoryList!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGloryRoadInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGloryRoadInfo( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGloryRoadInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGloryRoadInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGloryRoadInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGoldTreeInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGoldTreeInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGoldTreeInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGoldTreeInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshGoodsStatus_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGoodsStatus( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGoodsStatus( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshGoodsStatus(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshGoodsStatus!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshHangWidgetGiftsInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshHangWidgetGiftsInfo( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshHangWidgetGiftsInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshHangWidgetGiftsInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshHangWidgetGiftsInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshIngameStatus_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshIngameStatus( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshIngameStatus( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshIngameStatus(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshIngameStatus!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshJackpotInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshJackpotInfo( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshJackpotInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshJackpotInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshJackpotInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshLoginAwardInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshLoginAwardInfo( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshLoginAwardInfo(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshLoginAwardInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshLuckyToyInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshLuckyToyInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshLuckyToyInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshLuckyToyInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshMailParcel_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshMailParcel( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshMailParcel(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshMailParcel!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshMessInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _isGameOver = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMessInfo( _isGameOver, _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _isGameOver = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMessInfo( _isGameOver, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _isGameOver = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMessInfo( _isGameOver );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMessInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshMessInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshMyGiftValueInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    uint _roleID = LuaAPI.xlua_touint(L, 1);
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMyGiftValueInfo( _roleID, _type, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _roleID = LuaAPI.xlua_touint(L, 1);
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMyGiftValueInfo( _roleID, _type );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshMyGiftValueInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshMyOwnedGifts_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMyOwnedGifts( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMyOwnedGifts( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshMyOwnedGifts(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshMyOwnedGifts!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshPendantDownActivityInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.RefreshPendantDownActivityInfo( _onComplete, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshPendantDownActivityInfo( _onComplete );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshPendantDownActivityInfo(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshPendantDownActivityInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshPlayerInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    bool _reportErrors = LuaAPI.lua_toboolean(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerInfo( _onSuccess, _onFailure, _reportErrors );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerInfo( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshPlayerInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshPlayerInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshRandomStore_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshRandomStore( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshRandomStore(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshRandomStore!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshSettings_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    bool _reportErrors = LuaAPI.lua_toboolean(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSettings( _onSuccess, _onFailure, _reportErrors );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSettings( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSettings( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSettings(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshSettings!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshSkillMessInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSkillMessInfo( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSkillMessInfo( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSkillMessInfo(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshSkillMessInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshSkinActivity_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.RefreshSkinActivity( _onComplete, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onComplete = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshSkinActivity( _onComplete );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshSkinActivity(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshSkinActivity!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshSpaceGiftNewsLists_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    int _start = LuaAPI.xlua_tointeger(L, 1);
                    int _end = LuaAPI.xlua_tointeger(L, 2);
                    uint _requestRoleID = LuaAPI.xlua_touint(L, 3);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSpaceGiftNewsLists( _start, _end, _requestRoleID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    int _start = LuaAPI.xlua_tointeger(L, 1);
                    int _end = LuaAPI.xlua_tointeger(L, 2);
                    uint _requestRoleID = LuaAPI.xlua_touint(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RefreshSpaceGiftNewsLists( _start, _end, _requestRoleID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshSpaceGiftNewsLists!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RefreshUnionMembers_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RefreshUnionMembers( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RefreshUnionMembers(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RefreshUnionMembers!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RegisterNotifications_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RegisterNotifications(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RegisterNotifications!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotOwnedPendantFromSkinRelation_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendantID = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.RemoveNotOwnedPendantFromSkinRelation( _pendantID );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RemoveNotOwnedPendantFromSkinRelation!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReportClickEvent_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _param1 = LuaAPI.lua_tostring(L, 1);
                    string _param2 = LuaAPI.lua_tostring(L, 2);
                    
                    LocalPlayerDatabase.ReportClickEvent( _param1, _param2 );
                    
                    return 0;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _param1 = LuaAPI.lua_tostring(L, 1);
                    
                    LocalPlayerDatabase.ReportClickEvent( _param1 );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.ReportClickEvent(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ReportClickEvent!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReportEvent_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<GameMessages.Event>(L, 1)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    GameMessages.Event _e;translator.Get(L, 1, out _e);
                    string _param1 = LuaAPI.lua_tostring(L, 2);
                    string _param2 = LuaAPI.lua_tostring(L, 3);
                    
                    LocalPlayerDatabase.ReportEvent( _e, _param1, _param2 );
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<GameMessages.Event>(L, 1)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    GameMessages.Event _e;translator.Get(L, 1, out _e);
                    string _param1 = LuaAPI.lua_tostring(L, 2);
                    
                    LocalPlayerDatabase.ReportEvent( _e, _param1 );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<GameMessages.Event>(L, 1)) 
                {
                    GameMessages.Event _e;translator.Get(L, 1, out _e);
                    
                    LocalPlayerDatabase.ReportEvent( _e );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ReportEvent!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestBoxPositionUnlock_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseBoxUnlockPosition>>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _boxPosition = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseBoxUnlockPosition> _onResponse = translator.GetDelegate<System.Action<GameMessages.HttpResponseBoxUnlockPosition>>(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RequestBoxPositionUnlock( _boxPosition, _onResponse, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseBoxUnlockPosition>>(L, 2)) 
                {
                    int _boxPosition = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseBoxUnlockPosition> _onResponse = translator.GetDelegate<System.Action<GameMessages.HttpResponseBoxUnlockPosition>>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RequestBoxPositionUnlock( _boxPosition, _onResponse );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestBoxPositionUnlock!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestChangeUnionIcon_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    string _Icon = LuaAPI.lua_tostring(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RequestChangeUnionIcon( _Icon, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)) 
                {
                    string _Icon = LuaAPI.lua_tostring(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RequestChangeUnionIcon( _Icon );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestChangeUnionIcon!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestGradeReward_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseGradeReward>>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _grade = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseGradeReward> _onResponse = translator.GetDelegate<System.Action<GameMessages.HttpResponseGradeReward>>(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RequestGradeReward( _grade, _onResponse, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseGradeReward>>(L, 2)) 
                {
                    int _grade = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseGradeReward> _onResponse = translator.GetDelegate<System.Action<GameMessages.HttpResponseGradeReward>>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RequestGradeReward( _grade, _onResponse );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestGradeReward!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestMailContent_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    uint _mailID = LuaAPI.xlua_touint(L, 1);
                    int _typeID = LuaAPI.xlua_tointeger(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RequestMailContent( _mailID, _typeID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    uint _mailID = LuaAPI.xlua_touint(L, 1);
                    int _typeID = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RequestMailContent( _mailID, _typeID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestMailContent!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestRandomStore_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                    LocalPlayerDatabase.RequestRandomStore( _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.RequestRandomStore(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RequestRandomStore!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RockGoldTree_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseRockGoldTree>>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _count = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseRockGoldTree> _OnRockGoldTreeAward = translator.GetDelegate<System.Action<GameMessages.HttpResponseRockGoldTree>>(L, 2);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.RockGoldTree( _count, _OnRockGoldTreeAward, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<System.Action<GameMessages.HttpResponseRockGoldTree>>(L, 2)) 
                {
                    int _count = LuaAPI.xlua_tointeger(L, 1);
                    System.Action<GameMessages.HttpResponseRockGoldTree> _OnRockGoldTreeAward = translator.GetDelegate<System.Action<GameMessages.HttpResponseRockGoldTree>>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.RockGoldTree( _count, _OnRockGoldTreeAward );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _count = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.RockGoldTree( _count );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.RockGoldTree!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveHistoryAccounts_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.SaveHistoryAccounts(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SaveHistoryAccounts!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveMyPreCharmValue_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _value = LuaAPI.xlua_tointeger(L, 1);
                    
                    LocalPlayerDatabase.SaveMyPreCharmValue( _value );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SaveMyPreCharmValue!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveRecentTeammatesLocal_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<uint[]>(L, 1)) 
                {
                    uint[] _roleID = (uint[])translator.GetObject(L, 1, typeof(uint[]));
                    
                    LocalPlayerDatabase.SaveRecentTeammatesLocal( _roleID );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SaveRecentTeammatesLocal!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendJoinUnion_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    int _unionID = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.SendJoinUnion( _unionID, _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    int _unionID = LuaAPI.xlua_tointeger(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.SendJoinUnion( _unionID, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _unionID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.SendJoinUnion( _unionID );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SendJoinUnion!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetPrefValue_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    bool _value = LuaAPI.lua_toboolean(L, 2);
                    
                    LocalPlayerDatabase.SetPrefValue( _key, _value );
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    int _value = LuaAPI.xlua_tointeger(L, 2);
                    
                    LocalPlayerDatabase.SetPrefValue( _key, _value );
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    float _value = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    LocalPlayerDatabase.SetPrefValue( _key, _value );
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _key = LuaAPI.lua_tostring(L, 1);
                    string _value = LuaAPI.lua_tostring(L, 2);
                    
                    LocalPlayerDatabase.SetPrefValue( _key, _value );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.SetPrefValue!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShootDiamond_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<System.Action<GameMessages.HttpResponseDiamondShootAward>>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    System.Action<GameMessages.HttpResponseDiamondShootAward> _OnDiamondShootAward = translator.GetDelegate<System.Action<GameMessages.HttpResponseDiamondShootAward>>(L, 1);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.ShootDiamond( _OnDiamondShootAward, _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<System.Action<GameMessages.HttpResponseDiamondShootAward>>(L, 1)) 
                {
                    System.Action<GameMessages.HttpResponseDiamondShootAward> _OnDiamondShootAward = translator.GetDelegate<System.Action<GameMessages.HttpResponseDiamondShootAward>>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.ShootDiamond( _OnDiamondShootAward );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.ShootDiamond(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ShootDiamond!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowDirectionalGift_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& translator.Assignable<Delegates.VoidCallback>(L, 3)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 3);
                    
                    LocalPlayerDatabase.ShowDirectionalGift( _type, _onSuccess, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                    LocalPlayerDatabase.ShowDirectionalGift( _type, _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 1&& translator.Assignable<GameMessages.DirectionalGiftEnum>(L, 1)) 
                {
                    GameMessages.DirectionalGiftEnum _type;translator.Get(L, 1, out _type);
                    
                    LocalPlayerDatabase.ShowDirectionalGift( _type );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ShowDirectionalGift!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ThePendantIsOpenUp_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _pendanID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.ThePendantIsOpenUp( _pendanID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ThePendantIsOpenUp!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ThePendantIsSell_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    int _PendantID = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.ThePendantIsSell( _PendantID );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ThePendantIsSell!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_TouristLogin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    bool _reportErrors = LuaAPI.lua_toboolean(L, 3);
                    
                        var gen_ret = LocalPlayerDatabase.TouristLogin( _onSuccess, _onFailure, _reportErrors );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<Delegates.VoidCallback>(L, 1)&& translator.Assignable<Delegates.VoidCallback>(L, 2)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 2);
                    
                        var gen_ret = LocalPlayerDatabase.TouristLogin( _onSuccess, _onFailure );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<Delegates.VoidCallback>(L, 1)) 
                {
                    Delegates.VoidCallback _onSuccess = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                    
                        var gen_ret = LocalPlayerDatabase.TouristLogin( _onSuccess );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.TouristLogin(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.TouristLogin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_TryRefreshCumulationRechargeRedPoint_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.TryRefreshCumulationRechargeRedPoint(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.TryRefreshCumulationRechargeRedPoint!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_TryRefreshDiamondShootRedPoint_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                    LocalPlayerDatabase.TryRefreshDiamondShootRedPoint(  );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.TryRefreshDiamondShootRedPoint!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UpdateBoxListInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    int _boxPosition = LuaAPI.xlua_tointeger(L, 1);
                    int _cdEndTimestamp = LuaAPI.xlua_tointeger(L, 2);
                    
                    LocalPlayerDatabase.UpdateBoxListInfo( _boxPosition, _cdEndTimestamp );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.UpdateBoxListInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UploadVoiceInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& translator.Assignable<GameMessages.AudioUploadInfo>(L, 1)&& translator.Assignable<GameMessages.AudioTypes>(L, 2)&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo>>(L, 3)&& translator.Assignable<Delegates.VoidCallback>(L, 4)) 
                {
                    GameMessages.AudioUploadInfo _info = (GameMessages.AudioUploadInfo)translator.GetObject(L, 1, typeof(GameMessages.AudioUploadInfo));
                    GameMessages.AudioTypes _type;translator.Get(L, 2, out _type);
                    Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo> _onSuccess = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo>>(L, 3);
                    Delegates.VoidCallback _onFailure = translator.GetDelegate<Delegates.VoidCallback>(L, 4);
                    
                    LocalPlayerDatabase.UploadVoiceInfo( _info, _type, _onSuccess, _onFailure );
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<GameMessages.AudioUploadInfo>(L, 1)&& translator.Assignable<GameMessages.AudioTypes>(L, 2)&& translator.Assignable<Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo>>(L, 3)) 
                {
                    GameMessages.AudioUploadInfo _info = (GameMessages.AudioUploadInfo)translator.GetObject(L, 1, typeof(GameMessages.AudioUploadInfo));
                    GameMessages.AudioTypes _type;translator.Get(L, 2, out _type);
                    Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo> _onSuccess = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo>>(L, 3);
                    
                    LocalPlayerDatabase.UploadVoiceInfo( _info, _type, _onSuccess );
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<GameMessages.AudioUploadInfo>(L, 1)&& translator.Assignable<GameMessages.AudioTypes>(L, 2)) 
                {
                    GameMessages.AudioUploadInfo _info = (GameMessages.AudioUploadInfo)translator.GetObject(L, 1, typeof(GameMessages.AudioUploadInfo));
                    GameMessages.AudioTypes _type;translator.Get(L, 2, out _type);
                    
                    LocalPlayerDatabase.UploadVoiceInfo( _info, _type );
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.UploadVoiceInfo!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ValidateLocalOwnedSkin_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 0) 
                {
                    
                        var gen_ret = LocalPlayerDatabase.ValidateLocalOwnedSkin(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LocalPlayerDatabase.ValidateLocalOwnedSkin!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BoxDropItems(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseBoxOpenByPosition gen_value = (GameMessages.HttpResponseBoxOpenByPosition)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseBoxOpenByPosition));
                LocalPlayerDatabase.BoxDropItems = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BoxListInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseBoxList gen_value = (GameMessages.HttpResponseBoxList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseBoxList));
                LocalPlayerDatabase.BoxListInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CarnivalInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseWheelInfo gen_value = (GameMessages.HttpResponseWheelInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseWheelInfo));
                LocalPlayerDatabase.CarnivalInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ChangeAccountNameInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseChangeAccountNameInfo gen_value = (GameMessages.HttpResponseChangeAccountNameInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseChangeAccountNameInfo));
                LocalPlayerDatabase.ChangeAccountNameInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurrChannelMaskId(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_value = LuaAPI.xlua_tointeger(L, 1);
                LocalPlayerDatabase.CurrChannelMaskId = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Endless_revive(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_value = LuaAPI.xlua_tointeger(L, 1);
                LocalPlayerDatabase.Endless_revive = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FbDisplay(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                bool gen_value = LuaAPI.lua_toboolean(L, 1);
                LocalPlayerDatabase.FbDisplay = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FbLogined(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                bool gen_value = LuaAPI.lua_toboolean(L, 1);
                LocalPlayerDatabase.FbLogined = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FbShareUrl(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                string gen_value = LuaAPI.lua_tostring(L, 1);
                LocalPlayerDatabase.FbShareUrl = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Follows(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseFollowList gen_value = (GameMessages.HttpResponseFollowList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseFollowList));
                LocalPlayerDatabase.Follows = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_GradeActivityInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseGradeActivity gen_value = (GameMessages.HttpResponseGradeActivity)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGradeActivity));
                LocalPlayerDatabase.GradeActivityInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_GradeSummaryInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseGradeSummary gen_value = (GameMessages.HttpResponseGradeSummary)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGradeSummary));
                LocalPlayerDatabase.GradeSummaryInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_HistoryAccounts(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                System.Collections.Generic.List<LocalPlayerDatabase.HistoryAccount> gen_value = (System.Collections.Generic.List<LocalPlayerDatabase.HistoryAccount>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<LocalPlayerDatabase.HistoryAccount>));
                LocalPlayerDatabase.HistoryAccounts = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LoginAwardInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseLoginAwardInfo gen_value = (GameMessages.HttpResponseLoginAwardInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseLoginAwardInfo));
                LocalPlayerDatabase.LoginAwardInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LoginInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseLogin gen_value = (GameMessages.HttpResponseLogin)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseLogin));
                LocalPlayerDatabase.LoginInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LoginPlatformID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.PlatformID gen_value;translator.Get(L, 1, out gen_value);
                LocalPlayerDatabase.LoginPlatformID = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LuckyToyInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseLuckyToyInfo gen_value = (GameMessages.HttpResponseLuckyToyInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseLuckyToyInfo));
                LocalPlayerDatabase.LuckyToyInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MailParcel(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseMailParcel gen_value = (GameMessages.HttpResponseMailParcel)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMailParcel));
                LocalPlayerDatabase.MailParcel = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MatchInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseMatchInfo gen_value = (GameMessages.HttpResponseMatchInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMatchInfo));
                LocalPlayerDatabase.MatchInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MyGiftScore(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_value = LuaAPI.xlua_tointeger(L, 1);
                LocalPlayerDatabase.MyGiftScore = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MyUnionJob(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.UnionJob gen_value;translator.Get(L, 1, out gen_value);
                LocalPlayerDatabase.MyUnionJob = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NoticeInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseNotice gen_value = (GameMessages.HttpResponseNotice)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseNotice));
                LocalPlayerDatabase.NoticeInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnBeInvitedStatusChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback<GameMessages.HttpResponseBeInvitedStatus> gen_value = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.HttpResponseBeInvitedStatus>>(L, 1);
                LocalPlayerDatabase.OnBeInvitedStatusChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnBoxActivityInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnBoxActivityInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnBoxInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnBoxInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnBubbleChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnBubbleChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnCarnivalInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnCarnivalInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnCharmValueChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnCharmValueChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnChatChannelChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnChatChannelChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnClothActivityChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnClothActivityChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnCommonGoodsBought(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback2<int, GameMessages.ItemInfo> gen_value = translator.GetDelegate<Delegates.ObjectCallback2<int, GameMessages.ItemInfo>>(L, 1);
                LocalPlayerDatabase.OnCommonGoodsBought = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnDailyMedalChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnDailyMedalChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnDiamondShootInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnDiamondShootInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnDiamondStoreStatusRefreshed(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnDiamondStoreStatusRefreshed = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnDirectionalGiftDataChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnDirectionalGiftDataChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnExchangeTaskChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnExchangeTaskChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnFirstRechargeGiftDataChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnFirstRechargeGiftDataChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnFirstRechargeStatesChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnFirstRechargeStatesChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnFollowListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnFollowListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGetCountryCodeResult(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback<string> gen_value = translator.GetDelegate<Delegates.ObjectCallback<string>>(L, 1);
                LocalPlayerDatabase.OnGetCountryCodeResult = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGiftAwardPageItemChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnGiftAwardPageItemChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGloryRoadInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnGloryRoadInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGoldTreeInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnGoldTreeInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGradeActivityInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnGradeActivityInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnGuideInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnGuideInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnHangWidgetGiftsInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnHistoryAccountsChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnHistoryAccountsChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnJackpotInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnJackpotInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnJackpotWheelInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnJackpotWheelInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnLoginInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnLoginInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnLuckyToyInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnLuckyToyInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMailDeleted(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback2<uint, int> gen_value = translator.GetDelegate<Delegates.ObjectCallback2<uint, int>>(L, 1);
                LocalPlayerDatabase.OnMailDeleted = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMailListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.IntCallback gen_value = translator.GetDelegate<Delegates.IntCallback>(L, 1);
                LocalPlayerDatabase.OnMailListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMailOpened(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnMailOpened = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMessInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnMessInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMyOwnedGiftsChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnMyOwnedGiftsChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnMyVipInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnMyVipInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnNewSkinAndDressInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnNewSkinAndDressInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnNoticeChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnNoticeChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnPlayerDiamondChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnPlayerDiamondChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnPlayerInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnPlayerInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnPlayerUnionInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnPlayerUnionInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRandomGoodsBought(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback2<int, GameMessages.ItemInfo> gen_value = translator.GetDelegate<Delegates.ObjectCallback2<int, GameMessages.ItemInfo>>(L, 1);
                LocalPlayerDatabase.OnRandomGoodsBought = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRandomStoreUpdated(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnRandomStoreUpdated = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRecentTeammatesChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnRecentTeammatesChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRechargeRecordChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnRechargeRecordChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRefFollowList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnRefFollowList = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnRefreshChatChannelChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnRefreshChatChannelChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnResidenceAwardStatusChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnResidenceAwardStatusChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnSendGiftSuccess(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback<GameMessages.GiftBroadcastInfo> gen_value = translator.GetDelegate<Delegates.ObjectCallback<GameMessages.GiftBroadcastInfo>>(L, 1);
                LocalPlayerDatabase.OnSendGiftSuccess = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnShareInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnShareInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnSkinActivityChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnSkinActivityChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnSpringActivityInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnSpringActivityInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnStoreInfoChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnStoreInfoChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnSugarBeanRecharged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback<int> gen_value = translator.GetDelegate<Delegates.ObjectCallback<int>>(L, 1);
                LocalPlayerDatabase.OnSugarBeanRecharged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnTableSystemChatReceived(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.ObjectCallback<ConversationMessageData> gen_value = translator.GetDelegate<Delegates.ObjectCallback<ConversationMessageData>>(L, 1);
                LocalPlayerDatabase.OnTableSystemChatReceived = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnTimeLimitedTaskChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnTimeLimitedTaskChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionMatchGambleRecordChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionMatchGambleRecordChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionMembersListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionMembersListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionNewsListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionNewsListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionPieceDonateListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionPieceDonateListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionRecommendItemListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionRecommendItemListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnUnionReviewListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnUnionReviewListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnWitnessListChanged(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                Delegates.VoidCallback gen_value = translator.GetDelegate<Delegates.VoidCallback>(L, 1);
                LocalPlayerDatabase.OnWitnessListChanged = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlatformLoginInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.PlatformResponseLogin gen_value = (GameMessages.PlatformResponseLogin)translator.GetObject(L, 1, typeof(GameMessages.PlatformResponseLogin));
                LocalPlayerDatabase.PlatformLoginInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlayerInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponsePlayerInfo gen_value = (GameMessages.HttpResponsePlayerInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponsePlayerInfo));
                LocalPlayerDatabase.PlayerInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RandomGoodsBoughtInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseBuyRandomGoods gen_value = (GameMessages.HttpResponseBuyRandomGoods)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseBuyRandomGoods));
                LocalPlayerDatabase.RandomGoodsBoughtInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RandomStoreInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseRandomStore gen_value = (GameMessages.HttpResponseRandomStore)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseRandomStore));
                LocalPlayerDatabase.RandomStoreInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RelayChatButtonDot(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                bool gen_value = LuaAPI.lua_toboolean(L, 1);
                LocalPlayerDatabase.RelayChatButtonDot = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RewardAddress(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseRewardAddress gen_value = (GameMessages.HttpResponseRewardAddress)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseRewardAddress));
                LocalPlayerDatabase.RewardAddress = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ServerParamsInitialScore(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                float gen_value = (float)LuaAPI.lua_tonumber(L, 1);
                LocalPlayerDatabase.ServerParamsInitialScore = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Settings(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseSettings gen_value = (GameMessages.HttpResponseSettings)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSettings));
                LocalPlayerDatabase.Settings = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ShareInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseShareInfo gen_value = (GameMessages.HttpResponseShareInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseShareInfo));
                LocalPlayerDatabase.ShareInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ShieldChatRoleID(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                System.Collections.Generic.List<uint> gen_value = (System.Collections.Generic.List<uint>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<uint>));
                LocalPlayerDatabase.ShieldChatRoleID = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SkinStoreInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseSkinStore gen_value = (GameMessages.HttpResponseSkinStore)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSkinStore));
                LocalPlayerDatabase.SkinStoreInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_SpringActivityInfo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseSpringActivity gen_value = (GameMessages.HttpResponseSpringActivity)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSpringActivity));
                LocalPlayerDatabase.SpringActivityInfo = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_UnionMatchGambleRecords(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseUnionMatchGambleRecord gen_value = (GameMessages.HttpResponseUnionMatchGambleRecord)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionMatchGambleRecord));
                LocalPlayerDatabase.UnionMatchGambleRecords = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_UnionMatchKnockoutGroups(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseUnionMatchKnockout gen_value = (GameMessages.HttpResponseUnionMatchKnockout)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionMatchKnockout));
                LocalPlayerDatabase.UnionMatchKnockoutGroups = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_UnionMatchResult(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseUnionMatchResult gen_value = (GameMessages.HttpResponseUnionMatchResult)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionMatchResult));
                LocalPlayerDatabase.UnionMatchResult = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_WitnessList(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                GameMessages.HttpResponseWitnessList gen_value = (GameMessages.HttpResponseWitnessList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseWitnessList));
                LocalPlayerDatabase.WitnessList = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_SkinActivityLuckyToyGiftOpend(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                bool gen_value = LuaAPI.lua_toboolean(L, 1);
                LocalPlayerDatabase.m_SkinActivityLuckyToyGiftOpend = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            return LuaAPI.luaL_error(L, "LocalPlayerDatabase does not have a constructor!");
        }
        
    }
}
