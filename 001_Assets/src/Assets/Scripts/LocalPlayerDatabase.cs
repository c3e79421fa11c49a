/*
 * Holds the HTTP request wrappers and response handlers that fill this static player database:
 * lucky toy draws, money tree, diamond shoot, task and exchange activities, note boards, mess
 * info, unions, goods, events, skins, history accounts, login, guides and match times. Each
 * wrapper builds a request, hands it to GameHttpManager.Inst.Send, and its response delegate
 * stores the result in a shared static field before raising the matching change event. Login,
 * player info and lucky toy info are also written to OfflineManager, and the login-failure path
 * reads the login, player and settings copies back, so the online handlers must run before an
 * offline start can restore real data. Many wrappers show the lobby wait indicator before sending
 * and hide it in the response delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GameMessages;
using UnityEngine;
public static partial class LocalPlayerDatabase
{
    #region 幸运委托
    /// <summary>
    /// Stores the platform login reply and always tags the platform as Official, whatever the
    /// message holds.
    /// </summary>
    private static void OnPlatformLogin(PlatformResponseLogin msg)
    {
        LoginPlatformID = GameMessages.PlatformID.Official;
        PlatformLoginInfo = msg;
        if (Debugger.IsNormalLevel)
            Debugger.Log("OnPlatformLogin:openID=" + PlatformLoginInfo.openID);
    }


    /// <summary>
    /// Fills LuckyToyInfo from the offline cache while offline and from the server otherwise; the
    /// online reply is cached under the same "LuckyToyInfo" key that the offline branch reads.
    /// </summary>
    public static GameAsyncCallback RefreshLuckyToyInfo(Delegates.VoidCallback onSuccess = null)
    {
        // The offline branch finishes at once: it raises OnLuckyToyInfoChanged and runs onSuccess
        // itself, then returns null, so callers must accept a null GameAsyncCallback.
        if (OfflineManager.Inst.IsOffline)
        {
            HttpResponseLuckyToyInfo offObj = OfflineManager.Inst.GetOfflineObject<HttpResponseLuckyToyInfo>("LuckyToyInfo");
            if (null == offObj)
            {
                // No cached copy (for example, before any online refresh) falls back to locally
                // built lucky toy data.
                offObj = OfflineManager.Inst.GetLocalLuckyToyInfo();
            }
            LuckyToyInfo = offObj;
            if (null != OnLuckyToyInfoChanged)
                OnLuckyToyInfoChanged();
            if (null != onSuccess)
                onSuccess();
            return null;

        }
        else
        {
            Debugger.Log("RefreshLuckyToyInfo");
            return GameHttpManager.Inst.Send<HttpResponseLuckyToyInfo>(
                   new HttpRequestLuckyToyInfo(),
                   delegate (HttpResponseLuckyToyInfo response)
                   {
                       LuckyToyInfo = response;
                       OfflineManager.Inst.SaveOfflineObject("LuckyToyInfo", response);
                       if (null != OnLuckyToyInfoChanged)
                           OnLuckyToyInfoChanged();
                   },
                    onSuccess);
        }
    }

    /// <summary>
    /// Sends a lucky toy draw; the draw type goes over the wire as its integer value.
    /// </summary>
    public static GameAsyncCallback PlayLuckToy(int luckyToyID, DrawType type, Action<HttpResponsePlayLuckyToy> OnLuckyToyAward = null, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponsePlayLuckyToy>(
            new HttpRequestPlayLuckyToy()
            {
                luckyToyID = luckyToyID,
                drawType = (int)type
            },
                delegate (HttpResponsePlayLuckyToy response)
                {
                    // The reply's drawType is overwritten with the requested type before the
                    // callback sees it.
                    response.drawType = type;
                    // The award callback fires only when at least one item came back; an empty
                    // item array is logged as an error and the callback is skipped.
                    if (response.items.Length > 0)
                    {
                        if (null != OnLuckyToyAward)
                            OnLuckyToyAward(response);
                    }
                    else
                    {
                        Debugger.LogError("没有收到物品");
                    }
                },
                onSuccess);
    }
    #endregion
    #region 摇钱树
    /// <summary>
    /// Shows the lobby wait indicator, fetches money tree data, and hides the indicator when the
    /// reply arrives.
    /// </summary>
    public static GameAsyncCallback RefreshGoldTreeInfo(Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        Debugger.Log("RefreshGoldTreeInfo");
        return GameHttpManager.Inst.Send<HttpResponseGoldTreeActivityInfos>(
            new HttpRequestGoldTreeActivityInfos(),
            delegate (HttpResponseGoldTreeActivityInfos response)
            {
                UILobby.Current.HideWait();
                GoldTreeInfo = response;
                if (null != OnGoldTreeInfoChanged)
                    OnGoldTreeInfoChanged();
            },
            onSuccess);
    }


    /// <summary>
    /// Shakes the money tree count times in one request; the award callback follows the same rule
    /// as PlayLuckToy and fires only for a non-empty item list.
    /// </summary>
    public static GameAsyncCallback RockGoldTree(int count, Action<HttpResponseRockGoldTree> OnRockGoldTreeAward = null, Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseRockGoldTree>(
            new HttpRequestRockGoldTree()
            {
                count = count
            },
                delegate (HttpResponseRockGoldTree response)
                {
                    UILobby.Current.HideWait();
                    if (response.items.Length > 0)
                    {
                        if (null != OnRockGoldTreeAward)
                            OnRockGoldTreeAward(response);
                    }
                    else
                    {
                        Debugger.LogError("没有收到物品");
                    }
                },
                onSuccess);
    }

    #endregion
    #region 砸金蛋
    /// <summary>
    /// Sends an empty diamond shoot request and passes the reply to the callback unchecked, with no
    /// item-count test.
    /// </summary>
    public static GameAsyncCallback ShootDiamond(Action<HttpResponseDiamondShootAward> OnDiamondShootAward = null, Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseDiamondShootAward>(
            new HttpRequestDiamondShootAward()
            {
            },
                delegate (HttpResponseDiamondShootAward response)
                {
                    UILobby.Current.HideWait();
                    if (null != OnDiamondShootAward)
                        OnDiamondShootAward(response);
                },
                onSuccess);
    }
    #endregion
    #region 任务兑换
    /// <summary>
    /// Fetches time-limited task data for one moduleID and raises OnTimeLimitedTaskChanged after
    /// storing it.
    /// </summary>
    public static GameAsyncCallback RefreshTimeLimitedTaskInfo(int moduleID, Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseTimeLimitedTaskActivityInfos>(
            new HttpRequestTimeLimitedTaskActivityInfos()
            {
                moduleID = moduleID
            },
            delegate (HttpResponseTimeLimitedTaskActivityInfos response)
            {
                UILobby.Current.HideWait();
                TimeLimitedTaskActitvityInfos = response;
                if (null != OnTimeLimitedTaskChanged)
                    OnTimeLimitedTaskChanged();
            },
            onSuccess);
    }


    /// <summary>
    /// Stores the task text message without raising any change event, so screens must read
    /// MyTimeLimitedTaskActivityTextMessage themselves after onSuccess.
    /// </summary>
    public static GameAsyncCallback RefreshTimeLimitedTaskTextMessage(Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseTimeLimitedTaskActivityTextMessage>(
            new HttpRequestTimeLimitedTaskActivityTextMessage(),
            delegate (HttpResponseTimeLimitedTaskActivityTextMessage response)
            {
                UILobby.Current.HideWait();
                MyTimeLimitedTaskActivityTextMessage = response;
            },
            onSuccess);
    }
    /// <summary>
    /// Same pattern as the time-limited tasks, but for exchange tasks, and it raises
    /// OnExchangeTaskChanged.
    /// </summary>
    public static GameAsyncCallback RefreshExchangeTaskInfo(int moduleID, Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        Debugger.Log("RefreshExchangeTaskInfo");
        return GameHttpManager.Inst.Send<HttpResponseExchangeTaskActivityInfos>(
            new HttpRequestExchangeTaskActivityInfos()
            {
                moduleID = moduleID
            },
            delegate (HttpResponseExchangeTaskActivityInfos response)
            {
                UILobby.Current.HideWait();
                ExchangeTaskActivityInfos = response;
                if (null != OnExchangeTaskChanged)
                    OnExchangeTaskChanged();
            },
            onSuccess);
    }


    /// <summary>
    /// Like the time-limited text message, this stores the reply and notifies no one.
    /// </summary>
    public static GameAsyncCallback RefreshExchangeTaskTextMessage(Delegates.VoidCallback onSuccess = null)
    {
        UILobby.Current.ShowWait();
        return GameHttpManager.Inst.Send<HttpResponseExchangeTaskActivityTextMessage>(
            new HttpRequestExchangeTaskActivityTextMessage(),
            delegate (HttpResponseExchangeTaskActivityTextMessage response)
            {
                UILobby.Current.HideWait();
                MyExchangeTaskActivityTextMessage = response;
            },
            onSuccess);
    }
    #endregion
    #region 留言本
    /// <summary>
    /// Note board calls keep no local state; each reply goes straight to the caller's delegate.
    /// </summary>
    public static GameAsyncCallback RefreshNoteBoard(uint masterID, Action<HttpResponseNoteBoard> OnNoteBoard = null, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send(
            new HttpRequestNoteBoard()
            {
                masterID = masterID
            },
            delegate (HttpResponseNoteBoard response)
            {
                if (null != OnNoteBoard)
                    OnNoteBoard(response);
            },
           onSuccess);
    }
    /// <summary>
    /// Pages through older notes: lastMsgID marks where the previous page ended and msgNum sets how
    /// many to fetch.
    /// </summary>
    public static GameAsyncCallback RequestMoreNotes(uint masterID, int msgNum, int lastMsgID, Action<HttpResponseMoreNotes> OnMoreNotes = null, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        if (Debugger.IsNormalLevel)
            Debugger.Log(string.Format("HttpRequestMoreNotes masterID:{0} msgNum:{1} lastMsgID:{2}", masterID, msgNum, lastMsgID));
        return GameHttpManager.Inst.Send(
            new HttpRequestMoreNotes()
            {
                masterID = masterID,
                msgNum = msgNum,
                lastMsgID = lastMsgID
            },
            delegate (HttpResponseMoreNotes response)
            {
                if (null != OnMoreNotes)
                    OnMoreNotes(response);
            },
           onSuccess, onFailure);
    }
    /// <summary>
    /// refMsgID and refRoleID name the note and role being replied to; the reply goes to
    /// OnMoreNote.
    /// </summary>
    public static GameAsyncCallback WriteNote(uint masterID, int refMsgID, uint refRoleID, string content, Action<HttpResponseWriteNote> OnMoreNote = null, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send(
            new HttpRequestWriteNote()
            {
                masterID = masterID,
                refMsgID = refMsgID,
                refRoleID = refRoleID,
                content = content
            },
            delegate (HttpResponseWriteNote response)
            {
                if (null != OnMoreNote)
                    OnMoreNote(response);
            },
           onSuccess, onFailure);
    }
    /// <summary>
    /// Passes a null response handler with the base response type, so only onSuccess tells the
    /// caller the delete went through.
    /// </summary>
    public static GameAsyncCallback DeleteNote(uint masterID, int msgID, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseBase>(
            new HttpRequestDeleteNote()
            {
                masterID = masterID,
                msgID = msgID
            },
            null,
            onSuccess);
    }
    /// <summary>
    /// The mark type goes over the wire as its integer value; like DeleteNote, no response data is
    /// kept.
    /// </summary>
    public static GameAsyncCallback MarkNote(uint masterID, int msgID, MessageMarkType type, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseBase>(
            new HttpRequestMarkNote()
            {
                masterID = masterID,
                msgID = msgID,
                type = (int)type
            },
            null,
            onSuccess);
    }
    /// <summary>
    /// Pages replies addressed to the player, using the same lastMsgID and msgNum paging as
    /// RequestMoreNotes.
    /// </summary>
    public static GameAsyncCallback RequestReplyNotes(int lastMsgID, int msgNum, Action<HttpResponseReplyNotes> OnReplyNotes = null, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send(
            new HttpRequestReplyNotes()
            {
                lastMsgID = lastMsgID,
                msgNum = msgNum
            },
            delegate (HttpResponseReplyNotes response)
            {
                if (null != OnReplyNotes)
                    OnReplyNotes(response);
            },
           onSuccess, onFailure);
    }
    #endregion

    #region 开宝箱
    /// <summary>
    /// Stores box activity data and raises OnBoxActivityInfoChanged.
    /// </summary>
    public static GameAsyncCallback RefreshBoxActivityInfo(Delegates.VoidCallback onSuccess = null)
    {
        Debugger.Log("RefreshBoxActivityInfo");
        return GameHttpManager.Inst.Send<HttpResponseBoxActivity>(
            new HttpRequestBoxActivity(),
            delegate (HttpResponseBoxActivity response)
            {
                BoxActivityInfo = response;
                if (null != OnBoxActivityInfoChanged)
                    OnBoxActivityInfoChanged();
            },
            onSuccess);
    }
    #endregion


    /// <summary>
    /// isGameOver is sent as given (default 0); the reply replaces MessInfo.
    /// </summary>
    public static GameAsyncCallback RefreshMessInfo(int isGameOver = 0, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseMessInfo>(
            new HttpRequestMessInfo()
            {
                isGameOver = isGameOver,
            },
            delegate (HttpResponseMessInfo res)
            {
                MessInfo = res;
                Invoke(OnMessInfoChanged);
            },
            onSuccess, onFailure);
    }

    /// <summary>
    /// Raises the same OnMessInfoChanged event as RefreshMessInfo, so listeners cannot tell which
    /// of the two replies changed.
    /// </summary>
    public static GameAsyncCallback RefreshSkillMessInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseSkillMessInfo>(
            new HttpRequestSkillMessInfo()
            {
            },
            delegate (HttpResponseSkillMessInfo res)
            {
                SkillMessInfo = res;
                Invoke(OnMessInfoChanged);
            },
            onSuccess, onFailure);
    }

    /// <summary>
    /// Stores the hanging widget gift data and raises OnHangWidgetGiftsInfoChanged.
    /// </summary>
    public static GameAsyncCallback RefreshHangWidgetGiftsInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        Debug.Log("RefreshHangWidgetGiftsInfo");
        return GameHttpManager.Inst.Send<HttpResponseHangWidgetGifts>(
            new HttpRequestHangWidgetGifts(),
            delegate (HttpResponseHangWidgetGifts res)
            {
                HangWidgetGiftsInfo = res;
                Invoke(OnHangWidgetGiftsInfoChanged);
            },
            onSuccess, onFailure);
    }

    /// <summary>
    /// The field is assigned first and then passed by ref, so OnHttpGloryRoadInfo can read it and
    /// also replace GloryRoadInfo itself.
    /// </summary>
    public static GameAsyncCallback RefreshGloryRoadInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        Debug.Log("RefreshGloryRoadInfo");
        return GameHttpManager.Inst.Send<HttpResponseGloryRoadInfo>(
            new HttpRequestGloryRoadInfo(),
            delegate (HttpResponseGloryRoadInfo res)
            {
                GloryRoadInfo = res;
                OnHttpGloryRoadInfo(ref GloryRoadInfo);
            },
            onSuccess, onFailure);
    }

    /// <summary>
    /// onResponse is called with no null check, so callers must always supply it.
    /// </summary>
    public static GameAsyncCallback RequestGradeReward(int grade, System.Action<HttpResponseGradeReward> onResponse, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseGradeReward>(
            new HttpRequestGradeReward()
            {
                receiveGrade = grade,
            },
            delegate (HttpResponseGradeReward response)
            {
                onResponse(response);
            },
            onSuccess);
    }

    /// <summary>
    /// Same shape as RequestGradeReward: onResponse is required and no local state changes.
    /// </summary>
    public static GameAsyncCallback RequestBoxPositionUnlock(int boxPosition, System.Action<HttpResponseBoxUnlockPosition> onResponse, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseBoxUnlockPosition>(
            new HttpRequestBoxUnlockPosition() { boxPosition = boxPosition },
            delegate (HttpResponseBoxUnlockPosition response)
            {
                onResponse(response);
            },
            onSuccess);
    }
    #region
    /// <summary>
    /// The response delegate is empty, so the new icon is not recorded locally; callers use
    /// onSuccess to refresh.
    /// </summary>
    public static GameAsyncCallback RequestChangeUnionIcon(string Icon, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseChangeUnionIcon>(
            new HttpRequestChangeUnionIcon()
            {
                unionIcon = Icon,
            },
            delegate (HttpResponseChangeUnionIcon response)
            {
            },
            onSuccess);

    }

    #endregion

    /// <summary>
    /// Joining only logs on success; the database keeps no union state here.
    /// </summary>
    public static GameAsyncCallback SendJoinUnion(int unionID, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseJionUnion>(
            new HttpRequestJionUnion
            {
                unionID = unionID,
            },
            delegate (HttpResponseJionUnion response)
            {
                Debugger.Log("Join Union Success");
            },
            onSuccess, onFailure);
    }

    /// <summary>
    /// OnCommonGoodsBought gets the requested id together with the info from the reply.
    /// </summary>
    public static GameAsyncCallback BuyCommonGoods(int id, int type, Delegates.VoidCallback onSuccess = null)
    {
        return GameHttpManager.Inst.Send<HttpResponseBuyCommonGoods>(
            new HttpRequestBuyCommonGoods() { type = type, id = id },
            delegate (HttpResponseBuyCommonGoods response)
            {
                if (null != OnCommonGoodsBought)
                    OnCommonGoodsBought(id, response.info);
            },
            onSuccess);
    }

    /// <summary>
    /// Saves the charm value in prefs so GetMyPreCharmValue can read it later.
    /// </summary>
    public static void SaveMyPreCharmValue(int value)
    {
        SetPrefValue(MY_PRE_CHARM_KEY, value);
    }
    /// <summary>
    /// Returns 0 when no value was ever saved.
    /// </summary>
    public static int GetMyPreCharmValue()
    {
        return GetPrefValueInt(MY_PRE_CHARM_KEY, 0);
    }

    /// <summary>
    /// Uses SendNoWait and reports LoginTime along with the current UTC stamp.
    /// </summary>
    public static void HeartBeat(Delegates.ObjectCallback<HttpResponseHeartbeat> onResponse = null, Delegates.VoidCallback onComplete = null)
    {
        GameHttpManager.Inst.SendNoWait<HttpResponseHeartbeat>(
            new HttpRequestHeartbeat()
            {
                startTime = LoginTime,
                nowTime = UtcTimeStamp.Now
            },
            onResponse,
            onComplete);
    }
    public static void UploadClientAndDeviceInfo()
    {
        HttpRequestUploadClientAndDeviceInfo req = new HttpRequestUploadClientAndDeviceInfo();
        // Builds a single string of the form model_os_memoryM_processor, where memory is
        // SystemInfo.systemMemorySize in megabytes.
        string deviceInfo = SystemInfo.deviceModel + "_" + SystemInfo.operatingSystem + "_" + SystemInfo.systemMemorySize + "M_" + SystemInfo.processorType;
        req.deviceInfo = deviceInfo;
        GameHttpManager.Inst.SendNoWait<HttpResponseBase>(req);
    }
    /// <summary>
    /// An empty param2 is replaced by the application version.
    /// </summary>
    public static void ReportClickEvent(string param1 = "", string param2 = "")
    {
        ReportEvent(GameMessages.Event.CLICK_COUNT, param1, string.IsNullOrEmpty(param2) ? Application.version : param2);
    }

    public static void ReportEvent(GameMessages.Event e, string param1 = "", string param2 = "")
    {

        // Offline play drops events entirely; nothing is queued for later.
        if (OfflineManager.Inst.IsOffline)
            return;

        HttpRequestReportEvent req = new HttpRequestReportEvent();
        req.eventID = (int)e;
        req.param1 = param1;
        req.param2 = param2;
        // Sent without waiting; the log line that follows only reports what was sent.
        GameHttpManager.Inst.SendNoWait<HttpResponseBase>(req);
        if(Debugger.IsNormalLevel)
            Debugger.Log( "ReportEvent eventID = " + e.ToString()+" , param1 = " + param1+" , param2 = "+param2);
    }

    /// <summary>
    /// Returns the ids of owned skins with 0 to 86399 seconds left and removes the ones at exactly
    /// 0. The returned list is the shared tempList, cleared on the next call, so callers that keep
    /// it must copy it.
    /// </summary>
    public static List<int> ValidateLocalOwnedSkin()
    {
        tempList.Clear();
        bool isChanged = false;
        // The index only advances when nothing is removed, because RemoveAt shifts later skins
        // down. For [A:0, B:100, C:-1]: A is listed and removed at i=0, B moves to i=0 and is
        // listed, and C at i=1 is neither listed nor removed. The result is [A, B].
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.skinsOwned.Length; )
        {
            if (PlayerInfo.skinsOwned[i].expiredTimeLeft < 86400 && PlayerInfo.skinsOwned[i].expiredTimeLeft >= 0)
            {
                tempList.Add(PlayerInfo.skinsOwned[i].skinID);
            }
            if (LocalPlayerDatabase.PlayerInfo.skinsOwned[i].expiredTimeLeft == 0)
            {
                isChanged = true;
                ArrayUtility.RemoveAt(ref LocalPlayerDatabase.PlayerInfo.skinsOwned, i);
            }
            else
            {
                i++;
            }
        }
        // OnPlayerInfoChanged fires once after the loop, and only if a skin was removed.
        if (isChanged)
            Invoke(OnPlayerInfoChanged);
        return tempList;
    }

    #region HistoryAccount
    /// <summary>
    /// Removes only the first account with a matching name, then saves even if none matched, which
    /// still raises OnHistoryAccountsChanged.
    /// </summary>
    public static void DeleteHistoryAccount(string accountName)
    {
        for (int i = 0; i < HistoryAccounts.Count; i++)
        {
            if (HistoryAccounts[i].accountName == accountName)
            {
                HistoryAccounts.RemoveAt(i);
                break;
            }
        }
        SaveHistoryAccounts();
    }
    /// <summary>
    /// Writes the accounts as tab-separated name, key and platform lines, newline-terminated, into
    /// PlayerPrefs.
    /// </summary>
    public static void SaveHistoryAccounts()
    {
        bool testOne = false;
        StringBuilder sb = new StringBuilder(256);
        foreach (HistoryAccount ha in HistoryAccounts)
        {
            // Only the first Official account is written; later Official entries stay in memory
            // but are not saved. For [Official x, Official y, other z], lines are written for x
            // and z.
            if (ha.pfID == GameMessages.PlatformID.Official)
            {
                if (testOne)
                    continue;
                else
                    testOne = true;
            }
            sb.AppendFormat("{0}\t{1}\t{2}\n", ha.accountName, ha.loginKey, ha.pfID.ToString());
        }
        //根据IOS 主机存储 Application.persistentDataPath 与 Application.dataPath吗，选择PlayerPrefs
        PlayerPrefs.SetString("HistoryAccounts", sb.ToString());
        // Flushes the prefs to disk before notifying listeners.
        PlayerPrefs.Save();
        Invoke(OnHistoryAccountsChanged);
    }
    /// <summary>
    /// Linear search by name; returns the first match, or null.
    /// </summary>
    public static HistoryAccount FindHistoryAccount(string accountName)
    {
        for (int i = 0; i < HistoryAccounts.Count; i++)
        {
            if (HistoryAccounts[i].accountName == accountName)
            {
                return HistoryAccounts[i];
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Fallback when HTTP login fails. It clears the database, takes the clock as login time, and
    /// rebuilds login, player and settings from the offline cache, or from local defaults when no
    /// cache exists.
    /// </summary>
    public static void OnHttpLoginFailure()
    {
        if (OfflineManager.Inst.IsHistoryLogined)
        {
            Debug.LogError("登陆失败，脱机进入");
            UILobby.Current.ShowTips(Localization.GoingOffline);
        }
        else
        {
            Debug.LogError("新号首次登陆前，进入无网");
        }
        
        // Clear must run before restoring, or stale data from an earlier session would mix with
        // the cached copies.
        Clear();
        UtcTimeStamp.Now = UtcTimeStamp.Now;
        LoginTime = UtcTimeStamp.Now;
        LoginInfo = OfflineManager.Inst.GetOfflineObject<HttpResponseLogin>("LoginInfo");
        if(null == LoginInfo)
            LoginInfo = OfflineManager.Inst.GetLocalLoginInfo();

        PlayerInfo = OfflineManager.Inst.GetOfflineObject<HttpResponsePlayerInfo>("PlayerInfo");
        if (null == PlayerInfo)
            PlayerInfo = OfflineManager.Inst.GetLocalPlayerInfo();

        Settings = OfflineManager.Inst.GetOfflineObject<HttpResponseSettings>("Settings");
        if(null == Settings)
            Settings = OfflineManager.Inst.GetLocalSettings();
  
        // The offline flags are set last, after all three objects are in place.
        OfflineManager.Inst.IsCloseNetWork = true;
        OfflineManager.Inst.IsOffline = true;
    }


    /// <summary>
    /// Clears the database, then takes the server time stamp as the clock before recording
    /// LoginTime, so login time is server time.
    /// </summary>
    private static void OnHttpLogin(HttpResponseLogin msg, string openID)
    {
        Clear();
        UtcTimeStamp.Now = msg.serverTimeStamp;
        LoginInfo = msg;
        // This copy is what OnHttpLoginFailure reads under "LoginInfo" on a later offline start.
        OfflineManager.Inst.SaveOfflineObject("LoginInfo", LoginInfo);
        LoginTime = UtcTimeStamp.Now;
        RefreshGuide(null, false);
        Invoke(OnLoginInfoChanged);
        if (Debugger.IsNormalLevel)
            Debugger.Log("OnHttpLogin:roleID=" + LoginInfo.roleID);
    }
    private static void OnHttpPlayerInfo(HttpResponsePlayerInfo msg)
    {
        // Old and new grades are compared before PlayerInfo is overwritten. On the first call
        // PlayerInfo is null, so the comparison is skipped.
        if (null != PlayerInfo && msg.publicInfo.grade != PlayerInfo.publicInfo.grade)
        {
            GradeMappingInfo gmInfo;
            GradeInfo currentInfo = LocalResources.GetGradeInfo(PlayerInfo.publicInfo.grade, out gmInfo);
            GradeInfo newInfo = LocalResources.GetGradeInfo(msg.publicInfo.grade, out gmInfo);
            // Glory road data is dropped only when the grade maps to a different GradeInfo Id. For
            // grade 5 to 7 with the same Id it is kept, but the higher grade still clears
            // GradeActivityInfo.
            if (newInfo.Id != currentInfo.Id)
            {
                GloryRoadInfo = null;
            }
            if (msg.publicInfo.grade > PlayerInfo.publicInfo.grade)
            {
                GradeActivityInfo = null;
            }
        }
        PlayerInfo = msg;

        // Cached under "PlayerInfo" for the offline fallback in OnHttpLoginFailure.
        OfflineManager.Inst.SaveOfflineObject("PlayerInfo", msg);
        Invoke(OnPlayerInfoChanged);
        if (Debugger.IsNormalLevel)
            Debugger.Log("OnHttpPlayerInfo:accountName=" + msg.publicInfo.name);
    }

    private static void OnHttpGoodsStatus(HttpResponseRefreshGoodsStatus msg)
    {
        DiamondGoodsStatus = msg.goodsStatus;
        Invoke(OnDiamondStoreStatusRefreshed);
    }

    /// <summary>
    /// Merges server skins into the store by id: entries with a matching id are replaced, and new
    /// ids are appended. Local skins missing from the reply are kept.
    /// </summary>
    private static void OnHttpSkinStore(HttpResponseSkinStore msg)
    {
        // The count is captured before appending, so appended skins are never searched. If the
        // reply holds the same new id twice, both copies are added.
        int localStoreCount = SkinStoreInfo.skins.Length;
        for (int i = 0; i < msg.skins.Length; i++)
        {
            bool _found = false;
            SkinStoreItemInfo srv = msg.skins[i];
            for (int j = 0; j < localStoreCount; j++)
            {
                SkinStoreItemInfo cur = SkinStoreInfo.skins[j];
                if (cur.id == srv.id)
                {
                    _found = true;
                    SkinStoreInfo.skins[j] = srv;
                    break;
                }
            }
            if (!_found)
            {
                ArrayUtility.Add(ref SkinStoreInfo.skins, srv);
            }
        }
        Invoke(OnStoreInfoChanged);
        if (Debugger.IsNormalLevel)
            Debugger.Log("OnHttpSkinStore:" + msg.skins.Length);
    }
    private static void OnHttpShareInfo(HttpResponseShareInfo msg)
    {
        Debugger.Log("OnHttpShareInfo");
        ShareInfo = msg;
        // The diamond count is overwritten with the reply's total, but only OnShareInfoChanged is
        // raised, not OnPlayerInfoChanged.
        PlayerInfo.diamonds = msg.newDiamonds;
        Invoke(OnShareInfoChanged);
    }
    private static void OnHttpChangeSkin(HttpResponseChangeSkin msg)
    {
        // ChangeLocalUsingSkin applies the skin id the server confirmed.
        ChangeLocalUsingSkin(msg.skinID);
        if (Debugger.IsNormalLevel)
            Debugger.Log("OnHttpChangeSkin:" + msg.skinID);
    }

    private static void OnHttpNotice(HttpResponseNotice msg)
    {
        NoticeInfo = msg;
        Debugger.Log("OnHttpNotice");
        Invoke(OnNoticeChanged);
    }

    private static void OnHttpGradeSummary(HttpResponseGradeSummary msg)
    {
        GradeSummaryInfo = msg;
        // The receive time is written only once, while the pref is still 0 or missing. It becomes
        // now, or, when isValid is non-zero, the stamp for one month before now, built with the
        // offset argument -18000.
        if (GetPrefValueInt(LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY, 0) == 0)
        {
            int value = UtcTimeStamp.Now;
            if (msg.isValid != 0)
            {
                value = UtcTimeStamp.GetTimestamp(UtcTimeStamp.NowDateTime.AddMonths(-1), -18000);
            }
            SetPrefValue(LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY, value);
        }
        Debugger.Log("OnHttpGradeSummary");
    }
    /// <summary>
    /// A null Follows means the list has not been loaded, and the check answers false.
    /// </summary>
    public static bool IsInFollowList(uint id)
    {
        if (Follows == null)
            return false;
        for (int i = 0; i < Follows.followIDs.Length; i++)
        {
            if (Follows.followIDs[i] == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same scan as IsInFollowList, over friendIDs.
    /// </summary>
    public static bool IsInFriendList(uint id)
    {
        if (Follows == null)
            return false;
        for (int i = 0; i < Follows.friendIDs.Length; i++)
        {
            if (Follows.friendIDs[i] == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// guideIds and msg.values are matched by index, and a non-empty stored value marks that guide
    /// as done. msg.values must be at least as long as guideIds.
    /// </summary>
    private static void OnHttpGuide(HttpResponseGetStorage msg, int[] guideIds)
    {
        for (int i = 0; i < guideIds.Length; i++)
        {
            string value = msg.values[i];
            GuideValues[guideIds[i]] = (!string.IsNullOrEmpty(value));
        }
        Invoke(OnGuideInfoChanged);
        Debugger.Log("OnHttpGuide");
    }
    /// <summary>
    /// Guides with no recorded value count as complete, so unknown ids never trigger a guide.
    /// </summary>
    public static bool IsGuideComplete(int guideId)
    {
        if (GuideValues.ContainsKey(guideId))
        {
            return GuideValues[guideId];
        }
        return true;
    }

    /// <summary>
    /// Patches sex and age into the current PlayerInfo in place, without replacing the object.
    /// </summary>
    private static void OnHttpChangeSexAndAge(HttpResponseResetSexAge msg)
    {
        LocalPlayerDatabase.PlayerInfo.publicInfo.sex = msg.sex;
        LocalPlayerDatabase.PlayerInfo.publicInfo.age = msg.age;
        Invoke(OnPlayerInfoChanged);
        Debugger.Log("OnHttpResetSexAndAge");
    }

    /// <summary>
    /// Checks the match window in order: match info loaded, pre-start reached, final date not
    /// passed, then open and close hours. Each failure shows a tip and returns false.
    /// </summary>
    public static bool CheckMatchDateTime()
    {
        if (MatchInfo == null)
        {
            UILobby.Current.ShowTips(string.Format(Localization.MatchNotOpen));
            return false;
        }
        int now = UtcTimeStamp.Now;
        HttpResponseMatchInfo matchInfo = MatchInfo;

        // Dates in the tips are formatted with the offset argument -18000, as elsewhere in this
        // class.
        if (matchInfo.preStartDate > now)
        {
            UILobby.Current.ShowTips(string.Format(Localization.MatchDateTooEarly,
                                            UtcTimeStamp.GetDate(matchInfo.preStartDate, -18000),
                                            UtcTimeStamp.GetDate(matchInfo.openHour, -18000)));
            return false;
        }
        // For now=1000, preStartDate=500, finalDate=2000 and openHour=1200, this branch is taken
        // and the hour check returns false with MatchHourTooEarly.
        if (matchInfo.finalDate > now)
        {
            if (now < matchInfo.openHour)
            {
                UILobby.Current.ShowTips(string.Format(Localization.MatchHourTooEarly, UtcTimeStamp.GetDate(matchInfo.openHour, -18000)));
                return false;
            }
            // now equal to closeHour still passes; only later stamps are rejected.
            if (now > matchInfo.closeHour)
            {
                UILobby.Current.ShowTips(string.Format(Localization.MatchHourTooLate));
                return false;
            }

            return true;

        }
        else
        {
            UILobby.Current.ShowTips(string.Format(Localization.MatchEnd));
            return false;
        }
    }
}
