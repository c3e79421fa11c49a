/*
 * Answers wardrobe questions from static player, store and resource tables, such as which skins
 * and accessories are owned, composable or flagged new, and which skin the wardrobe should open
 * on. Most "new" checks read GarderobeNewObtain and treat a null value as nothing new. Server
 * calls go through GameHttpManager; their callbacks write the response into shared static state
 * and then raise the matching change event. Login runs an ordered GameAsyncSequence of login,
 * player info, settings and an optional grade summary. Saved accounts and last-login data are kept
 * as tab-separated strings in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Delegates;
using GameMessages;

using PlatformID = GameMessages.PlatformID;

public static partial class LocalPlayerDatabase
{
    /// <summary>
    /// Returns the decoration ids whose SkinID matches, or the shared emptyList when none do. The
    /// returned list is the cached one itself, so callers must not add to or clear it.
    /// </summary>
    public static List<int> CollectDecorationOfSkin(int skinID)
    {
        // The cache is built once, from the whole DecorationTable, on first call. Rows added to
        // the table later are not picked up.
        if (cacheSkinDecorations == null)
        {
            cacheSkinDecorations = new Dictionary<int, List<int>>();
            for (int i = 0; i < LocalResources.DecorationTable.Count; ++i)
            {
                DecorationInfo decorationInfo = LocalResources.DecorationTable[i];
                if (!cacheSkinDecorations.ContainsKey(decorationInfo.SkinID))
                {
                    cacheSkinDecorations[decorationInfo.SkinID] = new List<int>();
                }
                cacheSkinDecorations[decorationInfo.SkinID].Add(decorationInfo.Id);
            }
        }
        List<int> ret = null;
        if (!cacheSkinDecorations.TryGetValue(skinID, out ret))
        {
            // An unknown skin gets the shared empty list instead of null, so callers can loop over
            // the result without a null check.
            ret = emptyList;
        }
        return ret;
    }

    public static bool HasForeverOfSkin(int skinID)
    {
        // Only an owned skin can count; a skin the player does not own returns false.
        GameMessages.SkinInfo slItemInfo = FindSkinsOwnedItemInfo(skinID);
        if (slItemInfo != null)
        {
            // A negative expiry stamp is what counts as a permanent skin here; zero or any
            // positive stamp returns false.
            return (slItemInfo.expiredTimeStamp < 0) ? true : false;
        }

        return false;
    }

    public static SkinStoreItemInfo FindSkinStoreItemInfo(int skinID, int timeSce)
    {
        // Loads store data lazily, so the first lookup may do the initialisation work.
        if (SkinStoreInfo == null)
        {
            InitStoreInfoData();
        }

        for (int i = 0; i < SkinStoreInfo.skins.Length; ++i)
        {
            // A store row matches only when both the skin and the duration match. For example,
            // HasCanComposeForSkin passes StoreData.BuyForeverSec to find the permanent offer.
            if (SkinStoreInfo.skins[i].skinID == skinID
                    && SkinStoreInfo.skins[i].expiredTime == timeSce)
            {
                return SkinStoreInfo.skins[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike FindSkinStoreItemInfo, this does not load SkinStoreInfo, so it relies on store data
    /// having been loaded already.
    /// </summary>
    public static SkinStoreItemInfo FindSkinStoreItemInfoFromID(int ID)
    {
        for (int i = 0; i < SkinStoreInfo.skins.Length; ++i)
        {
            if (SkinStoreInfo.skins[i].id == ID)
            {
                return SkinStoreInfo.skins[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first piece record for the skin, or null if the player holds no pieces of it.
    /// </summary>
    public static SkinPieceInfo FindSkinPieceInfo(int skinID)
    {
        for (int i = 0; i < PlayerInfo.skinsOwnedPiece.Length; ++i)
        {
            if (PlayerInfo.skinsOwnedPiece[i].skinID == skinID)
            {
                return PlayerInfo.skinsOwnedPiece[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The onResponse callback runs before the new status is stored. OnResidenceAwardStatusChanged
    /// fires only after RefreshAssetsInfo completes, so listeners see the updated assets as well.
    /// onSuccess is passed straight to Send.
    /// </summary>
    public static void ReceiveResidenceAward(int receiveID, VoidCallback onResponse = null, VoidCallback onSuccess = null)
    {
        var msg = new HttpRequestReceiveResidenceAward();
        msg.receiveID = receiveID;
        GameHttpManager.Inst.Send<HttpResponseResidenceAwardStatus>(msg, response =>
        {
            if (onResponse != null)
            {
                onResponse();
            }
            ResidenceAwardStatus = response;
            RefreshAssetsInfo(() =>
            {
                if (OnResidenceAwardStatusChanged != null)
                {
                    OnResidenceAwardStatusChanged();
                }
            });
        }, onSuccess);
    }

    /// <summary>
    /// 返回值 0：无 ；2：可激活Skin ；3：可合成Skin ；4：有新皮肤 ；5：有新配饰 ；6：即将下架提醒
    /// priority 2 > 3 > 4 > 5 > 6
    /// </summary>
    public static int CheckNewSkinAndDressOfResidence(int residenceID)
    {
        var residenceInfo = LocalResources.ResidenceTable.Find(residenceID);
        // With no new-obtain data, only the leaving-soon check (code 6) can apply. Every other
        // code depends on GarderobeNewObtain.
        if (GarderobeNewObtain == null)
        {
            // Code 6 needs the off-shelf activity window to be active and a remaining time
            // strictly between 0 and 1296000. A value of exactly 0 or of 1296000 gives 0.
            if (IsDuringActivity(Settings.downFrameTime) && residenceInfo.DownFrameTimeLeft > 0
                && residenceInfo.DownFrameTimeLeft < 1296000)// 提示即将下架
            {
                return 6;
            }
            return 0;
        }

        if (HasCanActivationForResidence(residenceID))
        {
            return 2;
        }

        if (HasCanComposeForSkinResidence(residenceID))
        {
            return 3;
        }

        if (GarderobeNewObtain.newSkins.Length > 0)
        {
            foreach (var newSkinID in GarderobeNewObtain.newSkins)
            {
                var skinInfo = LocalResources.SkinTable.Find(newSkinID);
                if (skinInfo != null && skinInfo.ResidenceID == residenceID)
                    return 4;
            }
        }

        // This refills the shared tempList. HasCanComposeForSkinResidence fills the same list,
        // which is why it is called earlier and not during this loop.
        CollectSkinsOfResidence(residenceID, tempList);
        foreach (var skinID in tempList)
        {
            var skinInfo = LocalResources.SkinTable.Find(skinID);
            // A skin counts when it is owned, partly collected, or marked showable in the store.
            // Only then can a new ornament on it raise code 5.
            var skinOwnStatus = IsSkinOwned(skinID) || IsSkinHaveAnyPiece(skinID) || skinInfo.IsCanShow == StoreData.IsCanShowTrue;
            if (skinOwnStatus && CheckNewOrnamentForSkin(skinID))
                return 5;
        }

        if (IsDuringActivity(Settings.downFrameTime) && residenceInfo.DownFrameTimeLeft > 0
            && residenceInfo.DownFrameTimeLeft < 1296000)//提示即将下架
        {
            return 6;
        }
        return 0;
    }

    public static bool CheckNewSkin(int skinID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        // Returns true only when the id appears in the newSkins array.
        if (GarderobeNewObtain.newSkins.Length > 0)
        {
            foreach (var newSkinID in GarderobeNewObtain.newSkins)
            {
                if (newSkinID == skinID)
                    return true;
            }
        }

        return false;
    }

    public static bool CheckHasNewPendant()
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        if (GarderobeNewObtain.newPendants.Length > 0)
        {
            // Null entries are skipped. Any non-zero expiredTimeLeft, including a negative one,
            // counts as a new pendant.
            foreach (var pendantInfo in GarderobeNewObtain.newPendants)
            {
                if (pendantInfo == null)
                    continue;
                if (pendantInfo.expiredTimeLeft != 0)
                    return true;
            }
            return false;
        }

        return false;
    }

    public static bool CheckHasNewOrnament()
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        // Any positive id in newOrnaments counts as new; zeros and negative ids are ignored.
        for (int i = 0; i < GarderobeNewObtain.newOrnaments.Length; i++)
        {
            if (GarderobeNewObtain.newOrnaments[i] > 0)
                return true;
        }
        return false;
    }

    public static bool CheckNewPendant(int pendantID, int skillID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        if (GarderobeNewObtain.newPendants.Length > 0)
        {
            foreach (var pendantInfo in GarderobeNewObtain.newPendants)
            {
                // A pendant is identified by the pair of pendantID and skillID. The same pendant
                // with a different skill is a separate entry.
                if (pendantInfo.pendantID == pendantID && pendantInfo.skillID == skillID && pendantInfo.expiredTimeLeft != 0)
                    return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 获取最新的形象挂饰
    /// </summary>
    public static List<int> GetNewArrivalPendants(int count = 2)
    {
        // Sorts the widget table by StartTimeStamp, newest first, so the loop can stop after the
        // first count matches.
        var list = LocalResources.HangWidgetTable;
        list.Sort((HangWidgetInfo x, HangWidgetInfo y) =>
        {
            return y.StartTimeStamp.CompareTo(x.StartTimeStamp);
        });

        var ret = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            if (ret.Count >= count)
                break;

            // Keeps only widgets whose start is strictly in the past and less than 1209600 behind
            // now. For example, with Now=2000000 and start 1000000, the difference 1000000
            // qualifies.
            if (list[i].StartTimeStamp < UtcTimeStamp.Now && UtcTimeStamp.Now - list[i].StartTimeStamp < 1209600)
            {
                ret.Add(list[i].Id);
            }
        }

        return ret;
    }

    public static bool CheckNewOrnament(int ornamentID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        if (GarderobeNewObtain.newOrnaments.Length > 0)
        {
            // Compares against the raw ids stored in newOrnaments. CheckNewOrnamentForSkin instead
            // passes the drop-item id.
            foreach (var newOrnamentID in GarderobeNewObtain.newOrnaments)
            {
                if (newOrnamentID == ornamentID)
                    return true;
            }
        }

        return false;
    }

    public static bool CheckNewPailPipe(int pailPipeID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        // Despite its parameter name, this checks the newTailPipes array.
        if (GarderobeNewObtain.newTailPipes.Length > 0)
        {
            foreach (var newOrnamentID in GarderobeNewObtain.newTailPipes)
            {
                if (newOrnamentID == pailPipeID)
                    return true;
            }
        }

        return false;
    }

    public static bool CheckNewWings(int wingsID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        if (GarderobeNewObtain.newWings.Length > 0)
        {
            foreach (var newOrnamentID in GarderobeNewObtain.newWings)
            {
                if (newOrnamentID == wingsID)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts the owned skins in the residence and reports whether any award with Reach at or below
    /// that count is still unclaimed. For example, with 3 owned skins and awards needing 2 and 5,
    /// the 2-award qualifies if it was not received.
    /// </summary>
    public static bool HasCanActivationForResidence(int residenceID)
    {
        ResidenceInfo residenceInfo = LocalResources.ResidenceTable.Find(residenceID);

        int ownedCount = CollectSkinsOwnedOfResidence(residenceID);
        foreach (var awardID in residenceInfo.Awards)
        {
            var awardInfo = LocalResources.ResidenceAwardTable.Find(awardID);
            if (ownedCount >= awardInfo.Reach)
            {
                if (!IsReceiveResidenceAward(awardInfo.Id))
                    return true;
            }
        }

        return false;
    }

    public static bool HasCanComposeForSkinResidence(int residenceID)
    {
        // Refills the shared tempList, and returns true on the first unowned skin that has enough
        // pieces to compose.
        CollectSkinsOfResidence(residenceID, tempList);
        foreach (var skinID in tempList)
        {
            if (!IsSkinOwned(skinID)
                && HasCanComposeForSkin(skinID))
                return true;
        }
        return false;
    }

    public static bool CheckEvolutionPointActiveStatus(int evolutionPointID)
    {
        bool isbActived = false;
        // The evolution point's ItemId is looked up as a drop item. Its type picks which ownership
        // check applies, and any other type stays false.
        SkinEvolutionInfo evolitionPointInfo = LocalResources.m_SkinEvolutionTable.Find(evolutionPointID);
        if (evolitionPointInfo != null)
        {
            DropItem dropItemInfo = LocalResources.DropItemTable.Find(evolitionPointInfo.ItemId);
            switch (dropItemInfo.Type)
            {
                case DropItemType.Decoration:
                    isbActived = IsOrnamentOwned(dropItemInfo.Id);
                    break;
                case DropItemType.Wings:
                    isbActived = IsWingsOwned(dropItemInfo.Id);
                    break;
                case DropItemType.TailPipe:
                    isbActived = IsTailPipeOwned(dropItemInfo.Id);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // An unknown evolution point is logged and reported as inactive instead of throwing.
            Debug.LogError("找不到该进化点:" + evolutionPointID);
        }
        return isbActived;
    }

    public static bool HasCanComposeForSkin(int skinID)
    {
        // Composable means holding at least needPiece pieces of the permanent store offer. Without
        // a permanent offer or any pieces, the result is false.
        var skinPieceInfo = FindSkinPieceInfo(skinID);
        var skinStoreItemInfo = FindSkinStoreItemInfo(skinID, StoreData.BuyForeverSec);
        if (skinStoreItemInfo != null
            && skinPieceInfo != null && skinPieceInfo.pieceNum >= skinStoreItemInfo.needPiece)
        {
            return true;
        }
        return false;
    }

    public static bool CheckNewOrnamentForSkin(int skinID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }

        var ornamentList = CollectDecorationOfSkin(skinID);
        foreach (var ornamentID in ornamentList)
        {
            // Decoration ids are mapped to their drop item first, because newOrnaments is compared
            // with the drop item's Id. A decoration with no drop item is skipped.
            var dropItem = FindDropItemFromTypeId(ornamentID, DropItemType.Decoration);
            if (dropItem != null && GarderobeNewObtain.newOrnaments.Contains(dropItem.Id))
                return true;
        }

        return false;
    }

    public static bool CheckNewTailPipeForSkin(int skinID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }
        // Tail pipes and wings are compared directly by id, with no drop-item mapping.
        var tailPipeList = CollectTailPipeOfSkin(skinID);
        foreach (var id in tailPipeList)
        {
            if (GarderobeNewObtain.newTailPipes.Contains(id))
                return true;
        }
        return false;
    }

    public static bool CheckNewWingsForSkin(int skinID)
    {
        if (GarderobeNewObtain == null)
        {
            return false;
        }
        var wings = CollectWingsOfSkin(skinID);
        foreach (var id in wings)
        {
            if (GarderobeNewObtain.newWings.Contains(id))
                return true;
        }

        return false;
    }

    public static bool CheckNewOrnamentForResidence(int residenceID)
    {
        // Scans every skin of the residence and checks wings, then tail pipes, then ornaments. It
        // stops at the first skin with any new accessory.
        var skins = LocalResources.SkinTable;
        for (int i = 0; i < skins.Count; i++)
        {
            if (skins[i].ResidenceID == residenceID)
            {
                if (CheckNewWingsForSkin(skins[i].Id))
                    return true;
                if (CheckNewTailPipeForSkin(skins[i].Id))
                    return true;
                if (CheckNewOrnamentForSkin(skins[i].Id))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first new skin belonging to the residence, or 0 when there is none or no
    /// new-obtain data exists.
    /// </summary>
    public static int GetNewSkinIDOfResidence(int residenceID)
    {
        if (GarderobeNewObtain != null)
        {
            foreach (var newSkinID in GarderobeNewObtain.newSkins)
            {
                var skinInfo = LocalResources.SkinTable.Find(newSkinID);
                if (skinInfo != null && skinInfo.ResidenceID == residenceID)
                    return newSkinID;
            }
        }
        return 0;
    }

    public static int GetOpenWardrobeDressSkinID()
    {
        // A new pendant keeps the player on the current skin. A new ornament picks the first skin,
        // in residence-table order, that carries one.
        if (CheckHasNewPendant())
            return PlayerInfo.currentSkin.skinID;

        if (CheckHasNewOrnament())
        {
            foreach (var residence in LocalResources.ResidenceTable)
            {
                // A fresh list per residence is used, so the shared tempList is left untouched
                // here.
                var skinList = new List<int>();
                CollectSkinsOfResidence(residence.Id, skinList);
                foreach (var skinID in skinList)
                {
                    if (CheckNewOrnamentForSkin(skinID))
                        return skinID;
                }
            }

            return PlayerInfo.currentSkin.skinID;
        }

        return PlayerInfo.currentSkin.skinID;
    }

    public static int GetOpenWardrobeSkinID()
    {
        // This local list hides the shared tempList field, so the calls below do not disturb it.
        var tempList = new List<int>();
        // First choice is a residence with an unclaimed award that also has a new skin.
        // GetNewSkinIDOfResidence is evaluated a second time to produce the return value.
        foreach (var residenceInfo in LocalResources.ResidenceTable)
        {
            if (HasCanActivationForResidence(residenceInfo.Id))
            {
                if (GetNewSkinIDOfResidence(residenceInfo.Id) > 0)
                    return GetNewSkinIDOfResidence(residenceInfo.Id);
            }
        }
        foreach (var residenceInfo in LocalResources.ResidenceTable)
        {
            // Second choice is the first owned skin of the first residence with an unclaimed
            // award. This relies on CollectSkinsOwnedOfResidence filling tempList with at least
            // one entry.
            if (HasCanActivationForResidence(residenceInfo.Id))
            {
                CollectSkinsOwnedOfResidence(residenceInfo.Id, tempList);
                return tempList[0];
            }
        }

        // Third choice is the first skin, in table order, that is unowned but has enough pieces to
        // compose.
        foreach (var residenceInfo in LocalResources.ResidenceTable)
        {
            CollectSkinsOfResidence(residenceInfo.Id, tempList);
            foreach (var skinID in tempList)
            {
                if (!IsSkinOwned(skinID)
                    && HasCanComposeForSkin(skinID))
                    return skinID;
            }
        }

        if (GarderobeNewObtain == null)
        {
            return 0;
        }

        // Last resort is the first new skin. The result is 0 when no data or no new skins exist.
        if (GarderobeNewObtain.newSkins != null && GarderobeNewObtain.newSkins.Length > 0)
        {
            return GarderobeNewObtain.newSkins[0];
        }

        return 0;
    }

    public static int CheckNewDress()
    {
        // Returns 4 for a new pendant only while the hang-widget feature is switched on in
        // Settings. Otherwise it falls through to the ornament check, which returns 5.
        if (CheckHasNewPendant() && Settings.isOpenHangWidget)
            return 4;

        if (CheckHasNewOrnament())
            return 5;

        return 0;
    }

    public static int CheckNewWardrobe()
    {
        // Priority is 1 for an unclaimed residence award, then 2 for any new skin, then 3 for a
        // composable skin. The award check runs even when GarderobeNewObtain is null.
        foreach (var residenceInfo in LocalResources.ResidenceTable)
        {
            if (HasCanActivationForResidence(residenceInfo.Id))
            {
                return 1;
            }
        }

        if (GarderobeNewObtain == null)
        {
            return 0;
        }

        if (GarderobeNewObtain.newSkins.Length > 0)
        {
            return 2;
        }

        foreach (var residenceInfo in LocalResources.ResidenceTable)
        {
            if (HasCanComposeForSkinResidence(residenceInfo.Id))
            {
                return 3;
            }
        }
        return 0;
    }

    public static int CheckNewEvolution()
    {
        // Always reports nothing new, whatever the player state.
        return 0;
    }

    public static bool IsNewPendant(int pendantID)
    {
        // Also true for a widget whose start lies in the future, because the difference is then
        // negative. GetNewArrivalPendants excludes that case.
        var p = LocalResources.HangWidgetTable.Get(pendantID);
        return (UtcTimeStamp.Now - p.StartTimeStamp) < 1209600;
    }

    public static List<HangWidgetInfo> GetGroupPendant(int groupID)
    {
        var ret = new List<HangWidgetInfo>();
        var list = LocalResources.HangWidgetTable;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].HangWidgetGroupID == groupID)
            {
                ret.Add(list[i]);
            }
        }
        return ret;
    }

    public static bool CheckNewPendantInGroup(int groupID)
    {
        var list = LocalResources.HangWidgetTable;
        for (int i = 0; i < list.Count; i++)
        {
            // Group 201 matches widgets that are recent by IsNewPendant and flagged new. Group 202
            // matches any flagged widget regardless of group. Other ids match by
            // HangWidgetGroupID.
            if (groupID == 201)
            {
                if (IsNewPendant(list[i].Id) && CheckNewPendant(list[i].Id, list[i].SkillID))
                {
                    return true;
                }
            }
            else if (groupID == 202)
            {
                if (CheckNewPendant(list[i].Id, list[i].SkillID))
                {
                    return true;
                }
            }
            else
            {
                if (list[i].HangWidgetGroupID == groupID && CheckNewPendant(list[i].Id, list[i].SkillID))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool CheckInGroupOwnedPendant(int groupID)
    {
        var list = LocalResources.HangWidgetTable;
        for (int i = 0; i < list.Count; i++)
        {
            // Uses the same 201/202/other group rules as CheckNewPendantInGroup, but with
            // ownership in place of the new flag.
            if (groupID == 201)
            {
                if (IsNewPendant(list[i].Id) && IsPendantOwned(list[i].Id))
                {
                    return true;
                }
            }
            else if (groupID == 202)
            {
                if (IsPendantOwned(list[i].Id))
                {
                    return true;
                }
            }
            else
            {
                if (list[i].HangWidgetGroupID == groupID && IsPendantOwned(list[i].Id))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static void ClearNewSkinAndDress(int skinId = 0, int ornamentId = 0, PendantInfo pendant = null, int tailPipeId = 0, int wingsId = 0)
    {
        // Each kind can be cleared in one request. A zero id or null pendant leaves that kind out
        // of the local update below.
        HttpRequestClearWardrobeNewObtain msg = new HttpRequestClearWardrobeNewObtain();
        msg.newSkins = skinId;
        msg.newOrnaments = ornamentId;
        msg.newPendants = pendant;
        msg.newWings = wingsId;
        msg.newTailPipes = tailPipeId;
        GameHttpManager.Inst.Send<HttpResponseBase>(msg, response =>
        {
            // Local arrays change only after the server responds, so a failed request leaves the
            // new flags as they were.
            if (skinId > 0)
            {
                ArrayUtility.Remove(ref GarderobeNewObtain.newSkins, skinId);
            }
            if (ornamentId > 0)
            {
                ArrayUtility.Remove(ref GarderobeNewObtain.newOrnaments, ornamentId);
            }
            if (tailPipeId > 0)
            {
                ArrayUtility.Remove(ref GarderobeNewObtain.newTailPipes, tailPipeId);
            }
            if (wingsId > 0)
            {
                ArrayUtility.Remove(ref GarderobeNewObtain.newWings, wingsId);
            }
            if (pendant != null)
            {
                // Matches on skillID and pendantID, and removes only the first matching entry
                // before stopping.
                foreach (var newPendant in GarderobeNewObtain.newPendants)
                {
                    if (newPendant.skillID == pendant.skillID && newPendant.pendantID == pendant.pendantID)
                    {
                        ArrayUtility.Remove(ref GarderobeNewObtain.newPendants, newPendant);
                        break;
                    }
                }
            }
            if (OnNewSkinAndDressInfoChanged != null)
            {
                OnNewSkinAndDressInfoChanged();
            }
        });
    }

    public static BubbleBoxMsgInfo GetMsgInfo(int id)
    {
        // A missing owned list is logged and treated as not found.
        if (PlayerInfo.bubbleBoxesOwned == null)
        {
            Debugger.LogError("LocalPlayerDatabase.PlayerInfo.bubbleBoxesOwned is null");
            return null;
        }
        foreach (var item in PlayerInfo.bubbleBoxesOwned)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public static bool CheckExistsUnreadMail()
    {
        if (MailParcel == null)
        {
            return false;
        }

        // Players below the mail unlock grade never see unread mail.
        if (PlayerInfo.publicInfo.grade < Settings.mailUnlockGrade)
        {
            return false;
        }

        MailInfo[] systemMails = MailParcel.systemParcel.mails;
        MailInfo[] privateMails = MailParcel.privateParcel.mails;

        // Private mail is checked only when the system result is 0. Only a final result of exactly
        // 1 means unread, so any other non-zero system result returns false without checking
        // private mail.
        int result = CheckNewMail(systemMails);
        if (result == 0)
        {
            result = CheckNewMail(privateMails);
        }

        return result == 1;
    }

    public static void OnHttpRandomStoreInfo(HttpResponseRandomStore msg)
    {
        // A response with no items is ignored and keeps the previous store.
        if (msg.items.Length > 0)
        {
            RandomStoreInfo = msg;
            OfflineManager.Inst.SaveOfflineObject("RandomStore", msg);

            // The previous refresh time is read from PlayerPrefs before the event fires and before
            // the new time is saved. Listeners can therefore compare localLastRefreshTime with the
            // new refreshTime. Int32.Parse throws if the stored value is not numeric.
            RandomStoreInfo.localLastRefreshTime = Int32.Parse(PlayerPrefs.GetString(LoginInfo.roleID + "_RandomStore", "0"));
            Invoke(OnRandomStoreUpdated);
            PlayerPrefs.SetString(LoginInfo.roleID + "_RandomStore", msg.refreshTime.ToString());
        }
    }

    static GameAsyncCallback Login(string openID, string openKey, PlatformID pfID, string fbID = "", VoidCallback onSuccess = null, VoidCallback onFailure = null, bool reportErrors = true)
    {
        HttpRequestLogin loginMsg = new HttpRequestLogin();
        loginMsg.openID = openID;
        loginMsg.openKey = openKey;
        loginMsg.pfID = (int)pfID;
        loginMsg.fbID = fbID;
        loginMsg.version = Application.version;
        loginMsg.sign = string.Empty;

        // Records the platform before the request is sent, so it is set even if the login fails.
        LoginPlatformID = pfID;

        GameAsyncSequence sequence = new GameAsyncSequence();
        // Steps run in order. The login response must be handled before player info, settings and
        // the grade summary are requested.
        sequence.Add(() => GameHttpManager.Inst.Send<HttpResponseLogin>(loginMsg, response =>
        {
            OnHttpLogin(response, openID);
        }, null, null, reportErrors));
        sequence.Add(() => RefreshPlayerInfo(null, null, reportErrors));
        // OnRefreshPlayerInfoComplete is the success callback of the settings refresh, so the
        // one-time login work runs only after settings arrive.
        sequence.Add(() => RefreshSettings(OnRefreshPlayerInfoComplete, null, reportErrors));
        sequence.Add(() =>
        {
            int lastReceiveGradeSummaryTime = GetPrefValueInt(LAST_RECEIVE_GRADE_SUMMARY_TIME_KEY);

            if (!OfflineManager.Inst.IsOffline)
            {
                // The grade summary is fetched when it was never received (stored value 0) or when
                // a month boundary lies between the last receipt and now, and only while online.
                if (lastReceiveGradeSummaryTime == 0 || UtcTimeStamp.IsCrossMonth(lastReceiveGradeSummaryTime, UtcTimeStamp.Now))
                {
                    return RefreshGradeSummary(null, reportErrors);
                }
            }

            // Returns null instead of a request when no summary is due.
            return null;
        });
        // Marks the local login state before onSuccess runs. onFailure runs if the sequence fails.
        return sequence.Run(() =>
        {
            OfflineManager.Inst.SetLocalLoginState();

            if (onSuccess != null)
            {
                onSuccess();
            }
        }, () =>
        {
            if (onFailure != null)
            {
                onFailure();
            }
        });
    }

    static void OnRefreshPlayerInfoComplete()
    {
        // IsLogined guards this block, so the audio permission and the LOGIN event happen only
        // once even if settings are refreshed again.
        if (!IsLogined)
        {
            PermissionListener.Instance.SetAudioPermissionGranted(true);
            ReportEvent(GameMessages.Event.LOGIN, LoginInfo.roleID.ToString(), string.Empty);
            IsLogined = true;
        }
    }

    public static void RegisterNotifications()
    {
        // The null check is part of the loop condition, so a missing notifications array schedules
        // nothing.
        for (int i = 0; Settings.notifications != null && i < Settings.notifications.Length; i++)
        {
            NotificationInfo info = Settings.notifications[i];

            DateTime time;

            // A full date-and-time value is tried first. On success it is scheduled once, with no
            // repeat, and only if still in the future.
            if (UtcTimeStamp.TryParseDateTime(info.time, out time, "yyyy.M.d HH:mm::ss") == false)
            {
                if (UtcTimeStamp.TryParseDateTime(info.time, out time, "HH:mm::ss") == false)
                {
                    Debugger.LogError("RegisterNotifications Wrong time format " + info.ToString());
                    continue;
                }

                // A time-only value that is still ahead is scheduled directly, with its repeat
                // interval.
                if (time > UtcTimeStamp.NowDateTime)
                {
                    UnityLocalNotification.Instance.SendNotification(info.id, (int)(time - UtcTimeStamp.NowDateTime).TotalSeconds, info.title, info.message, info.repeatInteval);
                    continue;
                }

                // A past time-only entry without a positive repeat interval is dropped.
                if (info.repeatInteval <= 0)
                {
                    continue;
                }

                // Moves a past time forward by whole repeat intervals to the next future
                // occurrence. For example, 100 seconds in the past with a 60-second repeat gives
                // ceil(1.67)=2, so 120 seconds are added and it fires in 20 seconds.
                int numToAdd = (int)Mathf.Ceil((float)(UtcTimeStamp.NowDateTime - time).TotalSeconds / info.repeatInteval);
                time = time.AddSeconds(numToAdd * info.repeatInteval);
                UnityLocalNotification.Instance.SendNotification(info.id, (int)(time - UtcTimeStamp.NowDateTime).TotalSeconds, info.title, info.message, info.repeatInteval);
                continue;
            }

            if (time > UtcTimeStamp.NowDateTime)
            {
                UnityLocalNotification.Instance.SendNotification(info.id, (int)(time - UtcTimeStamp.NowDateTime).TotalSeconds, info.title, info.message, 0);
            }
        }
    }

    public static void AcquireLocalArea(VoidCallback onSuccess = null)
    {
        // Each call adds one more handler, and none is removed here. Every later country-code
        // result runs all handlers added so far.
        AndroidSDKAdapter.OnCountryCodeResult += delegate (string arg)
        {
            HttpRequestSaveIpAndArea msg = new HttpRequestSaveIpAndArea();
            msg.IP = PlayerInfo.publicInfo.ip;
            msg.area = arg; // NOTICE 暂时没有保存城镇信息
            CountryCode = arg;
            // The area is sent without waiting for a reply. onSuccess runs right after sending,
            // not after the server answers.
            GameHttpManager.Inst.SendNoWait<HttpResponseBase>(msg);
            if (onSuccess != null)
            {
                onSuccess();
            }
        };
        AndroidSDKAdapter.Instance.GetCountryCode();
        return;
    }

    static void OnAcquireLocalAreaComplete(RegionInfoSimply regionInfoSimply)
    {
        string area = regionInfoSimply.region;

        // An empty region leaves the stored area unchanged and sends nothing.
        if (!string.IsNullOrEmpty(area))
        {
            // Strips the localized province and city words from the region name before it is
            // stored and sent.
            if (area.Contains(Localization.Province))
            {
                area = area.Replace(Localization.Province, string.Empty);
            }

            if (area.Contains(Localization.City))
            {
                area = area.Replace(Localization.City, string.Empty);
            }

            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("OnAcquireLocalAreaComplete " + regionInfoSimply.ToString());
            }

            PlayerInfo.publicInfo.area = area;

            HttpRequestSaveIpAndArea msg = new HttpRequestSaveIpAndArea();
            msg.IP = PlayerInfo.publicInfo.ip;
            msg.area = PlayerInfo.publicInfo.area;
            msg.cityID = regionInfoSimply.cityID;
            msg.provinceID = regionInfoSimply.provinceID;

            GameHttpManager.Inst.SendNoWait<HttpResponseBase>(msg);
        }
    }

    static void AddLocalOwnedSkin(int skinID, int expiredTimeStamp)
    {
        GameMessages.SkinInfo info = new GameMessages.SkinInfo();
        info.skinID = skinID;
        info.expiredTimeStamp = expiredTimeStamp;
        // Adds a new entry without checking for an existing one, then notifies listeners.
        ArrayUtility.Add(ref PlayerInfo.skinsOwned, info);

        Invoke(OnPlayerInfoChanged);
    }

    public static void ChangeLocalUsingSkin(int skinID)
    {
        // An id the player does not own leaves currentSkin unchanged, but OnPlayerInfoChanged
        // still fires.
        for (int i = 0; i < PlayerInfo.skinsOwned.Length; ++i)
        {
            if (PlayerInfo.skinsOwned[i].skinID == skinID)
            {
                PlayerInfo.currentSkin = PlayerInfo.skinsOwned[i];
                break;
            }
        }

        Invoke(OnPlayerInfoChanged);
    }

    static void ChangeLocalCurrency(int amountCoin, int amountDiamond)
    {
        // The amounts are deltas, so negative values spend currency.
        PlayerInfo.gold += amountCoin;
        PlayerInfo.diamonds += amountDiamond;

        Invoke(OnPlayerInfoChanged);
    }

    static List<HistoryAccount> GetHistoryAccounts()
    {
        List<HistoryAccount> results = new List<HistoryAccount>();

        string combineString = PlayerPrefs.GetString("HistoryAccounts");
        if (string.IsNullOrEmpty(combineString))
        {
            return results;
        }

        bool isThereFacebookAccount = false;

        // Records are newline-separated, with fields of name, login key and platform name
        // separated by tabs. A line without exactly three fields is skipped, and Enum.Parse throws
        // on an unknown platform name.
        string[] accountStrings = combineString.Split('\n');
        foreach (string accountString in accountStrings)
        {
            string[] splitedStrings = accountString.Split('\t');
            if (splitedStrings.Length != 3)
            {
                // 记录的账号字符串出错
                continue;
            }

            HistoryAccount account = new HistoryAccount();
            account.accountName = splitedStrings[0];
            account.loginKey = splitedStrings[1];
            account.pfID = (PlatformID)Enum.Parse(typeof(PlatformID), splitedStrings[2]);
            // Only the first Facebook record is kept; later ones are skipped.
            if (account.pfID == PlatformID.Facebook)
            {
                if (isThereFacebookAccount)
                {
                    continue;
                }

                isThereFacebookAccount = true;
            }
            results.Add(account);
        }

        return results;
    }

    static void UpdateHistoryAccounts(string accountName, string loginKey, PlatformID pfID)
    {
        for (int i = 0; i < HistoryAccounts.Count; ++i)
        {
            // Removes at most one older record: the same account name, or any Facebook record when
            // the new account is Facebook. The new record then goes to the front, so the list is
            // most recent first.
            if (HistoryAccounts[i].accountName == accountName
                || (pfID == PlatformID.Facebook && HistoryAccounts[i].pfID == PlatformID.Facebook))
            {
                HistoryAccounts.RemoveAt(i);
                break;
            }
        }

        HistoryAccount account = new HistoryAccount();
        account.accountName = accountName;
        account.loginKey = loginKey;
        account.pfID = pfID;
        HistoryAccounts.Insert(0, account);

        SaveHistoryAccounts();
    }

    static LastLoginInfo GetLastLoginInfo(string openID)
    {
        string combineString = PlayerPrefs.GetString("LastLoginInfo_" + openID);

        if (string.IsNullOrEmpty(combineString))
        {
            return null;
        }

        // Expects sign, server time stamp and local time stamp in the tab-separated layout written
        // by SaveLastLoginInfo. Missing or non-numeric fields return null.
        string[] elements = combineString.Split('\t');
        if (elements.Length < 3)
        {
            // 记录的登录信息出错
            return null;
        }

        LastLoginInfo lastLoginInfo = new LastLoginInfo();
        lastLoginInfo.sign = elements[0];

        if (!Int32.TryParse(elements[1], out lastLoginInfo.timeStamp))
        {
            // 记录的登录信息出错
            return null;
        }

        if (!Int32.TryParse(elements[2], out lastLoginInfo.localTimeStamp))
        {
            // 记录的登录信息出错
            return null;
        }

        // A record whose local time stamp is more than 172800 behind the local clock is treated as
        // absent. For example, a value saved at 1000 is rejected once LocalNow exceeds 173800.
        if (UtcTimeStamp.LocalNow() - lastLoginInfo.localTimeStamp > 172800)
        {
            return null;
        }

        return lastLoginInfo;
    }

    static void SaveLastLoginInfo(string openID, int lastLoginTimeStamp, string sign)
    {
        // The local clock is stored alongside the server time stamp, so the age check above can
        // use the device time.
        string combineString = string.Format("{0}\t{1}\t{2}", sign, lastLoginTimeStamp, UtcTimeStamp.LocalNow());
        PlayerPrefs.SetString("LastLoginInfo_" + openID, combineString);
        // Saves immediately so the record survives an abrupt exit.
        PlayerPrefs.Save();
    }

    static void DeleteLastLoginInfo(string openID)
    {
        PlayerPrefs.DeleteKey("LastLoginInfo_" + openID);
        PlayerPrefs.Save();
    }

    public static void RefreshBoxList(VoidCallback onSuccess = null)
    {
        // The box list is replaced and OnBoxInfoChanged fires inside the response handler.
        // onSuccess is passed through to Send.
        GameHttpManager.Inst.Send<HttpResponseBoxList>(new HttpRequestBoxList(), response =>
        {
            BoxListInfo = response;
            Invoke(OnBoxInfoChanged);
        }, onSuccess);
    }

    public static void RefreshDailyMedalInfo(VoidCallback onSuccess = null)
    {
        // Uses SendNoWait, unlike RefreshBoxList; the medal info is replaced before
        // OnDailyMedalChanged fires.
        GameHttpManager.Inst.SendNoWait<HttpResponseDailyMedalAward>(new HttpRequestDailyMedalAward(), response =>
        {
            DailyMedalsInfo = response;
            Invoke(OnDailyMedalChanged);
            UnityEngine.Debug.Log("RefreshDailyMedalInfo");
        }, onSuccess);
    }

    public static void RefreshUnionMembers(VoidCallback onSuccess = null)
    {
        GameHttpManager.Inst.SendNoWait(new HttpRequestUnionMemberRoleIDs(), (HttpResponseUnionMemberRoleIDs response) =>
        {
            // A null roleIDs keeps the previous member list. Otherwise the list is replaced
            // wholesale.
            if (response.roleIDs != null)
            {
                UnionMemberRoleIDList.Clear();
                UnionMemberRoleIDList.AddRange(response.roleIDs);
            }
        }, onSuccess);
    }

    public static bool IsNpc(uint id)
    {
        // Ids up to and including 1000000 count as NPCs; 1000001 and above do not.
        if (id <= 1000000)
            return true;
        return false;
    }
}
