/*
 * Wraps the game's login and data-refresh HTTP calls, each of which builds a request object, sends
 * it through GameHttpManager.Inst and stores the response in the class's static fields before
 * raising the matching change event. The platform logins (auto, bind, password, phone) run as
 * two-step GameAsyncSequence chains: the platform response is handled by OnPlatformLogin, then a
 * game Login uses the openID and openKey left in PlatformLoginInfo. The Facebook, tourist and
 * channel logins call Login directly. Purchase, renew, exchange and dress calls follow a server
 * change with RefreshAssetsInfo, which copies currencies and owned items into PlayerInfo, saves it
 * offline and may trigger RefreshWardrobeNewObtain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameMessages;
using UnityEngine;
using PlatformID = GameMessages.PlatformID;

public static partial class LocalPlayerDatabase {
    /// <summary>
    /// Logs in with a stored login key: the platform request runs first, and the game login starts
    /// only as the sequence's second step. Failures go through a LoginFailureWrapper built from
    /// accountName and onFailure, and that wrapper is handed to seq.Run.
    /// </summary>
    public static GameAsyncCallback PlatformAutoLogin(string accountName, string loginKey, Delegates.VoidCallback onSuccess = null, 
                                                        Delegates.VoidCallback onFailure = null) {
        var wrapper = new LoginFailureWrapper(accountName, onFailure);

        var platformLogin = new PlatformRequestAutoLogin();
        platformLogin.accountName = accountName;
        platformLogin.loginKey = loginKey;

        var seq = new GameAsyncSequence();
        // OnPlatformLogin handles the platform response; the next step depends on it having stored
        // the open credentials.
        seq.Add(() => GameHttpManager.Inst.Send<PlatformResponseLogin>(platformLogin, OnPlatformLogin));
        // The lambda reads PlatformLoginInfo.openID and openKey when the step runs, not when it is
        // added, so it picks up the values written by the first step.
        seq.Add(() => LocalPlayerDatabase.Login(PlatformLoginInfo.openID, PlatformLoginInfo.openKey, PlatformID.Official));

        return seq.Run(onSuccess, wrapper);
    }

    /// <summary>
    /// Binds a phone and password to an open ID, then logs in the same way as the other platform
    /// logins. The wrapper gets no account name and no failure callback, so callers of this method
    /// cannot pass one.
    /// </summary>
    public static GameAsyncCallback PlatformBind(string openID, string phone, string phoneAuthCode, string pwd, PlatformID pfID, Delegates.VoidCallback onSuccess = null) {
        var wrapper = new LoginFailureWrapper(null, null);

        var bind = new PlatformRequestBind();
        bind.openID = openID;
        bind.phone = phone;
        bind.phoneAuthCode = phoneAuthCode;
        // Only the SHA1Encode result of the password goes into the request; the plain text is
        // never set on it.
        bind.password = MathUtility.SHA1Encode(pwd);
        bind.pfID = (int)pfID;

        var seq = new GameAsyncSequence();
        seq.Add(() => GameHttpManager.Inst.Send<PlatformResponseLogin>(bind, OnPlatformLogin));
        // The follow-up login always uses PlatformID.Official, whatever pfID was sent in the bind
        // request.
        seq.Add(() => LocalPlayerDatabase.Login(PlatformLoginInfo.openID, PlatformLoginInfo.openKey, PlatformID.Official));

        return seq.Run(onSuccess, wrapper);
    }

    /// <summary>
    /// Password login by account name or phone number, with isPhone sent so the server can tell
    /// which one accountName holds; the password is hashed with SHA1Encode as in PlatformBind.
    /// </summary>
    public static GameAsyncCallback PlatformPasswordLogin(string accountName, string password, bool isPhone, Delegates.VoidCallback onSuccess = null) {
        var wrapper = new LoginFailureWrapper(accountName, null);

        var login = new PlatformRequestPasswordLogin();
        login.accountName = accountName;
        login.password = MathUtility.SHA1Encode(password);
        login.isPhone = isPhone;

        var seq = new GameAsyncSequence();
        seq.Add(() => GameHttpManager.Inst.Send<PlatformResponseLogin>(login, OnPlatformLogin));
        seq.Add(() => LocalPlayerDatabase.Login(PlatformLoginInfo.openID, PlatformLoginInfo.openKey, PlatformID.Official));

        return seq.Run(onSuccess, wrapper);
    }

    /// <summary>
    /// Logs in with a phone and SMS auth code while setting a new password, which is sent as its
    /// SHA1Encode hash.
    /// </summary>
    public static GameAsyncCallback PlatformPhoneLogin(string phone, string phoneAuthCode, string newPassword, Delegates.VoidCallback onSuccess = null) {
        var wrapper = new LoginFailureWrapper(null, null);

        var login = new PlatformRequestPhoneLogin();
        login.newPassword = MathUtility.SHA1Encode(newPassword);
        login.phone = phone;
        login.phoneAuthCode = phoneAuthCode;

        var seq = new GameAsyncSequence();
        seq.Add(() => GameHttpManager.Inst.Send<PlatformResponseLogin>(login, OnPlatformLogin));
        seq.Add(() => LocalPlayerDatabase.Login(PlatformLoginInfo.openID, PlatformLoginInfo.openKey, PlatformID.Official));

        return seq.Run(onSuccess, wrapper);
    }

    /// <summary>
    /// Asks the server to send a phone auth code; reason is sent as its int value. No response
    /// handler is given, so onSuccess is the only thing that runs on success.
    /// </summary>
    public static GameAsyncCallback PlatformPhoneAuthCode(string phone, PhoneAuthCodeReason reason, Delegates.VoidCallback onSuccess = null) {
        var send = new PlatformRequestPhoneAuthCode();
        send.phone = phone;
        send.reason = (int)reason;

        return GameHttpManager.Inst.Send<HttpResponseBase>(send, null, onSuccess);
    }

    /// <summary>
    /// Logs in with the device ID as the open ID and the Facebook ID as the extra argument. The
    /// wrapped success callback records the Facebook state both in OfflineManager and in FbLogined
    /// before calling the caller's onSuccess.
    /// </summary>
    public static GameAsyncCallback FacebookLogin(string fbID, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true) {
        return Login(VirtualUniqueDeviceID.ID, string.Empty, PlatformID.FaceBook, fbID, () =>
        {
            OfflineManager.Inst.SetLastLoginFBstate(true);
            FbLogined = true;
            if (onSuccess != null) {
                onSuccess();
            }
        }, onFailure, reportErrors);
    }

    public static GameAsyncCallback TouristLogin(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true) {
        var deviceID = VirtualUniqueDeviceID.ID;
        // While TestingPhase is set, every tourist login uses the fixed TestingPhaseTouristID
        // instead of this device's ID.
        if (TestingPhase) {
            deviceID = TestingPhaseTouristID;
        }

        return Login(deviceID, string.Empty, PlatformID.Tourist, string.Empty, () =>
        {
            // Clears the Facebook login state, so a later start does not treat this session as a
            // Facebook one.
            OfflineManager.Inst.SetLastLoginFBstate(false);
            FbLogined = false;
            if (onSuccess != null) {
                onSuccess();
            }
        }, onFailure, reportErrors);
    }

    /// <summary>
    /// Takes platform ID, open ID and open key from AndroidSDKAdapter. The platform ID is cast
    /// straight to this module's PlatformID enum, so the SDK's numbers must match the enum values.
    /// </summary>
    public static GameAsyncCallback ChannelLogin(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true) {
        var platformID = (PlatformID)AndroidSDKAdapter.PlatformID;
        var openID = AndroidSDKAdapter.OpenID;
        var openKey = AndroidSDKAdapter.OpenKey;

        return Login(openID, openKey, platformID, string.Empty, onSuccess, onFailure);
    }

    public static GameAsyncCallback RefreshPlayerInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true) {
        // OnHttpPlayerInfo does the work of applying the player info; this wrapper only forwards
        // the callbacks and the reportErrors flag.
        return GameHttpManager.Inst.Send<HttpResponsePlayerInfo>(new HttpRequestPlayerInfo(), OnHttpPlayerInfo, onSuccess, onFailure, reportErrors);
    }

    public static GameAsyncCallback RefreshGoodsStatus(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null) {
        return GameHttpManager.Inst.Send<HttpResponseRefreshGoodsStatus>(new HttpRequestRefreshGoodsStatus(), OnHttpGoodsStatus, onSuccess, onFailure);
    }

    public static GameAsyncCallback RefreshIngameStatus(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null) {
        // Stores which game and match mode the server reports the player as still being in, so the
        // caller can decide whether to rejoin.
        return GameHttpManager.Inst.Send(new HttpRequestExistGame(), delegate(HttpResponseExistGame response) { 
            PlayerInfo.inGamePlayMode = response.gameMode; 
            PlayerInfo.matchMode = response.matchMode;
        }, onSuccess, onFailure);
    }

    public static GameAsyncCallback RefreshJackpotInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null) {
        // Replaces JackpotInfo with the whole response, then raises OnJackpotInfoChanged so
        // listeners read the new object.
        return GameHttpManager.Inst.Send<HttpResponseJackpotInfo>(new HttpRequestJackpotInfo(), delegate(HttpResponseJackpotInfo res)
        {
            Debugger.Log("OnRefreshJackpotInfo");
            JackpotInfo = res;
            Invoke(OnJackpotInfoChanged);
        }, onSuccess, onFailure);
    }

    /// <summary>
    /// Updates only benefitUsedCnt on the existing JackpotInfo, so RefreshJackpotInfo must have set
    /// JackpotInfo first. The raw response is then passed to the optional response callback before
    /// onSuccess.
    /// </summary>
    public static GameAsyncCallback GetJackpotBenefit(Delegates.ObjectCallback<HttpResponseJackpotBenefit> response = null,Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseJackpotBenefit>(new HttpRequestJackpotBenefit(), delegate (HttpResponseJackpotBenefit res)
        {
            JackpotInfo.benefitUsedCnt = res.benefitUsedCnt;
            if (response != null)
            {
                response(res);
            }
        }, onSuccess, onFailure);
    }

	public static GameAsyncCallback GetMyVipInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        // ShowWait is shown before sending; HideWait is called inside the response handler.
        UILobby.Current.ShowWait();
		return GameHttpManager.Inst.Send<HttpResponseMyVipInfo>(new HttpRequestGetMyVipInfo(), delegate (HttpResponseMyVipInfo res)
		{
            UILobby.Current.HideWait();
			MyVipInfo = res;
            // The displayed VIP expiry is the later of the month-card and week-card expiry times,
            // each cast to int; for example month 100 and week 250 give 250.
            PlayerInfo.publicInfo.vipExpireTime = Mathf.Max ((int)res.monthCardExpireTime,(int)res.weekCardExpireTime);
			Invoke(OnMyVipInfoChanged);
		}, onSuccess, onFailure);
    }

    /// <summary>
    /// Same wait-overlay pattern as GetMyVipInfo; the response is stored whole and
    /// OnDiamondShootInfoChanged is raised.
    /// </summary>
    public static GameAsyncCallback GetDiamondShootInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseDiamondShootInfo>(new HttpRequestDiamondShootInfo(), delegate (HttpResponseDiamondShootInfo res)
        {
            UILobby.Current.HideWait();
            MyDiamondShootInfo = res;
            Invoke(OnDiamondShootInfoChanged);
        }, onSuccess, onFailure);
    }

    /// <summary>
    /// Stores the single-arena response under the wait overlay; no change event is raised, so views
    /// must read MySingleArenaInfo after onSuccess.
    /// </summary>
    public static GameAsyncCallback GetSingleArenaInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseSingleArenaInfo>(new HttpRequestSingleArenaInfo(), delegate (HttpResponseSingleArenaInfo res)
        {
            UILobby.Current.HideWait();
            MySingleArenaInfo = res;
        }, onSuccess, onFailure);
    }

    /// <summary>
    /// Stores the cloth gift store response under the wait overlay, with no change event.
    /// </summary>
    public static GameAsyncCallback GetClothStoreInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseClothGiftStoreInfo>(new HttpRequestClothGiftStoreInfo(), delegate (HttpResponseClothGiftStoreInfo res)
        {
            UILobby.Current.HideWait();
            MyClothStoreInfo = res;
        }, onSuccess, onFailure);
    }

    /// <summary>
    /// 读取本地的商城数据
    /// </summary>
    public static void InitStoreInfoData(Delegates.VoidCallback onSuccess = null)
    {
        // The store table is turned into a response only once; while SkinStoreInfo stays non-null
        // later calls reuse it, yet still run onSuccess and raise OnStoreInfoChanged.
        if (SkinStoreInfo==null)
        {
            var response = new HttpResponseSkinStore();

            var storelist = LocalResources.StoreTable;
            int i = 0;
            // The array is sized from StoreTable.Count and filled in enumeration order using the
            // counter i.
            response.skins = new SkinStoreItemInfo[storelist.Count];
            foreach (var item in storelist)
            {
                SkinStoreItemInfo info = new SkinStoreItemInfo();
                info.id = item.id;
                info.skinID = item.skinID;
                info.costCoin = item.costCoin;
                info.costDiamond = item.costDiamond;
                info.expiredTime = item.expiredTime;
                info.showPriority = item.pos;
                info.needPiece = item.needPieces;
                info.canUseAll = item.canUseAll;
                info.sellStartTimeStamp = item.startTimeStamp;
                info.sellEndTimeStamp = item.endTimeStamp;
                // obtainType is a sum of SkinObtainType values, one for each keyword found in
                // getType. For example, a getType that contains both "Buy" and "Compose" gives Buy
                // + Compose. The matching is by substring, so the order and separators in getType
                // do not matter.
                info.obtainType = 0;
                if (item.getType.IndexOf("Buy")!=-1)
                {
                    info.obtainType += (int)SkinObtainType.Buy;
                }
                if (item.getType.IndexOf("Compose") != -1)
                {
                    info.obtainType += (int)SkinObtainType.Compose;
                }
                if (item.getType.IndexOf("Level") != -1)
                {
                    info.obtainType += (int)SkinObtainType.Level;
                }
                if (item.getType.IndexOf("Grade") != -1)
                {
                    info.obtainType += (int)SkinObtainType.Grade;
                }
                response.skins[i] = info;
                i++;
            }
            SkinStoreInfo = response;
        } 

        // onSuccess runs before OnStoreInfoChanged is raised.
        if (onSuccess != null)
        {
            onSuccess();
        }
        Invoke(OnStoreInfoChanged);
    }

    /// <summary>
    /// 刷新新衣橱数据
    /// </summary>
    public static void RefreshWardrobeNewObtain(Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestGetGarderobeNewObtain();
        // Stores the server's list of newly obtained clothes and ornaments, then trims both before
        // notifying listeners.
        GameHttpManager.Inst.SendNoWait<HttpResponseGetGarderobeNewObtain>(send, delegate(HttpResponseGetGarderobeNewObtain response) {
            GarderobeNewObtain = response;
            // Any new-cloth ID the player does not own has its new mark cleared through
            // ClothManager.ClearNewCloth.
            if (GarderobeNewObtain.newCloth != null && GarderobeNewObtain.newCloth.Length > 0)
            {
                for (int i = 0; i < GarderobeNewObtain.newCloth.Length; ++i)
                {
                    if (!ClothManager.IsClothOwned(GarderobeNewObtain.newCloth[i]))
                    {
                        ClothManager.ClearNewCloth(GarderobeNewObtain.newCloth[i]);
                    }
                }
            }

            int len = GarderobeNewObtain.newOrnaments.Length;
            // The ornament IDs are copied into a list so entries can be removed and the array
            // rebuilt afterwards.
            List<int> ornaTable = new List<int>();
            ornaTable.AddRange(GarderobeNewObtain.newOrnaments);
            // Walks backwards so that RemoveAt only shifts entries already visited. For example,
            // with three items, removing index 2 and then index 0 leaves index 1 still valid when
            // it is reached.
            for (int i = len - 1; i >= 0; --i) {
                DecorationInfo dress = LocalResources.DecorationTable.Find(ornaTable[i]);
                if (dress != null) {
                    SkinInfo skinInfo = LocalResources.SkinTable.Find(dress.SkinID);
                    // An ornament is dropped when its skin's residence passes InDownFrame.
                    // Ornaments with no decoration or skin entry are kept.
                    if (skinInfo != null && InDownFrame(skinInfo.ResidenceID)) {
                        ornaTable.RemoveAt(i);
                    }
                }
            }
            // Writes the filtered list back, so listeners never see the removed ornaments.
            GarderobeNewObtain.newOrnaments = ornaTable.ToArray();

            if (OnNewSkinAndDressInfoChanged != null)
            {
                OnNewSkinAndDressInfoChanged();
            }
        }, onSuccess);
    }

    /// <summary>
    /// 刷新住宅等级领取信息
    /// </summary>
    public static void RefreshResidenceAwardStatus(Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestResidenceAwardStatus();
        // Stores the residence level award status and raises OnResidenceAwardStatusChanged.
        GameHttpManager.Inst.Send<HttpResponseResidenceAwardStatus>(send, delegate(HttpResponseResidenceAwardStatus response) {
            ResidenceAwardStatus = response;
            if (OnResidenceAwardStatusChanged != null)
            {
                OnResidenceAwardStatusChanged();
            }
        }, onSuccess);
    }

    public static void RefreshNotice(Delegates.VoidCallback onSuccess = null) {
        GameHttpManager.Inst.Send<HttpResponseNotice>(new HttpRequestNotice(), OnHttpNotice, onSuccess);
    }

    public static GameAsyncCallback RefreshGradeSummary(Delegates.VoidCallback onSuccess = null, bool reportErrors = true) {
        return GameHttpManager.Inst.Send<HttpResponseGradeSummary>(new HttpRequestGradeSummary(), OnHttpGradeSummary, onSuccess, null, reportErrors);
    }

    public static GameAsyncCallback RefreshGuide(Delegates.VoidCallback onSuccess = null, bool reportErrors = true) {
        var send = new HttpRequestGetStorage();
        // Both arrays come from GuideTable in the same order, so field i in the request matches
        // guideIds[i] when OnHttpGuide reads the response.
        var guideIds = LocalResources.GuideTable.Select(info => info.Id).ToArray();
        send.fields = LocalResources.GuideTable.Select(info => info.FlagName).ToArray();
        return GameHttpManager.Inst.Send<HttpResponseGetStorage>(send, delegate(HttpResponseGetStorage response) {
            OnHttpGuide(response, guideIds);
        }, onSuccess, null, reportErrors);
    }

    public static GameAsyncCallback LevelUpper(int skinID, int composeType, Action<HttpResponseLevelUpper> onResponse, Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestLevelUpper();
        send.skinID = skinID;
        send.composeType = composeType;
        return GameHttpManager.Inst.Send<HttpResponseLevelUpper>(send, delegate(HttpResponseLevelUpper response)
        {
            // onResponse is passed as RefreshAssetsInfo's success callback, so it runs only after
            // PlayerInfo holds the post-upgrade assets, and not at all if that refresh fails.
            RefreshAssetsInfo(() => onResponse(response));
        }, onSuccess);
    }

    public static GameAsyncCallback ActivateEvolutionPoint(int evolutionPointID, int skinID, Action<HttpResponseEvolutionPoint> onResponse, Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestEvolutionPoint();
        send.evolutionID = evolutionPointID;
        send.skinID = skinID;
        return GameHttpManager.Inst.Send<HttpResponseEvolutionPoint>(send, delegate(HttpResponseEvolutionPoint response) {
            // Same as LevelUpper: the response is delivered only after the asset refresh succeeds.
            RefreshAssetsInfo(() => onResponse(response));
        }, onSuccess);
    }

    public static GameAsyncCallback SendSearchUnion(SearchType type, string name, Action<HttpResponseSearchUnion> onResponse, Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestSearchUnion();
        send.searchUnion = name;
        // The search type is sent as its int value next to the name or text being searched for.
        send.type = (int)type;
        return GameHttpManager.Inst.Send<HttpResponseSearchUnion>(send, delegate(HttpResponseSearchUnion response) {
            onResponse(response);
        }, onSuccess);
    }

    /// <summary>
    /// Pulls the full asset state from the server into PlayerInfo. Before overwriting, it compares
    /// old and new values to decide which events and follow-up calls are needed.
    /// </summary>
    public static GameAsyncCallback RefreshAssetsInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null) {
        return GameHttpManager.Inst.Send<HttpResponseAssetsInfo>(new HttpRequestAssetsInfo(), delegate(HttpResponseAssetsInfo response) {
            // self becomes true when the size of any owned-item collection differs, which means
            // new items may need marking in the wardrobe.
            bool self = (PlayerInfo.skinsOwned.Length != response.skinsOwned.Length)
                || (PlayerInfo.ornaments.Length != response.ornaments.Length)
                || (PlayerInfo.pendants.Length != response.pendants.Length)
                || (PlayerInfo.wings.Length != response.wings.Length)
                || (PlayerInfo.tailPipes.Length != response.tailPipes.Length)
                || (PlayerInfo.clothMaterialOwned.Length != response.clothMaterialOwned.Length)
                || (PlayerInfo.clothOwned.Length != response.clothOwned.Length);
            // Taken before PlayerInfo.charmValue is overwritten further down, or the comparison
            // would always be equal.
            bool charmValueChanged = (PlayerInfo != null && PlayerInfo.charmValue != response.charmValue);
            // OnPlayerDiamondChanged is raised before PlayerInfo.diamonds is overwritten below.
            if (PlayerInfo.diamonds != response.diamonds) {
                Invoke(OnPlayerDiamondChanged);
            }
            // Even when no size changed, a changed material count also sets self. Counts are
            // compared position by position, so reordered materials also count as a change.
            if ((PlayerInfo.clothMaterialOwned.Length == response.clothMaterialOwned.Length) && !self) {
                for (int i = 0; i < response.clothMaterialOwned.Length; ++i) {
                    if (PlayerInfo.clothMaterialOwned[i].itemCount != response.clothMaterialOwned[i].itemCount) {
                        self = true;
                    }
                }
            }

            // From here the response values replace the PlayerInfo fields; the arrays are assigned
            // directly rather than merged.
            PlayerInfo.diamonds = response.diamonds;
            PlayerInfo.gold = response.gold;
            PlayerInfo.sugarBean = response.sugarBean;
            PlayerInfo.skinsOwned = response.skinsOwned;
            PlayerInfo.skinsOwnedPiece = response.skinsOwnedPiece;

            PlayerInfo.currentSkin = response.currentSkin;
            PlayerInfo.currentCloth = response.currentCloth;
            PlayerInfo.ornaments = response.ornaments;
            PlayerInfo.pendants = response.pendants;
            PlayerInfo.wings = response.wings;
            PlayerInfo.tailPipes = response.tailPipes;
            PlayerInfo.headBoxesOwned = response.headBoxesOwned;
            PlayerInfo.bubbleBoxesOwned = response.bubbleBoxesOwned;
            PlayerInfo.mySpaceAudio = response.mySpaceAudio;

            PlayerInfo.charmValue = response.charmValue;
            PlayerInfo.charmLocalRank = response.charmLocalRank;
            PlayerInfo.charmRank = response.charmRank;
            PlayerInfo.totalReceiveGiftCount = response.totalReceiveGiftCount;
            PlayerInfo.renewTicketOwned = response.renewTicketOwned;
            PlayerInfo.clothOwned = response.clothOwned;
            PlayerInfo.clothMaterialOwned = response.clothMaterialOwned;
            PlayerInfo.isClothOpen = response.isClothOpen;

            // Charm level and rank are also written into the public info params, where
            // PlayerInfo.publicInfo readers use the DressLevel and DressRank types.
            LocalDataCenter.SetParam(PlayerInfo.publicInfo, PublicParamType.DressLevel, response.charmLevel);
            LocalDataCenter.SetParam(PlayerInfo.publicInfo, PublicParamType.DressRank, response.charmRank);

            // OnPlayerInfoChanged is raised after every field is written and before the snapshot
            // is saved offline under the "PlayerInfo" key.
            Invoke(OnPlayerInfoChanged);
            OfflineManager.Inst.SaveOfflineObject("PlayerInfo",PlayerInfo);
            Debugger.Log("RefreshAssetsInfo");
            // The wardrobe refresh runs only when ownership changed. It is issued after PlayerInfo
            // is updated, so ClothManager.IsClothOwned checks in it see the new ownership.
            if (self) {
                RefreshWardrobeNewObtain();
            }
            // OnCharmValueChanged is raised last, after OnPlayerInfoChanged, and only when the
            // value differs.
            if (charmValueChanged) {
                Invoke(OnCharmValueChanged);
            }
        }, onSuccess, onFailure);
    }

    public static void RefreshMatchInfo(Delegates.VoidCallback onSuccess = null) {
        // Stores the match info response; no change event is raised.
        GameHttpManager.Inst.Send<HttpResponseMatchInfo>(new HttpRequestMatchInfo(), delegate(HttpResponseMatchInfo response)
        {
            MatchInfo = response;
            Debugger.Log("RefreshMatchInfo");
        }, onSuccess);
    }

    public static void RefreshSpringActivityInfo(Delegates.VoidCallback onSuccess = null) {
        // Stores the activity response, raises OnSpringActivityInfoChanged, then logs.
        GameHttpManager.Inst.Send<HttpResponseSpringActivity>(new HttpRequestSpringActivity(), delegate(HttpResponseSpringActivity response)
        {
            SpringActivityInfo = response;
            Invoke(OnSpringActivityInfoChanged);
            Debugger.Log("RefreshSpringActivityInfo");
        }, onSuccess);
    }

    public static void RefreshGradeActivityInfo(Delegates.VoidCallback onSuccess = null) {
        // Same store, raise and log pattern for the grade activity.
        GameHttpManager.Inst.Send<HttpResponseGradeActivity>(new HttpRequestGradeActivity(), delegate(HttpResponseGradeActivity response) {
            GradeActivityInfo = response;
            Invoke(OnGradeActivityInfoChanged);
            Debugger.Log("RefreshGradeActivityInfo");

        }, onSuccess);
    }

    public static GameAsyncCallback RefreshRewardAddress(Delegates.VoidCallback onSuccess = null) {
        // Stores the reward address response and returns the callback handle so callers can chain
        // on it.
        return GameHttpManager.Inst.Send<HttpResponseRewardAddress>(new HttpRequestRewardAddress(), delegate(HttpResponseRewardAddress response) {
            RewardAddress = response;
            Debugger.Log("RefreshRewardAddress");
        }, onSuccess);
    }

    public static void RefreshCarnivalInfo(Delegates.VoidCallback onSuccess = null) {
        // Stores the wheel response as CarnivalInfo and raises OnCarnivalInfoChanged.
        GameHttpManager.Inst.Send<HttpResponseWheelInfo>(new HttpRequestWheelInfo(), delegate(HttpResponseWheelInfo response)
        {
            CarnivalInfo = response;
            Invoke(OnCarnivalInfoChanged);
            Debugger.Log("RefreshCarnivalInfo");
        }, onSuccess);
    }

    public static void RefreshJackpotWheelInfo(Delegates.VoidCallback onSuccess = null) {
        // Stores the jackpot wheel response and raises OnJackpotWheelInfoChanged.
        GameHttpManager.Inst.Send<HttpResponseJackpotWheelInfo>(new HttpRequestJackpotWheelInfo(), delegate(HttpResponseJackpotWheelInfo response)
        {
            JackpotWheelInfo = response;
            Invoke(OnJackpotWheelInfoChanged);
            Debugger.Log("OnJackpotWheelInfoChanged");
        }, onSuccess);
    }

    /// <summary>
    /// 购买颜色皮肤
    /// </summary>
    public static GameAsyncCallback BuyCoinOrDiamondSkin(int id,int type, Delegates.VoidCallback onSuccess = null)
    {
        var send = new HttpRequestBuyCoinOrDiamondSkin();
        send.skinID = id;
        send.type = type;
        // After a successful purchase, RefreshAssetsInfo is started with no callbacks; onSuccess
        // is not tied to that refresh.
        return GameHttpManager.Inst.Send<HttpResponseBase>(send, delegate (HttpResponseBase response) {
            RefreshAssetsInfo(null, null);
        }, onSuccess);
    }

    public static GameAsyncCallback BuySkin(int id, int type, Delegates.VoidCallback onSuccess = null)
    {
        var send = new HttpRequestBuySkin();
        send.id = id;
        send.type = type;
        // Same follow-up as BuyCoinOrDiamondSkin; the HttpResponseBuySkin fields are not read
        // here.
        return GameHttpManager.Inst.Send<HttpResponseBuySkin>(send, delegate (HttpResponseBuySkin response) {
            RefreshAssetsInfo(null, null);
        }, onSuccess);
    }

    /// <summary>
    /// 续费背饰
    /// </summary>
    public static GameAsyncCallback RenewPendant(int id, Delegates.VoidCallback onSuccess = null) {
        var send = new HttpRequestRenewPendant();
        // The id is sent as the pendant's store entry ID.
        send.HangWidgetStoreID = id;
        return GameHttpManager.Inst.Send<HttpResponseBase>(send, delegate(HttpResponseBase response) {
            RefreshAssetsInfo(null, null);
        }, onSuccess);
    }

    /// <summary>
    /// 换碎片
    /// </summary>
    public static GameAsyncCallback ExchangePiece(int[] skinIds, Delegates.IntCallback onSuccess = null)
    {
        var send = new HttpRequestExchangePiece();
        send.skinIDList = skinIds;

        // onSuccess takes an int, so it cannot be passed to Send. It is called here with
        // response.num, and null goes to Send instead. The asset refresh is started just before,
        // and the code does not wait on it.
        return GameHttpManager.Inst.Send<HttpResponseExchangePiece>(send, delegate (HttpResponseExchangePiece response) {
            RefreshAssetsInfo(null, null);
            if (onSuccess != null) {
                onSuccess(response.num);
            }
        }, null);
    }

    public static GameAsyncCallback ChangeDress(int skinID, int dressID, LayoutBoxState type, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        // In offline mode the dress change is applied locally and onSuccess runs at once. The
        // method then returns null rather than a callback handle, so callers must handle a null
        // return.
        if (OfflineManager.Inst.IsOffline)
        {
            ChangeDressComplete(skinID, dressID, type);
            if (onSuccess != null)
            {
                onSuccess();
            }
            return null;
        }
        var send = new HttpRequestChangeDress();
        send.skinID = skinID;
        send.dressID = dressID;
        send.type = (int)type;
        // Online, ChangeDressComplete runs only after the server accepts the change, so local
        // state follows the server result.
        return GameHttpManager.Inst.Send<HttpResponseBase>(send, delegate(HttpResponseBase response) {
            ChangeDressComplete(skinID, dressID, type);
        }, onSuccess, onFailure);
    }
}
