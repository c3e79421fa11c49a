/*
 * Holds client-side game state helpers built on top of LocalPlayerDatabase, LocalResources and
 * UtcTimeStamp: quality colours and fixed item IDs, identity and union checks for the local
 * player, and rules deciding whether a module, popup or red point should appear. Several popups
 * keep their "last shown" timestamp in player prefs under private keys, so each check pairs with a
 * save or clear method that writes the same key. Static state (LastUnionID,
 * HadShowedFirstRechargeBag) lives for the session and is reset by Clear. Extension methods read
 * and write the reservedParams arrays by enum index and compute derived values such as union match
 * scores, charm and discounted box cost. Two methods wrap HTTP requests for red point module data.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using System;

/// <summary>
/// 客户端本地数据管理类，存储客户端获取的服务器数据；存储于上一层级的数据
/// </summary>
public static class LocalDataCenter
{
    #region Color 装备品质颜色定义

    /// <summary>
    /// Each channel is a byte value divided by 255 so Unity's Color receives components in the 0 to
    /// 1 range; GetColor selects among these four.
    /// </summary>
    public static readonly Color QUALITY_COLOR_GREEN = new Color(0x60 / 255f, 0x9c / 255f, 0x06 / 255f);  // 绿色品质 - 普通
    public static readonly Color QUALITY_COLOR_BLUE = new Color(0x09 / 255f, 0x77 / 255f, 0xac / 255f);    // 蓝色品质 - 稀有
    public static readonly Color QUALITY_COLOR_PURPLE = new Color(0x7c / 255f, 0x11 / 255f, 0xbf / 255f);  // 紫色品质 - 史诗
    public static readonly Color QUALITY_COLOR_ORANGE = new Color(0xdc / 255f, 0x3f / 255f, 0x0a / 255f);  // 橙色品质 - 传说

    #endregion

    #region Ticket 续费券道具ID

    public static readonly int RENEW_TICKET_GREEN_7_ID = 4061;      // 通用-7天续费券
    public static readonly int RENEW_TICKET_GREEN_30_ID = 4062;     // 通用-30天续费券
    public static readonly int RENEW_TICKET_PURPLE_7_ID = 4063;     // 紫色-7天续费券
    public static readonly int RENEW_TICKET_PURPLE_30_ID = 4064;    // 紫色-30天续费券
    public static readonly int RENEW_TICKET_ORANGE_7_ID = 4065;     // 橙色-7天续费券
    public static readonly int RENEW_TICKET_ORANGE_30_ID = 4066;    // 橙色-30天续费券

    #endregion

    #region 幸运玩偶

    /// <summary>
    /// Used as a player-pref key prefix: the pendant ID is appended, so pendant 12 is tracked under
    /// "NewArrivaPendants12", and NeedShowNewArrivalPendant treats a stored value of 1 as already
    /// seen.
    /// </summary>
    public const string NEW_ARRIVAL_PENDANTS = "NewArrivaPendants";
    public static readonly int LuckyToySkinDrawUpProbability = 3;   // 玩偶抽取皮肤概率（UP）3%
    public static readonly int LuckyToySkinDrawDownProbability = 10;   // 玩偶抽取皮肤概率（Down）10%
    public static readonly int LuckyToyPendantDrawDownProbability = 10;   // 玩偶抽取挂饰概率（Down）10%

    #endregion

    /// <summary>
    /// 根据品质ID获取对应的颜色
    /// </summary>
    /// <param name="quality">品质ID（0-普通，1-稀有，2-史诗，3-传说）</param>
    /// <returns>品质对应的颜色，默认返回绿色</returns>
    public static Color GetColor(int quality)
    {
        switch (quality)
        {
            case 0: return QUALITY_COLOR_GREEN;     // 绿色 - 普通
            case 1: return QUALITY_COLOR_BLUE;      // 蓝色 - 稀有
            case 2: return QUALITY_COLOR_PURPLE;    // 紫色 - 史诗
            case 3: return QUALITY_COLOR_ORANGE;    // 橙色 - 传说
            default: return QUALITY_COLOR_GREEN;        // 默认绿色
        }
    }

    public static uint MyRoleID
    {
        // Falls back to 0 when no login info exists yet, so callers comparing against real role
        // IDs get no match.
        get { return LocalPlayerDatabase.LoginInfo != null ? LocalPlayerDatabase.LoginInfo.roleID : 0; }
    }

    public static bool GradeUnlocked
    {
        // Only PlayerInfo is null-checked; the player's current level must reach the configured
        // gradeUnlockLevel.
        get { return LocalPlayerDatabase.PlayerInfo != null && LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.gradeUnlockLevel; }
    }

    public static GameMessages.HeadInfo MyHeadInfo
    {
        get
        {
            // PlayerInfo and LoginInfo must both be set before this getter is used; a new HeadInfo
            // is built on every access.
            var playerInfo = LocalPlayerDatabase.PlayerInfo;
            var headInfo = new GameMessages.HeadInfo
            {
                curHeadBox = playerInfo.publicInfo.curHeadBox,
                icon = playerInfo.publicInfo.icon,
                name = playerInfo.publicInfo.name,
                roleID = LocalPlayerDatabase.LoginInfo.roleID,
                sex = playerInfo.publicInfo.sex,
                vipExpireTime = playerInfo.publicInfo.vipExpireTime,
                reservedParams = new int[playerInfo.publicInfo.reservedParams.Length]
            };
            // Copies element by element into the freshly allocated array, so changes to the
            // returned HeadInfo's reservedParams do not reach the player's public info.
            for (int i = 0; i < playerInfo.publicInfo.reservedParams.Length; i++)
            {
                headInfo.reservedParams[i] = playerInfo.publicInfo.reservedParams[i];
            }
            return headInfo;
        }
    }

    /// <summary>
    /// Shared with SaveLastAutoPopupGradeInfoTime, which stores the current timestamp that this
    /// check reads back.
    /// </summary>
    static readonly string KEY_LAST_AUTO_POPUP_GRADEINFO = "Grade_AutoPopupGradeInfoUIKey";

    public static bool NeedAutoPopupGradeInfoUI
    {
        get
        {
            if (!GradeUnlocked) return false;

            // Skipped only when both conditions hold: a best grade of 10 or lower and the
            // new-player setting on.
            if (LocalPlayerDatabase.PlayerInfo.bestGrade <= 10 && LocalPlayerDatabase.Settings.isNewPlayer)   // 展示过默认对话或玩到了11级以上
                return false;

            int nextMonthTime = UtcTimeStamp.NextMonthTimeStampUnix;
            // Fractional days left until the next month boundary; e.g. with autoPopupSeasonDays 3
            // and 2.5 days left the check continues, while 4 days left or a non-positive value
            // returns false.
            float days = (nextMonthTime - UtcTimeStamp.Now) * 1f / UtcTimeStamp.DAYSECOND;
            if (days >= LocalPlayerDatabase.Settings.autoPopupSeasonDays || days <= 0) return false;       // 如果距离赛季结束超过配置时间，则不展示

            int lastTimeStamp = LocalPlayerDatabase.GetPrefValueInt(KEY_LAST_AUTO_POPUP_GRADEINFO);
            // A stored value of 0 counts as never shown; otherwise the popup is due again once
            // UtcTimeStamp.IsCrossDay reports a day change since the saved time.
            if (lastTimeStamp == 0 || UtcTimeStamp.IsCrossDay(lastTimeStamp, UtcTimeStamp.Now, 1))
                return true;
            else
                return false;
        }
    }
    /// <summary>
    /// 有没有应该展示的挂件
    /// </summary>
    public static bool NeedShowNewArrivalPendant
    {
        get
        {
            // An empty or null list means nothing to show.
            List<int> pendants = LocalPlayerDatabase.GetNewArrivalPendants(2);

            if (pendants == null || pendants.Count <= 0)
            {
                return false;
            }

            bool result = false;
            // The loop does not stop at the first hit, but the result is simply true if any listed
            // pendant lacks the "seen" value 1.
            for (int i = 0; i < pendants.Count; i++)
            {
                if (LocalPlayerDatabase.GetPrefValueInt(NEW_ARRIVAL_PENDANTS + pendants[i].ToString(), 0) != 1)
                {
                    result = true;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// 判读当前玩家展示状态是否为指定状态
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    public static bool TestAccountShowStatusFlag(GameMessages.AccountShowStatus status)
    {
        // Bitwise test against the settings mask: with accountShowStatus 5 (binary 101), a status
        // whose value is 4 gives true and one whose value is 2 gives false.
        return (LocalPlayerDatabase.Settings.accountShowStatus & (int)status) == 0 ? false : true;
    }

    public static bool IsPlayerTourist { get { return LocalPlayerDatabase.LoginPlatformID == GameMessages.PlatformID.Tourist; } }

    public static bool IsMyRoleID(uint roleID)
    {
        return LocalPlayerDatabase.LoginInfo != null && LocalPlayerDatabase.LoginInfo.roleID == roleID;
    }

    public static bool IsInMyUnion(uint roleID)
    {
        var playerInfo = LocalPlayerDatabase.PlayerInfo;
        // Besides needing a current union, NPC role IDs are excluded and the ID must be in the
        // cached member list, which TryRefreshUnionMemberRoleIDs and ClearUnionMemberRoleIDs
        // maintain.
        return playerInfo != null && playerInfo.curUnionID > 0 && !LocalPlayerDatabase.IsNpc(roleID) && LocalPlayerDatabase.UnionMemberRoleIDList.Contains(roleID);
    }

    public static bool IsMyUnion(int unionID)
    {
        var playerInfo = LocalPlayerDatabase.PlayerInfo;
        // A union ID of 0 never matches, because the player must have a non-zero current union.
        return playerInfo != null && playerInfo.curUnionID != 0 && playerInfo.curUnionID == unionID;
    }

    public static bool IsMyUnion(this GameMessages.UnionBaseInfo info)
    {
        return IsMyUnion(info.unionID);
    }

    public static float GetRealCostDiamond(this BoxInfo info)
    {
        // The cost is halved while the box activity window is running; e.g. 25 diamonds becomes
        // 12.5, which is why the result is a float.
        return info.OpenCostDiamond * (LocalPlayerDatabase.IsDuringActivity(LocalPlayerDatabase.Settings.boxTime) ? 0.5f : 1f);
    }
    public static bool InUnion { get { return LocalPlayerDatabase.PlayerInfo != null && LocalPlayerDatabase.PlayerInfo.curUnionID > 0; } }

    public static bool CanWitness(int playMode)
    {
        // The int is cast straight to GamePlayMode, so any value other than NONE or INFINITE,
        // including unlisted ones, returns true.
        switch ((GamePlayMode)playMode)
        {
            case GamePlayMode.NONE:
            case GamePlayMode.INFINITE:
                return false;
            default:
                return true;
        }
    }

    static readonly string KEY_UNION_PIECE_REDPOINT = "Union_Piece_RedPoint";
    public static bool CheckUnionPieceRedPoint()
    {
        // Requires a union, an existing ModuleStatusTip instance and a server red point for
        // UNION_DONATE before the local daily check applies.
        if (InUnion && ModuleStatusTip.Inst != null && ModuleStatusTip.Inst.GetRedPoint(GameMessages.ModuleType.UNION_DONATE, 0))
        {
            int lastTime = LocalPlayerDatabase.GetPrefValueInt(KEY_UNION_PIECE_REDPOINT);
            // ClearUnionPieceRedPoint stores the current time under this key, so the red point
            // stays hidden until the next day change.
            return UtcTimeStamp.IsCrossDay(lastTime, UtcTimeStamp.Now, 1);
        }
        return false;
    }

    public static bool IsModuleOpen(this ResourcePrefabInfo info)
    {
        // Uses the default moduleID of 0, so prefab info can never target a specific timed or
        // exchange task entry.
        return IsModuleOpen(info.ModuleType);
    }

    public static bool IsModuleOpen(this GameMessages.OpenModuleType openModuleType, int moduleID = 0)
    {
        var settings = LocalPlayerDatabase.Settings;
        // Types not listed fall to the default and count as open; moduleID is read only by the
        // TimeLimitedTask and ExchangeTask cases.
        switch (openModuleType)
        {
            case GameMessages.OpenModuleType.SpringActivity:
            case GameMessages.OpenModuleType.DailyCollectWord:
                return LocalPlayerDatabase.IsDuringActivity(settings.collectActivityTime);
            case GameMessages.OpenModuleType.LuckyToy:
            case GameMessages.OpenModuleType.RandomStore:
            case GameMessages.OpenModuleType.LoginAward:
            case GameMessages.OpenModuleType.Share:
            case GameMessages.OpenModuleType.Box:
            case GameMessages.OpenModuleType.GradeReward:
            case GameMessages.OpenModuleType.HangWidgetGift:
            case GameMessages.OpenModuleType.DirectionalGift:
            case GameMessages.OpenModuleType.MoreGameMode:
                return true;
            case GameMessages.OpenModuleType.FirstCharge:
                // Hidden when firstChargeStatus is 2 or 5; every other status keeps the entry
                // visible.
                return LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 2 &&
                       LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 5; //领完第二次后消失
            case GameMessages.OpenModuleType.BoxActivity:
                // Both bounds are exclusive, so the activity is closed at exactly its start or end
                // second.
                return settings.boxActivityStartTime < UtcTimeStamp.Now &&
                    UtcTimeStamp.Now < settings.boxActivityEndTime;
            case GameMessages.OpenModuleType.Carnival:
                return LocalPlayerDatabase.IsDuringActivity(settings.turnTableTime);
            case GameMessages.OpenModuleType.SkinActivityDown:
                return LocalPlayerDatabase.IsDuringActivity(settings.downFrameTime);
            case GameMessages.OpenModuleType.SkinActivityUp:
                return LocalPlayerDatabase.IsDuringActivity(settings.upFrameTime);
            case GameMessages.OpenModuleType.WishingTree:
                return LocalPlayerDatabase.IsDuringActivity(settings.wishingtreeTime) || LocalPlayerDatabase.IsDuringActivity(settings.wishingtreeAwardTime);
            case GameMessages.OpenModuleType.CumulationRecharge:
                return LocalPlayerDatabase.IsDuringActivity(settings.cumulationRechargeTime);
            case GameMessages.OpenModuleType.MicroPayment:
                return LocalPlayerDatabase.IsDuringActivity(settings.microPaymentTime);
            case GameMessages.OpenModuleType.DogTribute:
                return LocalPlayerDatabase.IsDuringActivity(settings.dogTributeTime);
            case GameMessages.OpenModuleType.DogAward:
                return LocalPlayerDatabase.IsDuringActivity(settings.dogRewardTime);
            case GameMessages.OpenModuleType.UnionMatch:
                // Players already in a union see union match regardless of grade; others need the
                // configured unlock grade.
                return InUnion || LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.unionMatchUnlockGrade;
            case GameMessages.OpenModuleType.GroupBuy:
                return LocalPlayerDatabase.IsDuringActivity(settings.groupBuyTime);
            case GameMessages.OpenModuleType.GoldTree:
                return LocalPlayerDatabase.IsDuringActivity(settings.goldTreeTime);
            case GameMessages.OpenModuleType.WeekMonthCard:
                return LocalPlayerDatabase.IsDuringActivity(settings.weekMonthTime);
            case GameMessages.OpenModuleType.Union:
            case GameMessages.OpenModuleType.CreateUnionSystem:
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.unionUnlockGrade;
            case GameMessages.OpenModuleType.Teamplay:
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.teamplayUnlockGrade;
            case GameMessages.OpenModuleType.TeamplayIntro:
                // Behaves like Teamplay but also turns off once TeamplayStartButton reports that
                // the intro popup has been shown.
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.teamplayUnlockGrade && !TeamplayStartButton.IntroPopupShowed();
            case GameMessages.OpenModuleType.MessRooms:
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.messUnlockGrade;
            case GameMessages.OpenModuleType.SkillMessRoom:
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.skillMessUnlockGrade;
            case GameMessages.OpenModuleType.SingleArenaEnter:
            case GameMessages.OpenModuleType.SingleArena:
                return LocalPlayerDatabase.PlayerInfo.bestGrade >= settings.singleArenaUnlockGrade;
            case GameMessages.OpenModuleType.TimeLimitedTask:
                {
                    GameMessages.ActivityTime[] tasks = settings.timeLimitedTaskTime;
                    // The first entry whose moduleID matches decides via its own time window; if
                    // no entry matches, the module is closed.
                    for (int i = 0; i < tasks.Length; i++)
                    {
                        if (tasks[i].moduleID == moduleID)
                        {
                            return LocalPlayerDatabase.IsDuringActivity(tasks[i]);
                        }
                    }
                    return false;
                }
            case OpenModuleType.ExchangeTask:
                {
                    GameMessages.ActivityTime[] tasks = settings.exchangeTaskTime;
                    // Same lookup as TimeLimitedTask, but over the exchange task schedule.
                    for (int i = 0; i < tasks.Length; i++)
                    {
                        if (tasks[i].moduleID == moduleID)
                        {
                            return LocalPlayerDatabase.IsDuringActivity(tasks[i]);
                        }
                    }
                    return false;
                }
            case OpenModuleType.DiamondShoot:
                return LocalPlayerDatabase.IsDuringActivity(settings.diamondShootTime);
            case OpenModuleType.IOSRechargeFeedback:
                return false;
            case OpenModuleType.BackFlowActivity:
                return true;
            case OpenModuleType.Cloth:
                return ClothManager.IsClothOpen();
            case OpenModuleType.DoubleSevenDayActivity:
                return LocalPlayerDatabase.IsDuringActivity(settings.doubleSevenDayActivityTime);
            default:
                return true;
        }
    }

    public static int TotalScore(this GameMessages.UnionMatchKnockoutDetail info)
    {
        int score = 0;
        // First place scores 5, second 3, anything else 0; ranks {1, 2, 4} give 8.
        foreach (var r in info.rank)
            score += (r == 1 ? 5 : (r == 2 ? 3 : 0));
        return score;
    }

    public static bool HasSupportTimes(this GameMessages.HttpResponseUnionMatchGambleRecord records)
    {
        // True while the used support count is below the allowed total.
        return records.supportedCount < records.totalSupportCount;
    }

    public static string GetLuckyThemeItemName(int luckyToyID)
    {
        return string.Empty;
    }

    public static int GetParam(this GameMessages.PlayerPublicInfo info, GameMessages.PublicParamType type)
    {
        int param = 0;
        // The enum value is used directly as the array index.
        int index = (int)type;
        if (info != null && info.reservedParams != null
            && info.reservedParams.Length > index)
        {
            param = info.reservedParams[index];
        }

        // MALLEABLE is floored at 1 even when the array is missing or too short, so callers never
        // see 0 for it; the HeadInfo overload below has no such floor.
        if (type == PublicParamType.MALLEABLE)
            param = Mathf.Max(param, 1);

        return param;
    }

    public static int GetParam(this GameMessages.HeadInfo info, GameMessages.PublicParamType type)
    {
        int index = (int)type;
        // Null info, a null array or an index past the end all yield 0.
        if (info != null && info.reservedParams != null
            && info.reservedParams.Length > index)
        {
            return info.reservedParams[index];
        }
        return 0;
    }

    public static int GetCharmValue(int itemID)
    {
        // The drop item's Type picks which cosmetic table to search with its TypeId; Cloth and
        // Skin share the skin table.
        var item = LocalResources.DropItemTable.Get(itemID);
        switch (item.Type)
        {
            case DropItemType.Cloth:
            case DropItemType.Skin:
                {
                    var skinInfo = LocalResources.SkinTable.Get(item.TypeId);
                    if (skinInfo != null)
                        return skinInfo.Charm;
                }
                break;
            case DropItemType.Decoration:
                {
                    var decorationInfo = LocalResources.DecorationTable.Get(item.TypeId);
                    if (decorationInfo != null)
                        return decorationInfo.Charm;
                }
                break;
            case DropItemType.Wings:
                {
                    var wingsInfo = LocalResources.m_WingsTable.Get(item.TypeId);
                    if (wingsInfo != null)
                        return wingsInfo.Charm;
                }
                break;
            case DropItemType.TailPipe:
                {
                    var tailPipeInfo = LocalResources.m_TailPipeTable.Get(item.TypeId);
                    if (tailPipeInfo != null)
                        return tailPipeInfo.Charm;
                }
                break;
            case DropItemType.HangWidget:
                {
                    var hangWidgetInfo = LocalResources.HangWidgetTable.Get(item.TypeId);
                    if (hangWidgetInfo != null)
                        return hangWidgetInfo.Charm;
                }
                break;
            case DropItemType.IconBox:
                {
                    var headBoxInfo = LocalResources.m_HeadBoxTable.Get(item.TypeId);
                    if (headBoxInfo != null)
                        return headBoxInfo.Charm;
                }
                break;
            case DropItemType.BubbleBox:
                {
                    var bubbleInfo = LocalResources.BubbleBoxTable.Get(item.TypeId);
                    if (bubbleInfo != null)
                        return bubbleInfo.Charm;
                }
                break;
        }
        // Reached for any unlisted item type or when the matching table has no row, so such items
        // contribute 0 charm.
        return 0;
    }

    public static void SetParam(this GameMessages.PlayerPublicInfo info, GameMessages.PublicParamType type, int param)
    {
        // Writes nothing when info, the array or the index is unavailable; the array is not grown.
        int index = (int)type;
        if (info != null && info.reservedParams != null
            && info.reservedParams.Length > index)
        {
            info.reservedParams[index] = param;
        }
    }


    public static void SaveLastAutoPopupGradeInfoTime()
    {
        // Marks the grade info popup as shown now, which stops NeedAutoPopupGradeInfoUI until the
        // next day change.
        LocalPlayerDatabase.SetPrefValue(KEY_LAST_AUTO_POPUP_GRADEINFO, UtcTimeStamp.Now);
    }

    public static void ClearUnionPieceRedPoint()
    {
        // Saving the time first suppresses CheckUnionPieceRedPoint locally for the day; the module
        // status is also cleared if the tip instance exists.
        LocalPlayerDatabase.SetPrefValue(KEY_UNION_PIECE_REDPOINT, UtcTimeStamp.Now);
        if (ModuleStatusTip.Inst != null) { ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.UNION_DONATE); }
    }

    /// <summary>
    /// Union ID last seen by TryRefreshUnionMemberRoleIDs; a change from this value is what
    /// triggers a member refresh.
    /// </summary>
    static int LastUnionID = 0;

    public static void Clear()
    {
        // Resetting to 0 means that, if the player is in a union, the next
        // TryRefreshUnionMemberRoleIDs sees a change and may reload members.
        LastUnionID = 0;
        HadShowedFirstRechargeBag = false;
        if (RedPacketContext.Inst != null)
            RedPacketContext.Inst.Reset();
        if (DressLevelManager.Inst != null)
            DressLevelManager.Inst.Reset();
    }

    public static void TryRefreshUnionMemberRoleIDs()
    {
        var playerInfo = LocalPlayerDatabase.PlayerInfo;
        // Acts only when the union ID differs from the last seen one, so repeated calls in the
        // same union do nothing.
        if (playerInfo == null || playerInfo.curUnionID == LastUnionID) return;

        LastUnionID = playerInfo.curUnionID;

        // Members are requested only when in a union and the cached list is empty; a non-empty
        // list from earlier is kept.
        if (playerInfo.curUnionID > 0 && LocalPlayerDatabase.UnionMemberRoleIDList.Count == 0)
        {
            LocalPlayerDatabase.RefreshUnionMembers(null);
        }
    }

    public static void ClearUnion()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            // Listeners on OnUnionChanged are notified after the ID is zeroed, so they already see
            // the player without a union.
            LocalPlayerDatabase.PlayerInfo.curUnionID = 0;

            if (LocalPlayerDatabase.OnUnionChanged != null) LocalPlayerDatabase.OnUnionChanged();
        }

        // The member list is cleared even when PlayerInfo is null; LastUnionID is left as is.
        ClearUnionMemberRoleIDs();
    }

    public static void ClearUnionMemberRoleIDs()
    {
        LocalPlayerDatabase.UnionMemberRoleIDList.Clear();
    }

    /// <summary>
    /// Session flag limiting the lobby first-recharge page to one showing; Clear resets it.
    /// </summary>
    public static bool HadShowedFirstRechargeBag = false;
    static readonly string KEY_FIRST_RECHARGE_SHOW_7_DAYS = "FirstRechargeShow7days";

    /// <summary>
    /// Every path invokes OnFinish exactly once, either immediately or through OnCloseOnce of the
    /// popup or page it opens, so callers can chain lobby popups on it.
    /// </summary>
    public static void TryShowFirstRechargeUI(Delegates.VoidCallback OnFinish)
    {
        // Only statuses 0 and 3 go further; any other status finishes at once.
        if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 0      //首充大礼包未领取，首次领取所有档位，之后可领取第二档位
            && LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 3)  //限时首充任然弹出
        {
            OnFinish();
            return;
        }

        var firstRechargeGift = LocalPlayerDatabase.FirstRechargeGift;
        // An open directional first-recharge gift takes priority and skips the grade and
        // once-per-session checks below.
        if (LocalPlayerDatabase.IsDirectionalGiftOpening(firstRechargeGift))
        {
            LocalPlayerDatabase.ShowDirectionalGift(DirectionalGiftEnum.FirstRecharge);     //直邮打开弹窗
            UILobby.Current.CurrentPopup().OnCloseOnce = OnFinish;
            return;
        }
        if (LocalPlayerDatabase.PlayerInfo.bestGrade < LocalPlayerDatabase.Settings.firstRechargeTipsGrade || HadShowedFirstRechargeBag)
        {
            OnFinish();
            return;
        }

        int now = UtcTimeStamp.Now;

        // Passing now as the default detects a missing key: if the stored value equals now it is
        // treated as the first showing and saved, starting the seven-day window.
        int firstShowTime = LocalPlayerDatabase.GetPrefValueInt(KEY_FIRST_RECHARGE_SHOW_7_DAYS, now);
        if (firstShowTime == now)
        {
            LocalPlayerDatabase.SetPrefValue(KEY_FIRST_RECHARGE_SHOW_7_DAYS, now);
        }

        // Shown only within seven days of that first showing; e.g. first shown at time T, a check
        // at T plus 8 days calls OnFinish instead.
        if (now - firstShowTime <= UtcTimeStamp.DAYSECOND * 7)
        {
            JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.FirstCharge);
            // Attached after JumpModule so it lands on the page just opened.
            UILobby.Current.CurrentPage().OnCloseOnce = OnFinish;
            HadShowedFirstRechargeBag = true;
        }
        else
            OnFinish();
    }

    public static string GetGradeString(int grade)
    {
        var mapping = LocalResources.GetGradeMapping(grade);
        var info = LocalResources.GradeTable.Find(mapping.GradeId);
        // Grades without a star show just the grade name; otherwise the star count and localized
        // star word follow, e.g. Star 3 gives name + "3" + Localization.Star.
        if (mapping.Star == 0)
            return info.Name;

        return (info.Name + mapping.Star.ToString() + Localization.Star);
    }

    public static void RefreshRedPointModuleInfo(GameMessages.ModuleType module, int subModuleID = 0, Delegates.ObjectCallback<GameMessages.HttpResponseRedPointModuleInfo> response = null)
    {
        GameMessages.HttpRequestRedPointModuleInfo req = new GameMessages.HttpRequestRedPointModuleInfo();
        req.module = (int)module;
        req.subModuleID = subModuleID;
        // Sent with SendNoWait; the optional response callback receives the server reply and is
        // skipped when null.
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseRedPointModuleInfo>(req
            , (GameMessages.HttpResponseRedPointModuleInfo res) =>
              {
                  if (response != null) response(res);
              }
            , null);
    }

    public static void SetRedPointModuleInfo(GameMessages.ModuleType module, int subModuleID, GameMessages.RedPointItemInfo[] items, Delegates.VoidCallback onSuccess = null)
    {
        GameMessages.HttpRequestSetRedPointModule req = new GameMessages.HttpRequestSetRedPointModule();
        req.module = (int)module;
        req.subModuleID = subModuleID;
        req.items = items;
        // On success the caller's callback runs first, then ModuleStatusTip refreshes all statuses
        // to reflect the saved red point items.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(req
            , (GameMessages.HttpResponseBase res) =>
              {
                  if (onSuccess != null) onSuccess();
                  ModuleStatusTip.Inst.RefreshStatus();
              }
            , null, null, true);

    }

}
