/*
 * Keeps the local player's state in static fields and answers questions about it. Server responses
 * arrive through HTTP handlers that overwrite or merge fields such as LoginInfo, PlayerInfo,
 * Follows, MailParcel and SkinActivity, then raise change events so listeners can refresh. The
 * query helpers read those same fields together with LocalResources tables to decide reward
 * availability, activity timing, and ownership or equipping of skins, pendants, wings, ornaments
 * and tail pipes. Several lookups build dictionary caches from the resource tables on first use
 * and keep them. Most helpers dereference PlayerInfo, Settings or SkinActivity, so they can only
 * run after the matching response has been stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public static partial class LocalPlayerDatabase
{
    #region 网络消息接收并更新本地数据库

    /// <summary>
    /// Sends the rename-info request. The success lambda stores the whole response in
    /// ChangeAccountNameInfo before onSuccess is forwarded to GameHttpManager, so the field is set
    /// by the time onSuccess runs. No failure callback is given.
    /// </summary>
    public static void OnGetChangeAccountNameInfo(Delegates.VoidCallback onSuccess = null)
    {
        var request = new GameMessages.HttpRequestGetChangeAccountNameInfo();

        GameHttpManager.Inst.Send<GameMessages.HttpResponseChangeAccountNameInfo>(request,
            (response) =>
            {
                // Replaces any previous info outright rather than merging into it.
                ChangeAccountNameInfo = response;
            },
            onSuccess,
            null,
            true);
    }

    /// <summary>
    /// The old history entry has to be deleted before LoginInfo.accountName is overwritten below,
    /// because the old name is read from that field to find the entry.
    /// </summary>
    private static void OnHttpChangeAccountName(GameMessages.HttpResponseResetAccountName msg)
    {
        DeleteHistoryAccount(LoginInfo.accountName);

        // A null newAccountName becomes an empty string, so none of the name fields set below is
        // ever null.
        string name = msg.newAccountName != null ? msg.newAccountName : string.Empty;
        LoginInfo.accountName = name;
        PlayerInfo.publicInfo.name = name;
        // The history entry is recreated under the new name only when platform login info exists.
        // It reuses the stored login key and LoginPlatformID. Without platform info, the old entry
        // is deleted and no new one is added.
        if (PlatformLoginInfo != null)
        {
            PlatformLoginInfo.accountName = name;
            UpdateHistoryAccounts(name, PlatformLoginInfo.loginKey, LoginPlatformID);
        }

        // Both events are raised only after every name field has been updated, so listeners see a
        // consistent state.
        Invoke(OnLoginInfoChanged);
        Invoke(OnPlayerInfoChanged);
        Debugger.Log("OnHttpChangeAccountName");
    }

    /// <summary>
    /// Stores the account name and new login key in the history under the Official platform ID,
    /// whatever platform the player logged in with. No change event is raised.
    /// </summary>
    private static void OnHttpChangePassword(GameMessages.PlatformResponseResetPassword msg)
    {
        UpdateHistoryAccounts(msg.accountName, msg.loginKey, GameMessages.PlatformID.Official);
        Debugger.Log("OnHttpChangePassword");
    }


    //<summary>关注</summary>
    private static void OnHttpFollow(bool friend, uint id)
    {
        // The duplicate guard makes a repeat follow a no-op with no events. The friend flag is
        // therefore honored only on an id's first follow.
        if (!IsInFollowList(id))
        {
            ArrayUtility.Add(ref Follows.followIDs, id);
            if (friend)
            {
                ArrayUtility.Add(ref Follows.friendIDs, id);
            }
            // Both counters are recomputed from the array lengths so they stay in step with the
            // lists. For example, with 3 follows and 1 friend, following id 7 as a friend gives
            // followNum 4 and friendNum 2.
            PlayerInfo.followNum = Follows.followIDs.Length;
            PlayerInfo.friendNum = Follows.friendIDs.Length;

            Invoke(OnPlayerInfoChanged);
            Invoke(OnFollowListChanged);

            if (Debugger.IsNormalLevel)
            {
                Debugger.Log($"OnHttpFollow:{id}, friend={friend}");
            }
        }
    }

    //<summary>取消关注</summary>
    private static void OnHttpCancelFollow(uint id)
    {
        // The friend list is only touched when the id was actually followed, which treats friends
        // as a subset of follows. Unfollowing an unknown id changes nothing and raises nothing.
        bool removeFollowed = ArrayUtility.Remove(ref Follows.followIDs, id);
        if (removeFollowed)
        {
            ArrayUtility.Remove(ref Follows.friendIDs, id);
            PlayerInfo.followNum = Follows.followIDs.Length;
            PlayerInfo.friendNum = Follows.friendIDs.Length;

            Invoke(OnPlayerInfoChanged);
            Invoke(OnFollowListChanged);
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("OnHttpCancelFollow:" + id);
            }
        }
    }

    /// <summary>
    /// Replaces the whole follow structure. Unlike follow and unfollow, this does not recompute
    /// PlayerInfo.followNum or friendNum.
    /// </summary>
    private static void OnHttpFollowList(GameMessages.HttpResponseFollowList msg)
    {
        Follows = msg;
        Invoke(OnFollowListChanged);
        Debugger.Log("OnHttpFollowList");
    }

    /// <summary>
    /// Takes msg by ref and writes the computed notYetReceiveGrades into the message itself.
    /// CanReceivedGloryRoadRewards later reads that array from GloryRoadInfo.
    /// </summary>
    private static void OnHttpGloryRoadInfo(ref GameMessages.HttpResponseGloryRoadInfo msg)
    {
        Debug.Log("OnHttpGloryRoadInfo");

        GradeMappingInfo gradeIndex;
        // Resolves the best reached grade to its GradeInfo, whose Id bounds the claimable range
        // below.
        GradeInfo bestGradeInfo = LocalResources.GetGradeInfo(msg.bestGrade, out gradeIndex);

        // 此段代码实现的功能是获取需要领取的档位
        List<int> gradeList = LocalResources.GradeTable.Select(a => a.Id).Where(a => a <= bestGradeInfo.Id && a > 1).ToList();
        // gradeList holds table ids from 2 up to the best grade's id; id 1 is excluded. i advances
        // only when nothing is removed, because RemoveAt shifts the next element into slot i.
        // Example: [2,3,4] with 3 already received goes i=0 keep 2, i=1 remove 3 giving [2,4], i=1
        // keep 4, so the result is [2,4].
        for (int i = 0; i < gradeList.Count; )
        {
            if (msg.receivedGrades.Contains(gradeList[i]))
            {
                gradeList.RemoveAt(i);
            }
            else
            {
                i += 1;
            }
        }

        // The remaining ids are the grades reached but not yet claimed.
        msg.notYetReceiveGrades = gradeList.ToArray();

        Invoke(OnGloryRoadInfoChanged);
    }

    /// <summary>
    /// Returns true only when the info exists and at least one grade is left unclaimed. A null or
    /// empty array counts as nothing to claim.
    /// </summary>
    public static bool CanReceivedGloryRoadRewards()
    {
        GameMessages.HttpResponseGloryRoadInfo glory = GloryRoadInfo;
        if (glory != null && glory.notYetReceiveGrades != null && glory.notYetReceiveGrades.Length > 0)
        {
            return true;
        }
        return false;
    }

    public static bool CanReceivedGradeActivityRewards()
    {
        // Returns true if either the daily or the accumulated grade-activity rewards can be
        // claimed.
        return (GradeActivityUtility.CanReceivedDailyRewards() || GradeActivityUtility.CanReceivedAccumulateRewards());
    }

    /// <summary>
    /// Works out the new-mail flag first, then stores the parcel. Both systemParcel and
    /// privateParcel, and their mails arrays, must be non-null.
    /// </summary>
    private static void OnHttpMailParcel(GameMessages.HttpResponseMailParcel msg)
    {
        int newMail = 0;

        GameMessages.MailInfo[] systemMails = msg.systemParcel.mails;
        GameMessages.MailInfo[] userMails = msg.privateParcel.mails;

        // 检查是否有新邮件
        newMail = CheckNewMail(systemMails);
        // Private mails are checked only when the system mails found nothing, since one hit is
        // enough to set the flag.
        if (newMail == 0)
        {
            newMail = CheckNewMail(userMails);
        }

        // The first response is kept as is. Later ones are merged into the existing parcels
        // through Update instead of replacing MailParcel.
        if (MailParcel == null)
        {
            MailParcel = msg;
        }
        else
        {
            MailParcel.systemParcel.Update(msg.systemParcel);
            MailParcel.privateParcel.Update(msg.privateParcel);
        }

        // Listeners get 1 if an unread, unexpired mail was found and 0 otherwise.
        if (OnMailListChanged != null)
        {
            OnMailListChanged(newMail);
        }
    }

    /// <summary>
    /// Returns 1 as soon as one mail is both Unread and still unexpired, otherwise 0. The expiry is
    /// converted with UtcTimeStamp.GetDate using a fixed offset argument and compared strictly with
    /// the current time.
    /// </summary>
    private static int CheckNewMail(GameMessages.MailInfo[] mails)
    {
        int newMail = 0;

        for (int i = 0; i < mails.Length; i++)
        {
            if (mails[i].status == GameMessages.MailStatus.Unread)
            {
                DateTime expire = UtcTimeStamp.GetDate(mails[i].expireTime, -18000);
                if (expire > UtcTimeStamp.NowDateTime)
                {
                    newMail = 1;
                    break;
                }
            }
        }

        return newMail;
    }
    #endregion

    #region 检查奖励

    /// <summary>
    /// Returns true when any award has awardType 1. A null MessInfo returns false, and an empty
    /// awards array also returns false.
    /// </summary>
    public static bool CheckMessAward()
    {
        if (MessInfo == null)
        {
            return false;
        }

        bool needAward = false;
        for (int i = 0; i < MessInfo.awards.Length; i++)
        {
            if (MessInfo.awards[i].awardType == 1)
            {
                needAward = true;
                break;
            }
        }

        return needAward;
    }

    /// <summary>
    /// Same scan as CheckMessAward, applied to SkillMessInfo.
    /// </summary>
    public static bool CheckSkillMessAward()
    {
        if (null == SkillMessInfo)
        {
            return false;
        }

        bool needAward = false;
        for (int i = 0; i < SkillMessInfo.awards.Length; i++)
        {
            if (SkillMessInfo.awards[i].awardType == 1)
            {
                needAward = true;
                break;
            }
        }
        return needAward;
    }

    /// <summary>
    /// An award at index i is claimable when i is not among the received ids and Conditions[i] is
    /// at most the number of qualifying owned skins of the activity's residence. Example:
    /// Conditions [2,4,6], 4 owned, received [0] gives index 0 skipped, then index 1 (4 ≤ 4)
    /// returns true.
    /// </summary>
    public static bool HasUpFrameCollectActivityAwards()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
        {
            return false;
        }

        SkinActivityInfo info = LocalResources.SkinActivityTable.Find((int)upFrame.collectActivityId);
        if (info == null)
        {
            return false;
        }

        var len = info.Awards.Length;
        var skins = new List<int>();

        // Only skins counted by CollectSkinsOwnedOfResidence qualify, which excludes entries with
        // expiry or remaining-use limits.
        CollectSkinsOwnedOfResidence(info.ResidenceId, skins);
        for (int i = 0; i < len; i++)
        {
            // Received ids are award indices, compared as uint against the loop index. Conditions
            // must have at least as many entries as Awards.
            uint[] receiveIds = upFrame.receivedCollectActivityAwards;

            List<uint> receivedIds = new List<uint>(receiveIds);
            if (!receivedIds.Contains((uint)i))
            {
                if (info.Conditions[i] <= skins.Count)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same index-and-threshold rule as the collect activity, but the threshold is compared with
    /// useLuckyToyRestoreCount instead of an owned-skin count.
    /// </summary>
    public static bool HasUpFrameLuckyToyRestoreActivityAwards()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
            return false;

        SkinActivityInfo info = LocalResources.SkinActivityTable.Find((int)upFrame.luckyToyRestoreActivityId);
        if (info == null)
        {
            return false;
        }

        int len = info.Awards.Length;
        for (int i = 0; i < len; i++)
        {
            uint[] receiveIds = upFrame.ReceivedluckyToyRestoreActivityAwards;

            List<uint> receivedIds = new List<uint>(receiveIds);
            if (!receivedIds.Contains((uint)i))
            {
                if (info.Conditions[i] <= upFrame.useLuckyToyRestoreCount)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The up-frame and down-frame draw6 checks read the same field from their own frame info. A
    /// missing frame info returns false.
    /// </summary>
    public static bool HasUpFrameDraw6YSkinActivityAwards()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
            return false;

        if (upFrame.draw6_SkinID == -1)
        {
            return true;
        }
        return false;
    }

    public static bool HasDownFrameDraw6YSkinActivityAwards()
    {
        GameMessages.DownFrameInfo downFrame = SkinActivity.downFrameInfo;
        if (downFrame == null)
            return false;

        if (downFrame.draw6_SkinID == -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The can-buy variants test for 0 where the award variants test for -1. A frame state can
    /// therefore satisfy at most one of the two checks.
    /// </summary>
    public static bool HasUpFrameDraw6YSkinActivityCanBuy()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
            return false;

        if (upFrame.draw6_SkinID == 0)
        {
            return true;
        }
        return false;
    }

    public static bool HasDownFrameDraw6YSkinActivityCanBuy()
    {
        GameMessages.DownFrameInfo downFrame = SkinActivity.downFrameInfo;
        if (downFrame == null)
            return false;

        if (downFrame.draw6_SkinID == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Any luckyToyGiftState other than 2 counts as true, and so does a state the code does not
    /// name.
    /// </summary>
    public static bool HasUpFrameLuckyToyGift()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
        {
            return false;
        }
        if (upFrame.luckyToyGiftState != 2)
        {
            return true;
        }

        return false;
    }
    public static bool HasDownFrameLuckyToyGift()
    {
        GameMessages.DownFrameInfo downFrame = SkinActivity.downFrameInfo;
        if (downFrame == null)
        {
            return false;
        }
        if (downFrame.luckyToyGiftState != 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true if any entry of TheServerLuckyToyRestoreAwardStates equals 2. An empty array
    /// returns false.
    /// </summary>
    public static bool HasUpFrameTheServerLuckyToyRestoreAward()
    {
        GameMessages.UpFrameInfo upFrame = SkinActivity.upFrameInfo;
        if (upFrame == null)
            return false;

        for (int i = 0; i < upFrame.TheServerLuckyToyRestoreAwardStates.Length; i++)
        {
            if (upFrame.TheServerLuckyToyRestoreAwardStates[i] == 2)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same index-and-threshold rule as the other restore activities, measured against
    /// usePieceRestoreCount.
    /// </summary>
    public static bool HasDownFramePieceRestoreAwards()
    {
        GameMessages.DownFrameInfo downFrame = SkinActivity.downFrameInfo;
        if (downFrame == null)
            return false;

        SkinActivityInfo info = LocalResources.SkinActivityTable.Find((int)downFrame.pieceRestoreActivityId);
        if (info == null)
        {
            return false;
        }

        int len = info.Awards.Length;
        for (int i = 0; i < len; i++)
        {
            uint[] receiveIds = downFrame.ReceivedPieceRestoreActivityAwards;

            List<uint> receivedIds = new List<uint>(receiveIds);
            if (!receivedIds.Contains((uint)i))
            {
                if (info.Conditions[i] <= downFrame.usePieceRestoreCount)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// SkinActivity itself must be non-null here. With down-frame info, the server's draw6YuanTime
    /// decides. Otherwise the method falls back to skin-activity table entry 9, which must exist,
    /// and uses strict bounds, so the exact start or end second reads as closed.
    /// </summary>
    public static bool Is6YuanDrawSkinActivityOpen()
    {
        if (SkinActivity.downFrameInfo != null)
        {
            return IsDuringActivity(SkinActivity.draw6YuanTime);
        }
        else
        {
            SkinActivityInfo info = LocalResources.SkinActivityTable.Find(9);
            return info.StartTime < UtcTimeStamp.Now && info.EndTime > UtcTimeStamp.Now;
        }
    }

    /// <summary>
    /// Double pieces apply only to the residence of the current down frame, and only while
    /// doublePieceTime is active.
    /// </summary>
    public static bool IsDoublePiece(int residenceID)
    {
        if (SkinActivity == null)
            return false;

        if (SkinActivity.downFrameInfo != null)
        {
            if (SkinActivity.downFrameInfo.residenceID == residenceID)
            {
                return IsDuringActivity(SkinActivity.doublePieceTime);
            }
        }
        return false;
    }

    /// <summary>
    /// The first active window wins, in priority order: down frame, then up frame, then lucky toy,
    /// then draw skin. PlayerInfo must be loaded for the level check, and players below
    /// luckyToyUnlockLevel always get None.
    /// </summary>
    public static GameMessages.SkinActivitStates GetSkinActivitState()
    {
        if (Settings == null)
        {
            return GameMessages.SkinActivitStates.None;
        }

        if (Settings.luckyToyUnlockLevel > PlayerInfo.publicInfo.levelInfo.level)
        {
            return GameMessages.SkinActivitStates.None;
        }

        if (IsDuringActivity(Settings.downFrameTime))
        {
            return GameMessages.SkinActivitStates.DownFrame;
        }
        else if (IsDuringActivity(Settings.upFrameTime))
        {
            return GameMessages.SkinActivitStates.UpFrame;
        }
        else if (IsDuringActivity(Settings.luckyToyActivityTime))
        {
            return GameMessages.SkinActivitStates.luckyToyActivity;
        }
        else if (IsDuringActivity(Settings.drawSkinActivityTime))
        {
            return GameMessages.SkinActivitStates.DrawSkinActivity;
        }

        return GameMessages.SkinActivitStates.None;
    }
    /// <summary>
    /// Returns endDate minus now, in UtcTimeStamp units, while strictly inside the window, and -1
    /// otherwise or without Settings. Example: begin 100, end 500, now 200 returns 300. At exactly
    /// 100 it returns -1.
    /// </summary>
    public static int GetPendantDownActivitRemainingTime()
    {
        if (Settings == null)
        {
            return -1;
        }

        if (Settings.pendantDownActivityTime.beginDate < UtcTimeStamp.Now && Settings.pendantDownActivityTime.endDate > UtcTimeStamp.Now)
        {
            return Settings.pendantDownActivityTime.endDate - UtcTimeStamp.Now;
        }

        return -1;
    }

    /// <summary>
    /// Same remaining-time rule as the pendant version, applied to downFrameTime.
    /// </summary>
    public static int GetSkinDownActivitRemainingTime()
    {
        if (Settings == null)
        {
            return -1;
        }

        if (Settings.downFrameTime.beginDate < UtcTimeStamp.Now && Settings.downFrameTime.endDate > UtcTimeStamp.Now)
        {
            return Settings.downFrameTime.endDate - UtcTimeStamp.Now;
        }

        return -1;
    }

    /// <summary>
    /// Same remaining-time rule, applied to upFrameTime.
    /// </summary>
    public static int GetSkinUpActivitRemainingTime()
    {
        if (Settings == null)
        {
            return -1;
        }

        if (Settings.upFrameTime.beginDate < UtcTimeStamp.Now && Settings.upFrameTime.endDate > UtcTimeStamp.Now)
        {
            return Settings.upFrameTime.endDate - UtcTimeStamp.Now;
        }

        return -1;
    }

    /// <summary>
    /// Stores the response and fires OnSkinActivityChanged inside the success lambda. onComplete
    /// and onFailure are forwarded to GameHttpManager unchanged.
    /// </summary>
    public static void RefreshSkinActivity(Delegates.VoidCallback onComplete = null, Delegates.VoidCallback onFailure = null)
    {
        var request = new GameMessages.HttpRequestSkinActivity();

        GameHttpManager.Inst.Send<GameMessages.HttpResponseSkinActivity>(request,
            (response) =>
            {
                SkinActivity = response;
                if (OnSkinActivityChanged != null)
                {
                    OnSkinActivityChanged();
                }
            },
            onComplete,
            onFailure,
            true);
    }
	
	/// <summary>
	/// Same flow as RefreshSkinActivity, storing ClothActivity and firing OnClothActivityChanged.
	/// </summary>
	public static void RefreshClothActivity(Delegates.VoidCallback onComplete = null, Delegates.VoidCallback onFailure = null)
    {
        var request = new GameMessages.HttpRequestClothActivityInfo();

        GameHttpManager.Inst.Send<GameMessages.HttpResponseClothActivityInfo>(request,
            (response) =>
            {
                ClothActivity = response;
                if (OnClothActivityChanged != null)
                {
                    OnClothActivityChanged();
                }
            },
            onComplete,
            onFailure,
            true);
    }

    /// <summary>
    /// Stores PendantDownActivityInfo without raising any change event.
    /// </summary>
    public static void RefreshPendantDownActivityInfo(Delegates.VoidCallback onComplete = null, Delegates.VoidCallback onFailure = null)
    {
        var request = new GameMessages.HttpRequestPendantDownActivity();

        GameHttpManager.Inst.Send<GameMessages.HttpResponsePendantDownActivity>(request,
            (response) =>
            {
                PendantDownActivityInfo = response;
            },
            onComplete,
            onFailure,
            true);
    }
    #endregion
    #region 皮肤活动

    /// <summary>
    /// Reads Settings without a null check, so Settings must be loaded first. The gift counts as
    /// selling while its flag is on and the current time is strictly before HangWidgetGiftEndTime.
    /// </summary>
    public static bool IsHangWidgetGiftSelling
    {
        get { return Settings.isOpenHangWidgetGift && UtcTimeStamp.Now < Settings.HangWidgetGiftEndTime; }
    }

    #endregion

    /// <summary>
    /// 检查当前处于开启状态的皮肤中，是否有挂件可购买
    /// </summary>
    public static bool ThePendantIsSell(int PendantID)
    {
        // Returns true if any gift is unpurchased and its drop item's TypeId equals PendantID.
        // Every gift's itemID must exist in DropItemTable, since the result is dereferenced.
        if (HangWidgetGiftsInfo == null)
        {
            return false;
        }

        foreach (var gift in HangWidgetGiftsInfo.gifts)
        {
            DropItem dropitemInfo = LocalResources.DropItemTable.Find(gift.itemID);
            if (dropitemInfo.TypeId == PendantID && !gift.purchased)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取挂件掉落信息(时效挂件id拼上3)
    /// </summary>
    public static DropItem GetPendantDropItem(int pendantID)
    {
        // 时效
        DropItem dropItem = LocalResources.DropItemTable.Find(pendantID * 10 + 3);
        // The time-limited drop id is pendantID*10+3, so pendant 57 looks up 573. The entry is
        // returned only when its TypeId maps back to the pendant; otherwise the result is null.
        if (dropItem != null && dropItem.TypeId == pendantID)
        {
            return dropItem;
        }

        return null;
    }

    /// <summary>
    /// 获取皮肤永久掉落信息(永久皮肤id拼上4)
    /// </summary>
    public static DropItem GetSkinForeverDropItem(int skinID)
    {
       // 永久
        DropItem dropItem = LocalResources.DropItemTable.Find(skinID * 10 + 4);
        // The permanent drop id is skinID*10+4, so skin 12 looks up 124. The entry is accepted
        // only when its TypeId equals the skin id.
        if (dropItem != null && dropItem.TypeId == skinID)
        {
            return dropItem;
        }

        return null;
    }

    public static bool IsSkinOwned(int skinID)
    {
        // Any entry counts as owned, including time-limited skins.
        GameMessages.SkinInfo[] ownedList = PlayerInfo.skinsOwned;
        for (int i = 0; i < ownedList.Length; i++)
        {
            if (ownedList[i].skinID == skinID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the whole list without stopping early. Returns true if any entry for the skin has a
    /// positive expiredTimeStamp.
    /// </summary>
    public static bool IsTimeLimitSkin(int skinID)
    {
        bool result = false;

        foreach (var skin in PlayerInfo.skinsOwned)
        {
            if (skin.expiredTimeStamp > 0 && skin.skinID == skinID)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>检查指定个人房间dressing UI右上角是否应取消下架</summary>
    public static bool InDownFrame(int residenceID)
    {
        // The residence must exist in the table. While down-frame time remains, this returns
        // false. Afterwards it returns true only if the player neither owns nor holds pieces of
        // any listed skin of the residence.
        ResidenceInfo residence = LocalResources.ResidenceTable.Find(residenceID);
        if (residence.DownFrameTimeLeft != 0)
        {
            return false;
        }

        List<int> skins = new List<int>();

        CollectSkinsOfResidence(residenceID, skins);
        int count = skins.Count;
        for (int i = 0; i < count; i++)
        {
            bool hasSkinPiece = IsSkinHaveAnyPiece(skins[i]);
            bool isOwnedSkin = IsSkinOwned(skins[i]);

            if (isOwnedSkin || hasSkinPiece)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>检查指定个人房间dressing UI右上角是否应取消上架</summary>
    public static bool InUpFrame(int residenceID)
    {
        // Returns true once the up-frame time has run out, or when the player owns or holds pieces
        // of any listed skin. Otherwise it returns false.
        ResidenceInfo residence = LocalResources.ResidenceTable.Find(residenceID);
        if (residence.UpFrameTimeLeft <= 0)
        {
            return true;
        }

        List<int> skins = new List<int>();
        CollectSkinsOfResidence(residenceID, skins);
        int count = skins.Count;
        for (int i = 0; i < count; i++)
        {
            bool hasSkinPiece = IsSkinHaveAnyPiece(skins[i]);
            bool isOwnedSkin = IsSkinOwned(skins[i]);

            if (isOwnedSkin || hasSkinPiece)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only entries with a positive pieceNum count, so a zero-piece entry means no pieces.
    /// </summary>
    public static bool IsSkinHaveAnyPiece(int skinID)
    {
        GameMessages.SkinPieceInfo[] pieces = PlayerInfo.skinsOwnedPiece;
        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i].skinID == skinID && pieces[i].pieceNum > 0)
            {
                return true;
            }
        }
        return false;
    }

    #region 挂件

    /// <summary>
    /// Returns the first matching ornament entry, or null if there is none.
    /// </summary>
    public static GameMessages.OrnamentInfo FindOrnamentOwned(int ornamentID)
    {
        GameMessages.OrnamentInfo[] ornaments = PlayerInfo.ornaments;
        for (int i = 0; i < ornaments.Length; i++)
        {
            if (ornaments[i].ornamentID == ornamentID)
            {
                return ornaments[i];
            }
        }
        return null;
    }

    /// <summary>
    /// When otherPlayer is null the local PlayerInfo is used. The same fallback is used by every
    /// otherPlayer overload below.
    /// </summary>
    public static bool IsTailPipeOwned(int tailPipeID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.TailPipeMsgInfo[] tailPipes = player.tailPipes;
        for (int i = 0; i < tailPipes.Length; i++)
        {
            if (tailPipes[i].tailPipeID == tailPipeID)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsWingsOwned(int wingsID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.WingsMsgInfo[] wings = player.wings;
        for (int i = 0; i < wings.Length; i++)
        {
            if (wings[i].wingsID == wingsID)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsOrnamentOwned(int ornamentID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.OrnamentInfo[] ornaments = player.ornaments;
        for (int i = 0; i < ornaments.Length; i++)
        {
            if (ornaments[i].ornamentID == ornamentID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An ornament counts as in use when any skin relation references it, whichever skin that is.
    /// </summary>
    public static bool IsOrnamentUsing(int ornamentID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.SkinRelation[] sr = player.skinRelation;
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].ornamentID == ornamentID)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsTailPipeUsing(int tailPipeID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.SkinRelation[] sr = player.skinRelation;
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].tailPipeID == tailPipeID)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsWingsUsing(int wingsID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.SkinRelation[] sr = player.skinRelation;
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].wingsID == wingsID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Usable means expiredTimeLeft is -1 or positive. Zero, and any other negative value, fails
    /// the test.
    /// </summary>
    public static bool IsPendantOwnedAndCanUse(int pendanID)
    {
        GameMessages.PendantInfo[] pendants = PlayerInfo.pendants;
        foreach (var pendant in pendants)
        {
            if (pendant.pendantID == pendanID)
            {
                if (pendant.expiredTimeLeft == -1 ||  pendant.expiredTimeLeft > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否拥有该挂件
    /// </summary>
    public static bool IsPendantOwned(int pendanID)
    {
        // Any matching entry counts as owned, even one with zero time left.
        GameMessages.PendantInfo[] pendants = PlayerInfo.pendants;
        foreach (var pendant in pendants)
        {
            if (pendant.pendantID == pendanID)
            {
                    return true;
            }
        }

        return false;
    }

    // 是否可以续费挂件
    public static bool IsCanRenewPendant(int pendanID)
    {
        // The HangWidgetTable entry must exist. Renewing needs CanRenew to be nonzero, the pendant
        // to be past its start time, and an owned entry with exactly 0 time left.
        HangWidgetInfo hangInfo = LocalResources.HangWidgetTable.Find(pendanID);

        if (hangInfo.CanRenew == 0 || !ThePendantIsOpenUp(pendanID))
        {
            return false;
        }

        GameMessages.PendantInfo[] pendants = PlayerInfo.pendants;
        foreach (var pendant in pendants)
        {
            if (pendant.pendantID == pendanID)
            {
                if (pendant.expiredTimeLeft == 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    
    // 是否可以使用该挂件
    public static bool IsPendantCanUse(int pendanID)
    {
        // Looser than IsPendantOwnedAndCanUse: any nonzero expiredTimeLeft passes here, including
        // negative values other than -1.
        GameMessages.PendantInfo[] pendants = PlayerInfo.pendants;
        foreach (var pendant in pendants)
        {
            if (pendant.pendantID == pendanID)
            {
                if (pendant.expiredTimeLeft != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same gate as IsCanRenewPendant but skips the ownership and expiry check. The table
    /// entry must exist.
    /// </summary>
    public static bool IsCanRenewPendantShow(int pendanID)
    {
        HangWidgetInfo hangInfo = LocalResources.HangWidgetTable.Find(pendanID);

        if (hangInfo.CanRenew == 0 || !ThePendantIsOpenUp(pendanID))
        {
            return false;
        }

        return true;
    }

    // 该挂件购买后是否过期了
    public static bool IsOverduePendant(int pendanID)
    {
        // Pendants with CanRenew 1 never count as overdue. For other values, the result is true
        // when an owned entry has 0 time left.
        HangWidgetInfo hangInfo = LocalResources.HangWidgetTable.Find(pendanID);

        if (hangInfo.CanRenew == 1)
        {
            return false;
        }

        GameMessages.PendantInfo[] pendants = PlayerInfo.pendants;
        foreach (var pendant in pendants)
        {
            if (pendant.pendantID == pendanID)
            {
                if (pendant.expiredTimeLeft == 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 该挂件是否开启了
    public static bool ThePendantIsOpenUp( int pendanID)
    {
        // A missing table entry returns false. Otherwise the pendant opens strictly after
        // StartTimeStamp.
        HangWidgetInfo hangInfo = LocalResources.HangWidgetTable.Find(pendanID);

        if (hangInfo != null)
        {
            return UtcTimeStamp.Now > hangInfo.StartTimeStamp;
        }

        return false;
    }

    /// <summary>
    /// Returns the first matching owned pendant, or null if there is none.
    /// </summary>
    public static GameMessages.PendantInfo FindPendantOwned(int pendantID)
    {
        GameMessages.PendantInfo[] peddants = PlayerInfo.pendants;
        for (int i = 0; i < peddants.Length; i++)
        {
            if (peddants[i].pendantID == pendantID)
            {
                return peddants[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 是否该菜单已装备挂件
    /// </summary>
    public static bool IsPendantUsing( int pendanID, int skinID)
    {
        // Needs the relation for this skin to reference this pendant, and that pendant to be owned
        // and still usable. An expired pendant left on a skin reads as not equipped.
        GameMessages.SkinRelation[] sr = PlayerInfo.skinRelation;
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].skinID == skinID &&  IsPendantOwnedAndCanUse(sr[i].pendantID) && sr[i].pendantID == pendanID)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Returns the first local owned-skin entry matching skinID, or null.
    /// </summary>
    public static GameMessages.SkinInfo FindServerSkinInfoFromPlayerInfo(int skinID)
    {
        foreach (var skin in PlayerInfo.skinsOwned)
        {
            if (skin.skinID == skinID)
            {
                return skin;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first local relation for skinID, or null when none exists.
    /// </summary>
    public static GameMessages.SkinRelation FindSkinRelationFromPlayerInfo(int skinID)
    {
        GameMessages.SkinRelation[] relations = PlayerInfo.skinRelation;
        for (int i = 0; i < relations.Length; i++)
        {
            if (relations[i].skinID == skinID)
            {
                return relations[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 寻找已拥有最高级的技能挂件的技能信息
    /// </summary>
    public static SkillInfo FindBestPendantSkillFromOwned(int skillID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        // Among owned pendants whose skill shares the given skill's TypeId, picks the highest
        // SkillLevel. The strict < keeps the first of equal levels, so levels 2, 3, 3 yield the
        // first level-3 skill. Returns null when nothing matches, and also when skillID is not in
        // the table, which is logged.
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;
        GameMessages.PendantInfo[] pendants = player.pendants;
        SkillInfo info = LocalResources.SkillTable.Find(skillID);
        if (info != null)
        {
            SkillInfo best = null;
            foreach (var pendant in pendants)
            {
                SkillInfo skill = LocalResources.SkillTable.Find(pendant.skillID);
                if (skill != null && skill.TypeId == info.TypeId)
                {
                    if (best == null)
                    {
                        best = skill;
                    }
                    else
                    {
                        if (best.SkillLevel < skill.SkillLevel)
                        {
                            best = skill;
                        }
                    }
                }
            }
            return best;
        }
        else
        {
            Debugger.LogError("(LocalPlayerDatabase) FindBestPendantSkillFromOwned not find skillID=" + skillID);
            return null;
        }
    }

    public static GameMessages.SkinRelation FindSkinRelationFromSkinID(int skinID, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        GameMessages.SkinRelation[] relations = player.skinRelation;
        for (int i = 0; i < relations.Length; i++)
        {
            if (relations[i].skinID == skinID)
            {
                return relations[i];
            }
        }

        // When no relation exists, one lazily created empty relation is returned and shared by
        // every caller. Any change a caller makes to it is seen by later callers.
        if (emptySkinRelation == null)
        {
            emptySkinRelation = new GameMessages.SkinRelation();
        }
        return emptySkinRelation;
    }

    /// <summary>检查是否存在已装备在某个皮肤上，但是未拥有的挂件</summary>
    public static void RemoveNotOwnedPendantFromSkinRelation(int pendantID)
    {
        // Clears the pendant id in place on every local relation that uses it. No change event is
        // raised.
        foreach (var relation in PlayerInfo.skinRelation)
        {
            if (relation.pendantID == pendantID)
            {
                relation.pendantID = 0;
            }
        }
    }

    /// <summary>
    /// The cache is built on first call from the whole DropItemTable and never rebuilt. The key
    /// packs Type into the high 32 bits and TypeId into the low 32, so Type 2 with TypeId 5 becomes
    /// 0x0000000200000005. For duplicate keys the first table entry wins.
    /// </summary>
    public static DropItem FindDropItemFromTypeId(int typeId, DropItemType type = DropItemType.Skin)
    {
        if(cacheDropItemMap == null)
        {
            cacheDropItemMap = new Dictionary<ulong, DropItem>();

            foreach(var dropItem in LocalResources.DropItemTable)
            {
                ulong key = (ulong)dropItem.Type << 32 | (ulong)dropItem.TypeId;
                if (!cacheDropItemMap.ContainsKey(key))
                {
                    cacheDropItemMap[key] = dropItem;
                }

            }
        }

        // The query key is packed the same way. A missing key leaves dropItem1 null.
        ulong queryKey = (ulong)type << 32 | (ulong)typeId;
        DropItem dropItem1 = null;
        cacheDropItemMap.TryGetValue(queryKey, out dropItem1);

        return dropItem1;
    }

    public static GameMessages.SkinInfo FindSkinsOwnedItemInfo(int skinID, GameMessages.HttpResponsePlayerInfo playerInfo = null)
    {
        // The local PlayerInfo is used when no playerInfo is passed.
        GameMessages.SkinInfo[] skinsOwned = playerInfo == null ? PlayerInfo.skinsOwned : playerInfo.skinsOwned;
        for (int i = 0; i < skinsOwned.Length; i++)
        {
            if (skinsOwned[i].skinID == skinID)
            {
                return skinsOwned[i];
            }
        }
        return null;
    }

    public static ResidenceInfo FindResidenceInfoOfSkin(int skinID)
    {
        // The skin must exist in SkinTable, since its ResidenceID is read without a check.
        SkinInfo info = LocalResources.SkinTable.Find(skinID);
        return LocalResources.ResidenceTable.Find(info.ResidenceID);
    }

    /// <summary>房间奖励是否已领取</summary>
    public static bool IsReceiveResidenceAward(int awardID)
    {
        // With no status stored, every award reads as received, so nothing shows as claimable.
        if (ResidenceAwardStatus == null)
        {
            // 玩家刚创建  里面存储信息为空
            return true;
        }
        return ResidenceAwardStatus.receiveID.Contains(awardID);
    }

    /// <summary>收集指定房间已拥有皮肤(<skinID>)及其数量</summary>
    public static int CollectSkinsOwnedOfResidence(int residenceID, List<int> skins = null, GameMessages.HttpResponsePlayerInfo otherPlayer = null)
    {
        // A supplied list is cleared first, then filled in step with the count. Only skins with a
        // negative expiredTimeLeft and no remainingTimes left qualify, and each skinID must
        // resolve through SkinTable.Get.
        GameMessages.HttpResponsePlayerInfo player = otherPlayer != null ? otherPlayer : PlayerInfo;

        if (skins != null)
        {
            skins.Clear();
        }

        int count = 0;
        foreach (var item in player.skinsOwned)
        {
            if (LocalResources.SkinTable.Get(item.skinID).ResidenceID == residenceID && item.expiredTimeLeft < 0 && item.remainingTimes <= 0)
            {
                if (skins != null)
                {
                    skins.Add(item.skinID);
                }
                count += 1;
            }
        }

        return count;
    }

    /// <summary>收集指定房间皮肤(<skinID>)及其数量</summary>
    public static int CollectSkinsOfResidence(int residenceID, List<int> skins = null)
    {
        if (skins != null)
        {
            skins.Clear();
        }

        int count = 0;
        // Walks the whole skin table. Skins marked IsCanShowFalse are skipped unless the player
        // owns the skin or holds its pieces. Both ownership scans run for every table entry,
        // before the residence test.
        foreach (var item in LocalResources.SkinTable)
        {
            bool isOwnedSkinPiece = IsSkinHaveAnyPiece(item.Id) || IsSkinOwned(item.Id);
            if (item.IsCanShow == StoreData.IsCanShowFalse && !isOwnedSkinPiece)
            {
                continue;
            }

            if (item.ResidenceID == residenceID)
            {
                if(skins != null)
                {
                    skins.Add(item.Id);
                }
                count += 1;
            }
        }

        return count;
    }

    #region 收集皮肤附着物

    /// <summary>
    /// The skin-to-wing map is built once from m_WingsTable, keeping ids in table order. Unknown
    /// skins get the shared emptyList, so callers must not modify any returned list.
    /// </summary>
    public static List<int> CollectWingsOfSkin(int skinID)
    {
        if(cacheSkinWings == null)
        {
            cacheSkinWings = new Dictionary<int, List<int>>();
            foreach(var wing in LocalResources.m_WingsTable)
            {
                if (!cacheSkinWings.ContainsKey(wing.SkinID))
                {
                    cacheSkinWings[wing.SkinID] = new List<int>();
                }
                cacheSkinWings[wing.SkinID].Add(wing.Id);
            }
        }

        List<int> result = null;
        if (!cacheSkinWings.TryGetValue(skinID, out result))
        {
            result = emptyList;
        }

        return result;
    }

    /// <summary>
    /// Same lazily built map as CollectWingsOfSkin, built from m_TailPipeTable. The returned lists
    /// and emptyList are shared and must not be modified.
    /// </summary>
    public static List<int> CollectTailPipeOfSkin(int skinID)
    {
        if(cacheSkinTailPipe == null)
        {
            cacheSkinTailPipe = new Dictionary<int, List<int>>();
            foreach (var wing in LocalResources.m_TailPipeTable)
            {
                if (!cacheSkinTailPipe.ContainsKey(wing.SkinID))
                {
                    cacheSkinTailPipe[wing.SkinID] = new List<int>();
                }
                cacheSkinTailPipe[wing.SkinID].Add(wing.Id);
            }
        }

        List<int> result = null;
        if (!cacheSkinTailPipe.TryGetValue(skinID, out result))
        {
            result = emptyList;
        }

        return result;
    }

    #endregion
}
