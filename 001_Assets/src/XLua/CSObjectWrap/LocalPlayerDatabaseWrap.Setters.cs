/*
 * Lets Lua scripts write the static members of LocalPlayerDatabase, one private callback per
 * member. Each callback takes the new value from slot 1 of the Lua stack, stores it in its member,
 * and returns 0 so nothing is pushed back to the script. Object-typed values go through the
 * ObjectTranslator bound to the calling Lua state, which turns the Lua value into an object of the
 * member's type before an explicit cast. Integer and boolean values are read straight from the
 * stack with LuaAPI calls and need no translator. Each callback wraps its conversion and store in
 * a try block and turns a thrown .NET exception into a Lua error in the calling script, so the
 * callbacks hold no state of their own and need no call order.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    public partial class LocalPlayerDatabaseWrap 
    {
        
        
        /// <summary>
        /// Writes LocalPlayerDatabase.GoldTreeInfo. The MonoPInvokeCallback attribute with the
        /// lua_CSFunction delegate type marks the method as callable from native Lua code;
        /// ahead-of-time platforms such as IL2CPP need that marker to produce the reverse entry
        /// point for a static callback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_GoldTreeInfo(System.IntPtr L)
        {
            // The translator is fetched from the Lua state pointer on every call rather than
            // cached, so the callback serves whichever state invokes it. The lookup sits before
            // the try, so only the conversion and the store are covered by the catch.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // GetObject converts the value in stack slot 1 toward the requested type and the
                // cast checks the result. The right side is evaluated first, so if either step
                // throws, the assignment never runs and GoldTreeInfo keeps its previous value.
                LocalPlayerDatabase.GoldTreeInfo = (GameMessages.HttpResponseGoldTreeActivityInfos)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGoldTreeActivityInfos));
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error whose message is "c# exception:" followed by the
                // exception's ToString text, which carries its type, message and stack trace; its
                // int result is returned to match the lua_CSFunction signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returning 0 tells Lua the callback left no results on the stack, which is what an
            // assignment from script expects.
            return 0;
        }
        
        /// <summary>
        /// Stores an HttpResponseTimeLimitedTaskActivityInfos in TimeLimitedTaskActitvityInfos. If
        /// the converted object is of another type, the explicit cast throws InvalidCastException
        /// inside the try and the script sees a Lua error instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_TimeLimitedTaskActitvityInfos(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.TimeLimitedTaskActitvityInfos = (GameMessages.HttpResponseTimeLimitedTaskActivityInfos)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseTimeLimitedTaskActivityInfos));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores the time-limited task text message object; the member name and the type name
        /// differ in their prefixes, and only the type given to typeof and the cast decides what
        /// Lua value is accepted.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyTimeLimitedTaskActivityTextMessage(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyTimeLimitedTaskActivityTextMessage = (GameMessages.HttpResponseTimeLimitedTaskActivityTextMessage)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseTimeLimitedTaskActivityTextMessage));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores ExchangeTaskActivityInfos; like every object setter here it reads only slot 1, so
        /// any extra values Lua leaves on the stack are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ExchangeTaskActivityInfos(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.ExchangeTaskActivityInfos = (GameMessages.HttpResponseExchangeTaskActivityInfos)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseExchangeTaskActivityInfos));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores the exchange-task text message object, mirroring the time-limited text setter but
        /// with the exchange type in both the typeof argument and the cast, which must match or the
        /// cast fails at run time.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyExchangeTaskActivityTextMessage(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyExchangeTaskActivityTextMessage = (GameMessages.HttpResponseExchangeTaskActivityTextMessage)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseExchangeTaskActivityTextMessage));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores ChatChannelInfos as an HttpResponseGetChatChannelInfos; the member is replaced as
        /// a whole, and nothing in the callback merges the new value with the old one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ChatChannelInfos(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.ChatChannelInfos = (GameMessages.HttpResponseGetChatChannelInfos)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGetChatChannelInfos));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// MarqueeRecords takes a List&lt;int&gt;. Since List&lt;int&gt; is a reference type, a
        /// null from GetObject passes the cast and the member becomes null rather than an empty
        /// list, so readers of MarqueeRecords must allow for null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MarqueeRecords(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // The typeof argument asks the translator for a List<int> specifically; a
                // converted object of another list type fails the cast and turns into a Lua error.
                LocalPlayerDatabase.MarqueeRecords = (System.Collections.Generic.List<int>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<int>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// ReadyMarquees takes a List&lt;GameMessages.MarqueeInfo&gt;; after the store the member
        /// refers to the list object produced from slot 1, and the list it held before is no longer
        /// referenced through this member.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ReadyMarquees(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.ReadyMarquees = (System.Collections.Generic.List<GameMessages.MarqueeInfo>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<GameMessages.MarqueeInfo>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores GarderobeNewObtain from an HttpResponseGetGarderobeNewObtain.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_GarderobeNewObtain(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.GarderobeNewObtain = (GameMessages.HttpResponseGetGarderobeNewObtain)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGetGarderobeNewObtain));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores ResidenceAwardStatus; an exception thrown by the member's own setter is caught by
        /// the same handler as a conversion failure, so both reach Lua with the same message
        /// prefix.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ResidenceAwardStatus(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.ResidenceAwardStatus = (GameMessages.HttpResponseResidenceAwardStatus)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseResidenceAwardStatus));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// WardrobePreviewSkinRelation takes a GameMessages.SkinRelation rather than an HTTP
        /// response type; the conversion path through GetObject and the cast is otherwise the same.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_WardrobePreviewSkinRelation(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.WardrobePreviewSkinRelation = (GameMessages.SkinRelation)translator.GetObject(L, 1, typeof(GameMessages.SkinRelation));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores JackpotInfo as an HttpResponseJackpotInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_JackpotInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.JackpotInfo = (GameMessages.HttpResponseJackpotInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseJackpotInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores JackpotWheelInfo. It requires HttpResponseJackpotWheelInfo, a different type from
        /// JackpotInfo, so passing one jackpot object to the other setter fails the cast and raises
        /// a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_JackpotWheelInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.JackpotWheelInfo = (GameMessages.HttpResponseJackpotWheelInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseJackpotWheelInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// DiamondGoodsStatus takes a GoodsStatus array. Arrays are reference types, so a null from
        /// GetObject is stored as null; a non-null result replaces the whole array reference rather
        /// than updating elements in place.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_DiamondGoodsStatus(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.DiamondGoodsStatus = (GameMessages.GoodsStatus[])translator.GetObject(L, 1, typeof(GameMessages.GoodsStatus[]));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores BoxActivityInfo from an HttpResponseBoxActivity.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_BoxActivityInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.BoxActivityInfo = (GameMessages.HttpResponseBoxActivity)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseBoxActivity));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MessInfo as an HttpResponseMessInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MessInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MessInfo = (GameMessages.HttpResponseMessInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMessInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores SkillMessInfo; it uses HttpResponseSkillMessInfo, a distinct type from the one
        /// MessInfo takes, so the two members cannot be fed the same object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_SkillMessInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.SkillMessInfo = (GameMessages.HttpResponseSkillMessInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSkillMessInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// DailyMedalsInfo takes an HttpResponseDailyMedalAward; the member name ends in Info while
        /// the type ends in Award, and the typeof argument is what governs conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_DailyMedalsInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.DailyMedalsInfo = (GameMessages.HttpResponseDailyMedalAward)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseDailyMedalAward));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores HangWidgetGiftsInfo from an HttpResponseHangWidgetGifts.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_HangWidgetGiftsInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.HangWidgetGiftsInfo = (GameMessages.HttpResponseHangWidgetGifts)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseHangWidgetGifts));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores GloryRoadInfo from an HttpResponseGloryRoadInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_GloryRoadInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.GloryRoadInfo = (GameMessages.HttpResponseGloryRoadInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGloryRoadInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MyVipInfo from an HttpResponseMyVipInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyVipInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyVipInfo = (GameMessages.HttpResponseMyVipInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMyVipInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MyDiamondShootInfo; the member is named after the type
        /// HttpResponseDiamondShootInfo with a My prefix, and the cast uses that type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyDiamondShootInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyDiamondShootInfo = (GameMessages.HttpResponseDiamondShootInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseDiamondShootInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// LuckyToyGift is the first of four setters that all take a GameMessages.DirectionalGift.
        /// Each writes only its own member, so setting one of them leaves the other three
        /// unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_LuckyToyGift(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.LuckyToyGift = (GameMessages.DirectionalGift)translator.GetObject(L, 1, typeof(GameMessages.DirectionalGift));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores RandomStoreGift, the second DirectionalGift member, through the same conversion
        /// as LuckyToyGift.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_RandomStoreGift(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.RandomStoreGift = (GameMessages.DirectionalGift)translator.GetObject(L, 1, typeof(GameMessages.DirectionalGift));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores EvolutionGift, the third DirectionalGift member.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_EvolutionGift(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.EvolutionGift = (GameMessages.DirectionalGift)translator.GetObject(L, 1, typeof(GameMessages.DirectionalGift));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores FirstRechargeGift, the fourth DirectionalGift member.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_FirstRechargeGift(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.FirstRechargeGift = (GameMessages.DirectionalGift)translator.GetObject(L, 1, typeof(GameMessages.DirectionalGift));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores SkinActivity from an HttpResponseSkinActivity.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_SkinActivity(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.SkinActivity = (GameMessages.HttpResponseSkinActivity)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSkinActivity));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// ClothActivity takes an HttpResponseClothActivityInfo; the Info suffix appears only in
        /// the type, not in the member name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ClothActivity(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.ClothActivity = (GameMessages.HttpResponseClothActivityInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseClothActivityInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores PendantDownActivityInfo from an HttpResponsePendantDownActivity.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_PendantDownActivityInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.PendantDownActivityInfo = (GameMessages.HttpResponsePendantDownActivity)translator.GetObject(L, 1, typeof(GameMessages.HttpResponsePendantDownActivity));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// OtherPlayerUnionID is written from a plain Lua number, so no translator is looked up and
        /// the whole body lies inside the try.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_OtherPlayerUnionID(System.IntPtr L)
        {
            
            try {
                // xlua_tointeger reads slot 1 as an integer straight from the stack and its result
                // is assigned with no cast, so the member's type must accept that integer type by
                // implicit conversion.
                LocalPlayerDatabase.OtherPlayerUnionID = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// OtherPlayerUnionInfo and PlayerUnionInfo both take HttpResponsePlayerUnionInfo, so one
        /// Lua object converts for either; they remain separate members and each setter writes only
        /// its own.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_OtherPlayerUnionInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.OtherPlayerUnionInfo = (GameMessages.HttpResponsePlayerUnionInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponsePlayerUnionInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores PlayerUnionInfo, the second member of type HttpResponsePlayerUnionInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_PlayerUnionInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.PlayerUnionInfo = (GameMessages.HttpResponsePlayerUnionInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponsePlayerUnionInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores UnionItemList from an HttpResponseUnionItemList.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionItemList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionItemList = (GameMessages.HttpResponseUnionItemList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionItemList));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores UnionReviewList from an HttpResponseUnionReviewList.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionReviewList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionReviewList = (GameMessages.HttpResponseUnionReviewList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionReviewList));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// UnionNewsList takes an HttpResponseUnionNews; despite the List suffix in the member
        /// name, the value is the response object, not a list type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionNewsList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionNewsList = (GameMessages.HttpResponseUnionNews)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionNews));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores UnionMembersList from an HttpResponseUnionMembersList.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionMembersList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionMembersList = (GameMessages.HttpResponseUnionMembersList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionMembersList));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// UnionDonatePieceList takes an HttpResponseUnionPieceDonateList; the words Donate and
        /// Piece are in swapped order between member and type names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionDonatePieceList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionDonatePieceList = (GameMessages.HttpResponseUnionPieceDonateList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseUnionPieceDonateList));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// UnionMemberRoleIDList takes a List&lt;uint&gt;. A List&lt;int&gt; or other list type
        /// fails the cast, and a null from GetObject is stored as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_UnionMemberRoleIDList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.UnionMemberRoleIDList = (System.Collections.Generic.List<uint>)translator.GetObject(L, 1, typeof(System.Collections.Generic.List<uint>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores WishingTreeNewsList from an HttpResponseWishingTreeNews.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_WishingTreeNewsList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.WishingTreeNewsList = (GameMessages.HttpResponseWishingTreeNews)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseWishingTreeNews));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MySpaceGiftNews from an HttpResponseGiftNews.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MySpaceGiftNews(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MySpaceGiftNews = (GameMessages.HttpResponseGiftNews)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGiftNews));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MyOwnedGifts from an HttpResponseMyOwnedGifts.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyOwnedGifts(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyOwnedGifts = (GameMessages.HttpResponseMyOwnedGifts)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMyOwnedGifts));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// MyGiftValueInfo takes an HttpResponseGiftValue.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyGiftValueInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyGiftValueInfo = (GameMessages.HttpResponseGiftValue)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseGiftValue));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// GiftHisList takes an HttpResponseMyGiftHistoryList.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_GiftHisList(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.GiftHisList = (GameMessages.HttpResponseMyGiftHistoryList)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseMyGiftHistoryList));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores MySingleArenaInfo from an HttpResponseSingleArenaInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MySingleArenaInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MySingleArenaInfo = (GameMessages.HttpResponseSingleArenaInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseSingleArenaInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// MyClothStoreInfo takes an HttpResponseClothGiftStoreInfo; the Gift part appears only in
        /// the type name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_MyClothStoreInfo(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LocalPlayerDatabase.MyClothStoreInfo = (GameMessages.HttpResponseClothGiftStoreInfo)translator.GetObject(L, 1, typeof(GameMessages.HttpResponseClothGiftStoreInfo));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// LoginTime is set from the integer in slot 1 via xlua_tointeger, with no translator and
        /// no cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_LoginTime(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.LoginTime = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// RefuseInvitationTime is set the same direct integer way as LoginTime.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_RefuseInvitationTime(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.RefuseInvitationTime = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// IsLogined takes a boolean via lua_toboolean, which follows Lua truth rules: only nil and
        /// false give false. For example, assigning 0 from Lua stores true, and a missing value,
        /// read as nil in slot 1, stores false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_IsLogined(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.IsLogined = LuaAPI.lua_toboolean(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// HideRefreshTip uses the same Lua truth rules, so any number or table assigned from
        /// script stores true; only false or nil clears it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_HideRefreshTip(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.HideRefreshTip = LuaAPI.lua_toboolean(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// BoxID is set directly from the integer in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_BoxID(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.BoxID = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// CoinFly is set from slot 1 with Lua truth rules, as IsLogined and HideRefreshTip are.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_CoinFly(System.IntPtr L)
        {
            
            try {
                LocalPlayerDatabase.CoinFly = LuaAPI.lua_toboolean(L, 1);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
