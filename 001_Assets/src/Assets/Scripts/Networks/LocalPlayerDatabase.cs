/*
 * Client-side player data store: the static class keeps player state in shared fields
 * (BoxListInfo, LoginInfo, PlayerInfo, Settings and four directional gift slots) and wraps server
 * calls made through GameHttpManager. Some methods change that state and raise change callbacks,
 * such as OnBoxInfoChanged, OnDirectionalGiftDataChanged and OnLoginInfoChanged. The PlayerPrefs
 * helpers and the recent-teammate methods add LoginInfo.roleID to every key, so LoginInfo must be
 * set before they run. For directional gifts, CheckDirectionalGiftState decides whether
 * CheckDirectionalGift may fetch; the fetch fills the gift fields, which ShowDirectionalGift and
 * CheckDirectionalGiftSoonExpire then read to open confirm dialogs. LoginFailureWrapper saves the
 * login state when it is built and puts it back when a login fails.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;


/// <summary>
/// 玩家个人数据库仓储
/// </summary>
public static partial class LocalPlayerDatabase
{
    /// <summary>
    /// Entry type for the HistoryAccounts list, which ClearHistoryAccounts replaces and saves.
    /// </summary>
    public class HistoryAccount
    {
        public string accountName;
        public string loginKey;
        public GameMessages.PlatformID pfID;
    }

    public class LastLoginInfo
    {
        public string openID;
        public string sign;
        public int timeStamp;
        public int localTimeStamp;
    }

    //magicbox
    public static void UpdateBoxListInfo(int boxPosition, int cdEndTimestamp)
    {
        // BoxListInfo and its boxList must be non-null here. Only the first box whose boxPosition
        // matches gets the new cooldown end. OnBoxInfoChanged fires only when a match is found.
        for (int i = 0; i < LocalPlayerDatabase.BoxListInfo.boxList.Length; i++)
        {
            if (LocalPlayerDatabase.BoxListInfo.boxList[i].boxPosition == boxPosition)
            {
                LocalPlayerDatabase.BoxListInfo.boxList[i].cdEndTimestamp = cdEndTimestamp;
                LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnBoxInfoChanged);
                break;
            }
        }
    }

    //ad
    public static void ReceiveAdAward(int type, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        // When offline, no request is sent and onSuccess runs at once, so onFailure can never be
        // called on this path.
        if (OfflineManager.Inst.IsOffline)
        {
            if (onSuccess != null)
            {
                onSuccess();
            }
            return;
        }

        var msg = new GameMessages.HttpRequestReceiveAdAward();
        msg.type = type;
        // No response handler is passed, because the award reply carries no data that is stored
        // here. Only the completion and failure callbacks are forwarded.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(msg, null, onSuccess, onFailure);
    }

    public static GameMessages.ADdataInfo GetADdataInfo(GameMessages.ADawardType type)
    {
        // When offline, the infinite-relive entry is a local object that is created once with
        // adCntTdy 3 and then reused. Changes a caller makes to it last for the rest of the
        // session.
        if (OfflineManager.Inst.IsOffline && type == GameMessages.ADawardType.AD_INFINTE_RELIVE)
        {
            if (Offline_AD_INFINTE_RELIVE_ADdataInfo == null)
            {
                Offline_AD_INFINTE_RELIVE_ADdataInfo = new GameMessages.ADdataInfo();
                Offline_AD_INFINTE_RELIVE_ADdataInfo.adCntTdy = 3;
            }
            return Offline_AD_INFINTE_RELIVE_ADdataInfo;
        }

        if (BoxListInfo != null)
        {
            // A linear search returns the first cached entry of the requested type. It is the
            // stored instance itself, not a copy.
            for (int i = 0; i < BoxListInfo.adDataInfos.Length; i++)
            {
                if (BoxListInfo.adDataInfos[i].type == type)
                {
                    return BoxListInfo.adDataInfos[i];
                }
            }
        }
        // With no cached list or no match, the caller gets a new default object that is not stored
        // anywhere.
        return new GameMessages.ADdataInfo();
    }


    public static void RefreshLoginAwardInfo(Delegates.VoidCallback onSuccess = null)
    {
        var msg = new GameMessages.HttpRequestGetLoginAward();
        // OnHttpLoginAwardInfo handles the response by storing it in LoginAwardInfo. onSuccess is
        // passed separately as the completion callback.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseLoginAwardInfo>(msg, OnHttpLoginAwardInfo, onSuccess);
    }
    public static void OnHttpLoginAwardInfo(GameMessages.HttpResponseLoginAwardInfo response)
    {
        LocalPlayerDatabase.LoginAwardInfo = response;
    }


    /// <summary>
    /// Returns true when there is no box list or when every entry has boxID &lt;= 0. The List copy
    /// is used only for its count; items are read from the original array.
    /// </summary>
    public static bool EveryBoxPositionEnpy()
    {
        if (BoxListInfo == null)
        {
            return true;
        }
        List<GameMessages.BoxItemInfo> boxList = BoxListInfo.boxList.ToList();
        for (int i = 0; i < boxList.Count; i++)
        {
            var tmpBoxInfo = BoxListInfo.boxList[i];
            if (tmpBoxInfo.boxID > 0)
            {
                return false;
            }
        }
        return true;
    }

    public static void AddBoxListInfo(GameMessages.BoxItemInfo boxiItemInfo)
    {
        // On first use, an empty container is created so that the append below has an array to
        // extend.
        if (BoxListInfo == null)
        {
            BoxListInfo = new GameMessages.HttpResponseBoxList();
            BoxListInfo.boxList = new GameMessages.BoxItemInfo[0];
        }
        // The array is replaced through ref, and no check is made for an entry with the same
        // boxPosition. Adding position 2 twice leaves two entries, and FindOneBoxListInfo returns
        // the earlier one.
        ArrayUtility.Add<GameMessages.BoxItemInfo>(ref BoxListInfo.boxList, boxiItemInfo);
        LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnBoxInfoChanged);
    }

    /// <summary>
    /// Null-safe lookup that returns the first entry with the given position, or null.
    /// </summary>
    public static GameMessages.BoxItemInfo FindOneBoxListInfo(int boxPosition)
    {
        if (BoxListInfo == null || BoxListInfo.boxList == null)
        {
            return null;
        }
        for (int i = 0; i < BoxListInfo.boxList.Length; i++)
        {
            if (BoxListInfo.boxList[i].boxPosition == boxPosition)
            {
                return BoxListInfo.boxList[i];
            }
        }
        return null;
    }

    public static void DeleteBoxListInfo(int boxPosition)
    {
        // BoxListInfo must be non-null. At most one entry, the first match, is removed. The array
        // is rebuilt and OnBoxInfoChanged fires even when nothing matched.
        List<GameMessages.BoxItemInfo> boxList = BoxListInfo.boxList.ToList();
        for (int i = 0; i < boxList.Count; i++)
        {
            var tmpBoxInfo = boxList[i];
            if (tmpBoxInfo.boxPosition == boxPosition)
            {
                boxList.RemoveAt(i);
                break;
            }
        }
        BoxListInfo.boxList = boxList.ToArray();
        LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnBoxInfoChanged);
    }

    /// <summary>
    /// Null-safe callback invokers, used so that change events with no subscribers are skipped.
    /// </summary>
    private static void Invoke(Delegates.VoidCallback t)
    {
        if (t != null)
        {
            t();
        }
    }

    private static void Invoke(Delegates.UIntCallback t, UInt32 par)
    {
        if (t != null)
        {
            t(par);
        }
    }



    /// <summary>
    /// Builds m_GuideValues once, with every GuideTable id set to false. Later calls do nothing
    /// while the dictionary exists. A repeated Id overwrites through the indexer instead of
    /// throwing.
    /// </summary>
    private static void InitializeGuideValues()
    {
        if (m_GuideValues == null)
        {
            m_GuideValues = new Dictionary<int, bool>();
            for (int i = 0; i < LocalResources.GuideTable.Count; i++)
            {
                GuideInfo info = LocalResources.GuideTable[i];
                m_GuideValues[info.Id] = false;
            }
        }
    }

    #region Recent Teammates
    public static bool HasRecentTeammates()
    {
        // Each role has its own PlayerPrefs key, so the stored teammates of one role never mix
        // with another's.
        return PlayerPrefs.HasKey(RECENT_TEAMMATES_PERF_KEY + LoginInfo.roleID);
    }

    public static UInt32[] LoadRecentTeammatesLocal()
    {
        if (HasRecentTeammates())
        {
            string val = PlayerPrefs.GetString(RECENT_TEAMMATES_PERF_KEY + LoginInfo.roleID);
            RecentTeammatesLocalCache recentInfo = JsonUtility.FromJson<RecentTeammatesLocalCache>(val);
            return recentInfo.roleID;
        }
        // With no stored key, an empty array is returned, so callers never get null from this
        // path.
        return new UInt32[] { };
    }

    public static void SaveRecentTeammatesLocal(UInt32[] roleID)
    {
        RecentTeammatesLocalCache recentInfo = new RecentTeammatesLocalCache();
        // New ids are merged into the stored list. Existing copies are removed first so that a
        // repeated teammate moves to the end as the most recent.
        List<UInt32> list = new List<UInt32>(LoadRecentTeammatesLocal());
        for (int i = 0; i < roleID.Length; i++)
        {
            if (list.Contains(roleID[i]))
            {
                list.Remove(roleID[i]);
            }
        }
        list.AddRange(roleID);
        // The oldest ids are trimmed from the front. With stored [1,2,3], input [2,4] and a limit
        // of 3, the list becomes [1,3,2,4], then [3,2,4].
        if (list.Count > RECENT_TEAMMATES_RECORD_LENGTH)
        {
            list.RemoveRange(0, list.Count - RECENT_TEAMMATES_RECORD_LENGTH);
        }
        recentInfo.roleID = list.ToArray();
        string val = JsonUtility.ToJson(recentInfo);
        PlayerPrefs.SetString(RECENT_TEAMMATES_PERF_KEY + LoginInfo.roleID, val);
    }

    /// <summary>
    /// Serializable so that JsonUtility can write and read the roleID array. JsonUtility does not
    /// accept a bare array.
    /// </summary>
    [Serializable]
    struct RecentTeammatesLocalCache
    {
        public UInt32[] roleID;
    }

    #endregion



    //star
    public static void CanSetAppStoreStar()
    {
        // Keys combine roleID, a name and the device ID, so the state is per role and per device.
        // Missing keys read as 0.
        int SetAppStoreStarTime = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStarTime" + VirtualUniqueDeviceID.ID);
        int SetAppStoreStar = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStar" + VirtualUniqueDeviceID.ID);
        // 604800 seconds is 7 days (7*24*3600), so there is at most one prompt per week. On first
        // use the stored time is 0, so the check passes.
        if ((UtcTimeStamp.LocalNow() - SetAppStoreStarTime) < 604800)
        {
            return;
        }
        // Tiers by bestOverall: [3,10) is tier 1, anything else below 30 is tier 2 (this includes
        // values under 3), and 30 and above is tier 3. For example, a bestOverall of 1 fails the
        // first test and falls into the < 30 branch.
        if (LocalPlayerDatabase.PlayerInfo.bestOverall >= 3 && LocalPlayerDatabase.PlayerInfo.bestOverall < 10)
        {
            // Each tier prompts only if the stored level is below it, then records that level and
            // the time. For example, stored 1 with bestOverall 15 prompts and stores 2; a second
            // run in the same tier does nothing.
            if (SetAppStoreStar < 1)
            {
                PlatformUtility.SetIosStoreStar();
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStar" + VirtualUniqueDeviceID.ID, 1);
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStarTime" + VirtualUniqueDeviceID.ID, UtcTimeStamp.LocalNow());
            }
        }
        else if (LocalPlayerDatabase.PlayerInfo.bestOverall < 30)
        {
            if (SetAppStoreStar < 2)
            {
                PlatformUtility.SetIosStoreStar();
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStar" + VirtualUniqueDeviceID.ID, 2);
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStarTime" + VirtualUniqueDeviceID.ID, UtcTimeStamp.LocalNow());
            }
        }
        else
        {
            if (SetAppStoreStar < 3)
            {
                PlatformUtility.SetIosStoreStar();
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStar" + VirtualUniqueDeviceID.ID, 3);
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "SetAppStoreStarTime" + VirtualUniqueDeviceID.ID, UtcTimeStamp.LocalNow());
            }
        }
    }

    //UploadVocie
    public static void UploadVoiceInfo
        (GameMessages.AudioUploadInfo info, GameMessages.AudioTypes type, Delegates.ObjectCallback<GameMessages.HttpResponseSaveAudioInfo> onSuccess = null,
        Delegates.VoidCallback onFailure = null)
    {
        var msg = new GameMessages.HttpRequestSaveAudioInfo();
        msg.type = (int)type;
        msg.uploadUrl = info.uploadUrl;
        msg.timeSec = info.timeSec;
        // The response handler saves the result in this local so that the completion callback can
        // pass it on to onSuccess.
        GameMessages.HttpResponseSaveAudioInfo response = null;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseSaveAudioInfo>(msg,
            delegate (GameMessages.HttpResponseSaveAudioInfo _response)
            {
                response = _response;
            },
            delegate ()
            {
                if (onSuccess != null)
                {
                    onSuccess(response);
                }
            }
        , onFailure);
    }


    public static void GetServerPath(string openID, GameMessages.PlatformID pfID,
        Delegates.ObjectCallback<string> onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true)
    {
        var msg = new GameMessages.HttpRequestServerPath();
        msg.openID = openID;
        msg.pfID = (int)pfID;
        // Only the serverPath string reaches onSuccess. reportErrors is forwarded so the caller
        // controls error reporting.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseServerPath>(msg,
            delegate (GameMessages.HttpResponseServerPath response)
            {
                if (onSuccess != null)
                {
                    onSuccess(response.serverPath);
                }
            }, null, onFailure, reportErrors);
    }

    /// <summary>
    /// Maps 1–12 to season labels. Any other number returns the empty string.
    /// </summary>
    public static string GetSeasonStr(int num)
    {
        string seasonStr = string.Empty;
        switch (num)
        {
            case 1:
                seasonStr = "Jan.Season";
                break;

            case 2:
                seasonStr = "Feb.Season";
                break;
            case 3:
                seasonStr = "Mar.Season";
                break;
            case 4:
                seasonStr = "Apr.Season";
                break;
            case 5:
                seasonStr = "May.Season";
                break;
            case 6:
                seasonStr = "June.Season";
                break;
            case 7:
                seasonStr = " July.Season";
                break;
            case 8:
                seasonStr = "Aug.Season";
                break;
            case 9:
                seasonStr = "Sep.Season";
                break;
            case 10:
                seasonStr = "Oct.Season";
                break;
            case 11:
                seasonStr = "Nov.Season";
                break;
            case 12:
                seasonStr = "Dec.Season";
                break;
        }
        return seasonStr;
    }

    public static void TrackEvent(string eventStr)
    {
        AndroidSDKAdapter.Instance.TrackEvent(eventStr);
    }

    /// <summary>
    /// Same mapping as GetSeasonStr without the suffix. Values outside 1–12 give an empty string.
    /// </summary>
    public static string GetMonthStr(int num)
    {
        string seasonStr = string.Empty;
        switch (num)
        {
            case 1:
                seasonStr = "Jan.";
                break;

            case 2:
                seasonStr = "Feb.";
                break;
            case 3:
                seasonStr = "Mar.";
                break;
            case 4:
                seasonStr = "Apr.";
                break;
            case 5:
                seasonStr = "May.";
                break;
            case 6:
                seasonStr = "June.";
                break;
            case 7:
                seasonStr = " July.";
                break;
            case 8:
                seasonStr = "Aug.";
                break;
            case 9:
                seasonStr = "Sep.";
                break;
            case 10:
                seasonStr = "Oct.";
                break;
            case 11:
                seasonStr = "Nov.";
                break;
            case 12:
                seasonStr = "Dec.";
                break;
        }
        return seasonStr;
    }

    /// <summary>
    /// Chooses the largest unit that the seconds value exceeds and shows an integer count plus one.
    /// The year and month units use 365 and 31 days.
    /// </summary>
    public static string GetExpiredTime(int timeInt)
    {
        // The year form is used only above five years. For example, two years (63072000 s) becomes
        // 63072000/2678400 = 23, plus 1, which gives 24 months.
        if (timeInt > 5 * 365 * 24 * 3600)
        {
            return (timeInt / (365 * 24 * 3600) + 1) + Localization.AdornmentYear;
        }
        else if (timeInt > 31 * 24 * 3600)
        {
            return (timeInt / (31 * 24 * 3600) + 1) + Localization.AdornmentMonth;
        }
        else if (timeInt > 1 * 24 * 3600)
        {
            // The day branch subtracts 1 before dividing: 90000 gives 89999/86400+1 = 2 days.
            // Exactly 86400 fails this test and becomes 86400/3600+1 = 25 hours.
            return ((timeInt - 1) / (24 * 3600) + 1) + Localization.AdornmentDay;
        }
        else if (timeInt > 1 * 3600)
        {
            return (timeInt / 3600 + 1) + Localization.AdornmentHour;
        }
        else
        {
            // At one hour or less the value is shown in minutes: 59 s gives 1 minute and 3600
            // gives 61 minutes.
            return (timeInt / 60 + 1) + Localization.AdornmentMinute;
        }
    }


    public static bool CanShowInterstitialAd()
    {
        // A missing PlayerInfo counts as status 0. Statuses 0 and 3 mean no first-charge offer is
        // open.
        int firstChargeStatus = LocalPlayerDatabase.PlayerInfo != null ? LocalPlayerDatabase.PlayerInfo.firstChargeStatus : 0;
        bool firstChargeAvaliable = !(firstChargeStatus == 0 || firstChargeStatus == 3);

        // True only when Settings exists, its flag allows interstitials, and no first-charge offer
        // is open.
        if (LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.CanShowInterstitialAd && !firstChargeAvaliable)
        {
            return true;
        }

        return false;
    }

    public static bool IsAudio(string messageStr)
    {
        // An audio message has exactly three '#'-separated parts: "Recoder", any middle part, and
        // a third part that contains "http".
        string[] messageAr = messageStr.Split('#');
        if (messageAr.Length != 3)
        {
            return false;
        }
        if (messageAr[0] != "Recoder")
        {
            return false;
        }
        if (!messageAr[2].Contains("http"))
        {
            return false;
        }
        return true;
    }

    // 检查玩家当前的定向礼包是否可用
    // 当前定向礼包必须满足：id>0（服务器下发的定向礼包）、剩余显示时间>0（还在限时段以内）
    // 且 离开始刷新下一个礼包的时间>0（说明定向礼包已被购买，刷新新的礼包吧）
    public static bool CheckDirectionalGiftState(GameMessages.DirectionalGiftEnum type)
    {
        bool state = false;

        GameMessages.DirectionalGift gift = null;
        switch (type)
        {
            case GameMessages.DirectionalGiftEnum.Login:
                // For Login, fetching is allowed only while none of the four gift slots has been
                // filled yet.
                return IsFristCheckDirectionalGift();
            case GameMessages.DirectionalGiftEnum.LuckyToy:
                gift = LocalPlayerDatabase.LuckyToyGift;
                break;
            case GameMessages.DirectionalGiftEnum.RandomStore:
                gift = LocalPlayerDatabase.RandomStoreGift;
                break;
            case GameMessages.DirectionalGiftEnum.Evolution:
                gift = LocalPlayerDatabase.EvolutionGift;
                break;
            case GameMessages.DirectionalGiftEnum.FirstRecharge:
                gift = LocalPlayerDatabase.FirstRechargeGift;
                break;
        }
        // An empty slot allows a fetch.
        if (gift == null)
        {
            return true;
        }

        // The return value means "a new fetch may be made". A slot holding a live gift (giftId > 0
        // and time left) gives false. An invalid or expired gift gives true only once
        // refreshTimeLeft reaches 0. For example, giftId 0 with refreshTimeLeft 30 gives false,
        // and with 0 gives true.
        state = gift.giftId <= 0 || gift.expiredTimeLeft <= 0;

        if (state)
        {
            state = gift.refreshTimeLeft <= 0 ? true : false;
        }

        return state;
    }

    public static bool IsFristCheckDirectionalGift()
    {
        // True only when all four gift slots are null.
        return LocalPlayerDatabase.LuckyToyGift == null
        && LocalPlayerDatabase.RandomStoreGift == null
        && LocalPlayerDatabase.EvolutionGift == null
        && LocalPlayerDatabase.FirstRechargeGift == null;
    }
    public static void CheckDirectionalGift(GameMessages.DirectionalGiftEnum type, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        // If no fetch is allowed, onFailure runs and no request is sent.
        if (!CheckDirectionalGiftState(type))
        {
            if (onFailure != null)
            {
                onFailure();
            }
            return;
        }

        if (type == GameMessages.DirectionalGiftEnum.Login)
        {
            var msg = new GameMessages.HttpRequestDirectionalGiftForLogin();
            // Login fetches all four gifts in one request.
            GameHttpManager.Inst.Send<GameMessages.HttpResponseDirectionalGifts>(msg
                , delegate (GameMessages.HttpResponseDirectionalGifts response)
                {
                    LocalPlayerDatabase.LuckyToyGift = response.luckyToyGift;
                    LocalPlayerDatabase.RandomStoreGift = response.randomStoreGift;
                    LocalPlayerDatabase.EvolutionGift = response.evolutionGift;
                    LocalPlayerDatabase.FirstRechargeGift = response.firstRechargeGift;

                    // The three non-recharge gifts are marked as shown, so ShowDirectionalGift
                    // will not pop them up right after login. The server must return all four
                    // gifts, because they are dereferenced here.
                    LocalPlayerDatabase.LuckyToyGift.isShowed = LocalPlayerDatabase.RandomStoreGift.isShowed = LocalPlayerDatabase.EvolutionGift.isShowed = true;
                    // The shown flag for the first-recharge gift is set by CheckFirstRechargeGift,
                    // based on the locally stored expiry.
                    CheckFirstRechargeGift();

                    //触发登录触发信号
                    if (LocalPlayerDatabase.OnDirectionalGiftDataChanged != null)
                    {
                        LocalPlayerDatabase.OnDirectionalGiftDataChanged();
                    }
                }
                , onSuccess, onFailure);
        }
        else
        {
            var msg = new GameMessages.HttpRequestDirectionalGift();
            msg.type = (int)type;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseDirectionalGift>(msg
                , delegate (GameMessages.HttpResponseDirectionalGift response)
                {
                    // Only the slot for the requested type is replaced. Login never reaches this
                    // branch.
                    switch (type)
                    {
                        case GameMessages.DirectionalGiftEnum.LuckyToy:
                            LocalPlayerDatabase.LuckyToyGift = response.gift;
                            break;
                        case GameMessages.DirectionalGiftEnum.RandomStore:
                            LocalPlayerDatabase.RandomStoreGift = response.gift;
                            break;
                        case GameMessages.DirectionalGiftEnum.Evolution:
                            LocalPlayerDatabase.EvolutionGift = response.gift;
                            break;
                        case GameMessages.DirectionalGiftEnum.FirstRecharge:
                            LocalPlayerDatabase.FirstRechargeGift = response.gift;
                            break;
                    }

                    //触发定向礼包数据触发信号
                    if (LocalPlayerDatabase.OnDirectionalGiftDataChanged != null)
                    {
                        LocalPlayerDatabase.OnDirectionalGiftDataChanged();
                    }
                }
                , onSuccess, onFailure);
        }
    }

    // 当有个定向礼包快要过期的时候(还有不到1小时)， 提示一次
    public static void CheckDirectionalGiftSoonExpire()
    {
        // Each of the three gifts is checked on its own, so one call can request up to three
        // dialogs. The first-recharge gift is not checked. 3600 seconds is one hour.
        if (LocalPlayerDatabase.LuckyToyGift != null && LocalPlayerDatabase.LuckyToyGift.giftId > 0 && LocalPlayerDatabase.LuckyToyGift.expiredTimeLeft > 0 && LocalPlayerDatabase.LuckyToyGift.expiredTimeLeft < 3600f)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.DirectionalGiftSoonExpire, GameMessages.DirectionalGiftEnum.LuckyToy);
        }

        if (LocalPlayerDatabase.RandomStoreGift != null && LocalPlayerDatabase.RandomStoreGift.giftId > 0 && LocalPlayerDatabase.RandomStoreGift.expiredTimeLeft > 0 && LocalPlayerDatabase.RandomStoreGift.expiredTimeLeft < 3600f)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.DirectionalGiftSoonExpire, GameMessages.DirectionalGiftEnum.RandomStore);
        }

        if (LocalPlayerDatabase.EvolutionGift != null && LocalPlayerDatabase.EvolutionGift.giftId > 0 && LocalPlayerDatabase.EvolutionGift.expiredTimeLeft > 0 && LocalPlayerDatabase.EvolutionGift.expiredTimeLeft < 3600f)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.DirectionalGiftSoonExpire, GameMessages.DirectionalGiftEnum.Evolution);
        }
    }

    // 弹框显示定向礼包
    public static void ShowDirectionalGift(GameMessages.DirectionalGiftEnum type,
        Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        GameMessages.DirectionalGift gift = null;
        switch (type)
        {
            case GameMessages.DirectionalGiftEnum.LuckyToy:
                gift = LocalPlayerDatabase.LuckyToyGift;
                break;
            case GameMessages.DirectionalGiftEnum.RandomStore:
                gift = LocalPlayerDatabase.RandomStoreGift;
                break;
            case GameMessages.DirectionalGiftEnum.Evolution:
                gift = LocalPlayerDatabase.EvolutionGift;
                break;
            case GameMessages.DirectionalGiftEnum.FirstRecharge:
                gift = LocalPlayerDatabase.FirstRechargeGift;
                break;
        }

        // Returns early for Login, because its slot stays null in the switch. Also skips gifts
        // that are invalid, expired or already shown.
        if (gift == null || gift.giftId <= 0 || gift.expiredTimeLeft <= 0 || gift.isShowed)
        {
            return;
        }

        if (type != GameMessages.DirectionalGiftEnum.Login)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.DirectionalGift, type);
        }
    }

    private static void CheckFirstRechargeGift()
    {
        // The gift counts as shown when its expiredTimeStamp equals the value stored under this
        // key. The key is not per role. OnFirstRechargeGiftDataChanged fires in either case.
        if (LocalPlayerDatabase.FirstRechargeGift.giftId > 0 && PlayerPrefs.HasKey("FirstRechargeGiftLastExpiredTime") && PlayerPrefs.GetInt("FirstRechargeGiftLastExpiredTime") == LocalPlayerDatabase.FirstRechargeGift.expiredTimeStamp)
        {
            LocalPlayerDatabase.FirstRechargeGift.isShowed = true;
        }

        if (LocalPlayerDatabase.OnFirstRechargeGiftDataChanged != null)
        {
            LocalPlayerDatabase.OnFirstRechargeGiftDataChanged();
        }
    }

    //获得广告ID
    public static void GetAdvertisingID()
    {
        // The result callback is assigned before the request, replacing any earlier handler. The
        // ID goes to the server through SendNoWait with no handlers.
        AndroidSDKAdapter.OnAdvertisingIDResult = delegate (string arg)
        {
            var msg = new GameMessages.HttpRequestSaveAdID();
            msg.AdvertisingID = arg;
            GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(msg, null, null);
        };

        AndroidSDKAdapter.Instance.GetAdvertisingID();
    }


    public static void InitSkuDetails()
    {
        // The dictionary is reset on each call. Keys are joined with ':' and a trailing colon, for
        // example "a:b:".
        SkuDetails = new Dictionary<string, string>();
        string keys = string.Empty;
        foreach (GoodsInfo goodsInfo in LocalResources.GoodsTable)
        {
            if (goodsInfo.GpStoreKey != null && goodsInfo.GpStoreKey.Trim() != string.Empty)
            {
                keys = keys + goodsInfo.GpStoreKey + ":";
            }
        }
        AndroidSDKAdapter.Instance.GetSkuDetails(keys, delegate (string resultStr)
        {
            // The result is parsed as ':'-separated "key=value" pairs. Blank parts and parts
            // without '=' are skipped. For example, "a=1.99:b=2.99" gives a→1.99 and b→2.99.
            // Dictionary.Add throws if a key repeats.
            string[] itemStr = resultStr.Split(':');
            foreach (string t in itemStr)
            {
                if (t.Trim() != string.Empty && t.Trim().IndexOf('=') != -1)
                {
                    string[] info = t.Trim().Split('=');
                    SkuDetails.Add(info[0], info[1]);
                }
            }
        });
    }

    public static string GetSkuDetails(string key, string defultStr = "")
    {
        string resultStr = string.Empty;

        // InitSkuDetails must have created SkuDetails first. A missing key leaves null, and both
        // null and empty return the default.
        SkuDetails.TryGetValue(key, out resultStr);
        if (resultStr != null && resultStr != string.Empty)
        {
            return resultStr;
        }

        return defultStr;
    }

    public static void ReceiveEncourageLoginAward(int type, int skinID = 0, Delegates.ObjectCallback<GameMessages.HttpResponseencourageLoginAward> onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        var msg = new GameMessages.HttpRequestencourageLoginAward();
        msg.type = type;
        msg.skinID = skinID;

        // The response goes only to onSuccess. No completion callback is passed.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseencourageLoginAward>(msg,
            delegate (GameMessages.HttpResponseencourageLoginAward response)
            {
                if (onSuccess != null)
                {
                    onSuccess(response);
                }
            }, null, onFailure);
    }

    public static void OnFbShare()
    {
        FbShareManager.Inst.OnShare();
    }

    public static string GetPrefValue(string key, string defaultVal)
    {
        // Every pref helper adds LoginInfo.roleID to the key, so values are stored per role.
        string tmpKey = key + LoginInfo.roleID;
        return PlayerPrefs.GetString(tmpKey, defaultVal);
    }

    public static bool GetPrefValue(string key)
    {
        string tmpKey = key + LoginInfo.roleID;
        // Booleans are stored as 1 or 0. Any positive stored int reads as true.
        return PlayerPrefs.GetInt(tmpKey, 0) > 0;
    }
    public static void SetPrefValue(string key, bool value)
    {
        string tmpKey = key + LoginInfo.roleID;
        PlayerPrefs.SetInt(tmpKey, value ? 1 : 0);
    }

    public static int GetPrefValueInt(string key, int defaultVal = 0)
    {
        string tmpKey = key + LoginInfo.roleID;
        return PlayerPrefs.GetInt(tmpKey, defaultVal);
    }

    public static void SetPrefValue(string key, int value)
    {
        string tmpKey = key + LoginInfo.roleID;
        PlayerPrefs.SetInt(tmpKey, value);
    }

    public static float GetPrefValueFloat(string key)
    {
        string tmpKey = key + LoginInfo.roleID;
        return PlayerPrefs.GetFloat(tmpKey, 0);
    }

    public static void SetPrefValue(string key, float value)
    {
        string tmpKey = key + LoginInfo.roleID;
        PlayerPrefs.SetFloat(tmpKey, value);
    }

    public static void SetPrefValue(string key, string value)
    {
        string tmpKey = key + LoginInfo.roleID;
        PlayerPrefs.SetString(tmpKey, value);
    }

    public static void TryRefreshCumulationRechargeRedPoint()
    {
        // The request is sent only inside the [beginDate, endDate) window from Settings. Outside
        // that window the red point is left unchanged.
        if (LocalPlayerDatabase.Settings.cumulationRechargeTime.beginDate <= UtcTimeStamp.Now
            && UtcTimeStamp.Now < LocalPlayerDatabase.Settings.cumulationRechargeTime.endDate)
        {

            GameMessages.HttpRequestModuleStatus msg = new GameMessages.HttpRequestModuleStatus();
            msg.module = new[] { (int)GameMessages.ModuleType.CUMULATION_RECHARGE };
            GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseModuleStatus>(msg,
                delegate (GameMessages.HttpResponseModuleStatus response)
                {
                    // module and status are read as parallel arrays. The status for the matching
                    // module is applied, and a missing module sets 0.
                    for (int i = 0; i < response.module.Length; i++)
                    {
                        if (response.module[i] == msg.module[0])
                        {
                            ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.CUMULATION_RECHARGE, response.status[i]);
                            return;
                        }
                    }
                    ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.CUMULATION_RECHARGE, 0);
                },
                null);
        }
    }

    public static void TryRefreshDiamondShootRedPoint()
    {
        // Same flow as the cumulation-recharge check, applied to the diamond-shoot task window and
        // module.
        if (LocalPlayerDatabase.Settings.diamondShootTime.beginDate <= UtcTimeStamp.Now
            && UtcTimeStamp.Now < LocalPlayerDatabase.Settings.diamondShootTime.endDate)
        {

            GameMessages.HttpRequestModuleStatus msg = new GameMessages.HttpRequestModuleStatus();
            msg.module = new[] { (int)GameMessages.ModuleType.DIAMONDSHOOT_TASK };
            GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseModuleStatus>(msg,
                delegate (GameMessages.HttpResponseModuleStatus response)
                {
                    for (int i = 0; i < response.module.Length; i++)
                    {
                        if (response.module[i] == msg.module[0])
                        {
                            ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.DIAMONDSHOOT_TASK, response.status[i]);
                            return;
                        }
                    }
                    ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.DIAMONDSHOOT_TASK, 0);
                },
                null);
        }
    }

    public static void ClearHistoryAccounts()
    {
        // The in-memory list is replaced and then saved, so the stored history is emptied too.
        LocalPlayerDatabase.HistoryAccounts = new List<HistoryAccount>();
        LocalPlayerDatabase.SaveHistoryAccounts();
        Debugger.Log("ClearHistoryAccounts");
    }

    /// <summary>
    /// Saves the login platform, platform info, login info and player info when it is built. A
    /// failed login can then restore them, raise the change events and call the caller's onFailure.
    /// </summary>
    private class LoginFailureWrapper
    {
        public string accountName;
        public GameMessages.PlatformID LoginPlatformIDPre;
        public GameMessages.PlatformResponseLogin PlatformLoginInfoPre;
        public GameMessages.HttpResponseLogin LoginInfoPre;
        public GameMessages.HttpResponsePlayerInfo PlayerInfoPre;
        public Delegates.VoidCallback onFailure;

        /// <summary>
        /// Must be built before a login attempt changes the shared fields, or the wrong state is
        /// saved.
        /// </summary>
        public LoginFailureWrapper(string _accountName = null, Delegates.VoidCallback _onFailure = null)
        {
            this.accountName = _accountName;
            this.LoginPlatformIDPre = LocalPlayerDatabase.LoginPlatformID;
            this.PlatformLoginInfoPre = LocalPlayerDatabase.PlatformLoginInfo;
            this.LoginInfoPre = LocalPlayerDatabase.LoginInfo;
            this.PlayerInfoPre = LocalPlayerDatabase.PlayerInfo;
            this.onFailure = _onFailure;
        }

        public void OnFailure()
        {
            LocalPlayerDatabase.LoginPlatformID = this.LoginPlatformIDPre;
            LocalPlayerDatabase.PlatformLoginInfo = this.PlatformLoginInfoPre;
            LocalPlayerDatabase.LoginInfo = this.LoginInfoPre;
            LocalPlayerDatabase.PlayerInfo = this.PlayerInfoPre;

            // Listeners are told about the restore so the UI matches the old state again.
            LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnLoginInfoChanged);
            LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);

            if (onFailure != null)
            {
                onFailure();
            }
        }

        /// <summary>
        /// The implicit conversion lets a wrapper be passed wherever a VoidCallback failure handler
        /// is expected.
        /// </summary>
        public static implicit operator Delegates.VoidCallback(LocalPlayerDatabase.LoginFailureWrapper wrapper)
        {
            return new Delegates.VoidCallback(wrapper.OnFailure);
        }
    }
}
