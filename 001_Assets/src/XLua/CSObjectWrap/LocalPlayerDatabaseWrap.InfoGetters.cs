/*
 * Exposes static members of LocalPlayerDatabase to Lua as read-only getter callbacks. Each one is
 * shaped as a Lua C function: it receives the Lua state pointer, pushes exactly one value onto
 * that state's stack and returns 1 as the count of results. Most getters first fetch the
 * ObjectTranslator tied to the state from ObjectTranslatorPool, then read the static member and
 * hand it to translator.Push to convert the C# value into its Lua form. OtherPlayerUnionID is the
 * one exception: it is pushed directly as a Lua integer and needs no translator. Every read and
 * push sits inside a try block, so a C# exception becomes a Lua error prefixed with "c#
 * exception:", and no state is kept between calls.
 */
using System;

using UnityEngine;

namespace XLua.CSObjectWrap
{
    public partial class LocalPlayerDatabaseWrap 
    {
        /// <summary>
        /// The MonoPInvokeCallback attribute with the lua_CSFunction delegate type marks the method
        /// as one that native Lua code may call through a function pointer, which ahead-of-time
        /// compiled Unity builds require for static methods passed to native code.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GradeSummaryInfo(IntPtr L)
        {
			// The translator is found by the state pointer L before the try block, so only the
			// member read and the push below are covered by the exception handler.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Reading GradeSummaryInfo happens inside the try, so an exception raised while
                // the static member is evaluated is caught just like one raised by Push.
                translator.Push(L, LocalPlayerDatabase.GradeSummaryInfo);
            } catch(System.Exception e) {
                // The prefix is joined with the exception's ToString text, so the Lua error
                // carries the exception type, message and stack trace. For a
                // NullReferenceException the text starts "c#
                // exception:System.NullReferenceException: ".
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Returning 1 tells Lua that one result sits on the stack, so the read yields the
            // value pushed above. Returning 0 would leave the read with no result.
            return 1;
        }
        
        /// <summary>
        /// Gives Lua the current BoxListInfo. The member is read on every call rather than cached
        /// here, so a value replaced on the C# side shows up on the next Lua read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BoxListInfo(IntPtr L)
        {
			// Looking up the translator per call, not storing it in a field, keeps each Lua state
			// paired with its own translator when more than one state exists.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.BoxListInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes BoxDropItems. The getter reads no arguments from the Lua stack, so any values
        /// Lua passes alongside the call are ignored and only the one pushed value counts.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BoxDropItems(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Push picks the Lua representation from the runtime value of BoxDropItems, so the
                // form Lua receives follows the object actually stored at call time.
                translator.Push(L, LocalPlayerDatabase.BoxDropItems);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes WitnessList with the same read, push and return-one sequence. The lookup, read
        /// and push must happen in that order, because Push needs the translator for this state.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_WitnessList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.WitnessList);
            } catch(System.Exception e) {
                // Any failure while pushing WitnessList surfaces in Lua as an error, which a Lua
                // caller can trap with pcall instead of the exception leaving the callback.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MatchInfo. Each Lua access runs a pool lookup plus a push, so Lua code that
        /// reads it repeatedly in a loop pays that cost on every iteration.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MatchInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MatchInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes SpringActivityInfo; the value pushed is whatever the static member holds when
        /// Lua reads it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SpringActivityInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.SpringActivityInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes GradeActivityInfo under the same single-result contract as the other getters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GradeActivityInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.GradeActivityInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes RewardAddress. Like every getter here it takes nothing from Lua and hands back
        /// one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardAddress(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.RewardAddress);
            } catch(System.Exception e) {
                // Returning luaL_error's result is the convention for raising an error from a Lua
                // C function, so the lines after the catch do not run on the failure path.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes CarnivalInfo; the C# member is only read, never assigned, by this callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CarnivalInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.CarnivalInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MailParcel, converted by the translator of the calling state.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MailParcel(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MailParcel);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ChangeAccountNameInfo; a throw while reading or pushing it turns into a Lua
        /// error instead of a result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ChangeAccountNameInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ChangeAccountNameInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes LoginAwardInfo through the translator found for L.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_LoginAwardInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.LoginAwardInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes RandomStoreInfo. Reading it twice from Lua runs this callback twice and reads
        /// the static member twice.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RandomStoreInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.RandomStoreInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes RandomGoodsBoughtInfo, pushed as one value with a result count of 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RandomGoodsBoughtInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.RandomGoodsBoughtInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes LuckyToyInfo; its separate getter further down, LuckyToyGift, follows the same
        /// steps for a different member.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_LuckyToyInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.LuckyToyInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes GoldTreeInfo; the callback keeps no local state beyond the translator it looks
        /// up.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GoldTreeInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.GoldTreeInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes TimeLimitedTaskActitvityInfos, spelled exactly as the LocalPlayerDatabase member
        /// it reads.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TimeLimitedTaskActitvityInfos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.TimeLimitedTaskActitvityInfos);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyTimeLimitedTaskActivityTextMessage with the same one-value push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyTimeLimitedTaskActivityTextMessage(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ExchangeTaskActivityInfos; the member is evaluated inside the try so a failing
        /// read is reported to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ExchangeTaskActivityInfos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ExchangeTaskActivityInfos);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyExchangeTaskActivityTextMessage through translator.Push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyExchangeTaskActivityTextMessage(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyExchangeTaskActivityTextMessage);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ChatChannelInfos; each read takes a fresh snapshot of the static member as it is
        /// at that moment.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ChatChannelInfos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ChatChannelInfos);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MarqueeRecords, converted for the Lua state that made the call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MarqueeRecords(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MarqueeRecords);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ReadyMarquees; ReadyMarquees and MarqueeRecords are separate members with
        /// separate getters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ReadyMarquees(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ReadyMarquees);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes GarderobeNewObtain under the single-result contract.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GarderobeNewObtain(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.GarderobeNewObtain);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ResidenceAwardStatus; the callback has no branches, so it either pushes one
        /// value and returns 1 or raises a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ResidenceAwardStatus(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ResidenceAwardStatus);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes WardrobePreviewSkinRelation, read and pushed in one guarded step.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_WardrobePreviewSkinRelation(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.WardrobePreviewSkinRelation);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes JackpotInfo; JackpotWheelInfo just below is a distinct member read by its own
        /// getter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_JackpotInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.JackpotInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes JackpotWheelInfo through the calling state's translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_JackpotWheelInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.JackpotWheelInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes DiamondGoodsStatus, returning one value to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DiamondGoodsStatus(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.DiamondGoodsStatus);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes BoxActivityInfo; BoxListInfo and BoxDropItems above have their own getters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BoxActivityInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.BoxActivityInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MessInfo; SkillMessInfo below is a different member.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MessInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MessInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes SkillMessInfo with the same lookup, read and push order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SkillMessInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.SkillMessInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes DailyMedalsInfo; failures are reported with the "c# exception:" prefix like the
        /// rest.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_DailyMedalsInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.DailyMedalsInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes HangWidgetGiftsInfo to Lua as one pushed value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_HangWidgetGiftsInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.HangWidgetGiftsInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes GloryRoadInfo, read fresh on each Lua access.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GloryRoadInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.GloryRoadInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyVipInfo through translator.Push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyVipInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyVipInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyDiamondShootInfo; nothing is taken from the Lua stack before the push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyDiamondShootInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyDiamondShootInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes LuckyToyGift, one of several gift members read by the next getters in the same
        /// way.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_LuckyToyGift(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.LuckyToyGift);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes RandomStoreGift, pushed by the translator found for L.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RandomStoreGift(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.RandomStoreGift);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes EvolutionGift with a result count of 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EvolutionGift(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.EvolutionGift);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes FirstRechargeGift; the read sits inside the try so a failing member access
        /// becomes a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_FirstRechargeGift(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.FirstRechargeGift);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes SkinActivity to Lua through the translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_SkinActivity(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.SkinActivity);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes ClothActivity with the same guarded read and push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ClothActivity(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.ClothActivity);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes PendantDownActivityInfo as a single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PendantDownActivityInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.PendantDownActivityInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Unlike the other getters, this one needs no ObjectTranslator, so there is no pool lookup
        /// and the whole body is inside the try.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_OtherPlayerUnionID(IntPtr L)
        {
            try {
                // xlua_pushinteger places the value straight onto the Lua stack as an integer, so
                // Lua receives a plain number. A stored value of 42 reads as 42 in Lua rather than
                // as a converted object.
                LuaDLL.Lua.xlua_pushinteger(L, LocalPlayerDatabase.OtherPlayerUnionID);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes OtherPlayerUnionInfo through the translator, unlike OtherPlayerUnionID just
        /// above, which is pushed as a raw integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_OtherPlayerUnionInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.OtherPlayerUnionInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes PlayerUnionInfo, a separate member from OtherPlayerUnionInfo.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PlayerUnionInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.PlayerUnionInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionItemList as one pushed value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionItemList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionItemList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionReviewList, read on each call with no caching in the wrapper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionReviewList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionReviewList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionNewsList through the calling state's translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionNewsList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionNewsList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionMembersList; UnionMemberRoleIDList below is read by its own getter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionMembersList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionMembersList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionDonatePieceList, converted by translator.Push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionDonatePieceList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionDonatePieceList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes UnionMemberRoleIDList with the guarded read and push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_UnionMemberRoleIDList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.UnionMemberRoleIDList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes WishingTreeNewsList as a single result for Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_WishingTreeNewsList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.WishingTreeNewsList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MySpaceGiftNews; a throw during the read or push is returned to Lua as an error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MySpaceGiftNews(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MySpaceGiftNews);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyOwnedGifts through the translator found for L.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyOwnedGifts(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyOwnedGifts);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyGiftValueInfo, returning one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyGiftValueInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyGiftValueInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes GiftHisList, spelled exactly as the LocalPlayerDatabase member it reads.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_GiftHisList(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.GiftHisList);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MySingleArenaInfo to Lua with the usual lookup, read and push order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MySingleArenaInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MySingleArenaInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Exposes MyClothStoreInfo, the last getter here. Like the others, it returns 1 only after
        /// the push has succeeded.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MyClothStoreInfo(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Push(L, LocalPlayerDatabase.MyClothStoreInfo);
            } catch(System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reaching this line means exactly one value was pushed; the error path already
            // returned through luaL_error.
            return 1;
        }
    }
}
