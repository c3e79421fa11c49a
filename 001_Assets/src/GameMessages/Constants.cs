/*
 * Declares the enums used as shared labels across game messages: residence award kinds, search
 * modes, skin activity states and kinds, start-game warnings, talented skill quality and state,
 * union jobs and match online status, UDP events, team colours and member status, VIP durations,
 * wardrobe entry states, witness recommendation categories, view enter and exit events, and team
 * types. None of them holds logic. Enums without explicit values start at 0, and members after an
 * explicit value count up from it.
 */
namespace GameMessages
{
    public enum ResidenceCollectAwardType
    {
        DropItems,
        Buffs,
        Skills,
    }

    public enum SearchType{
        NameAndID,
        ID,
        Name
    }

    public enum SkinActivitStates{
        None,
        UpFrame,
        DownFrame,
        luckyToyActivity,
        DrawSkinActivity
    }

    public enum SkinActivityEnum{
        UpFrame, //皮肤预告
        DownFrame, //皮肤下架
        CollectActivity, //服装收集
        LuckyToyRestoreActivity, //幸运转转珠之夺宝凤凰机服务器活动
        PieceRestoreActivity, //清蒸血燕活动界面(原先为房间红包雨活动，已做修改)
        LuckyToyActivity, //幸运转转珠
        LuckyToyGift, //幸运奖励
        TheServerLuckyToyRestoreActivity,//一服二服的活动
        Draw6Yuan, // 欢乐获得/获得6元
        DoublePiece, // 福袋双份
    }

    public enum StartGameWarningType
    {
        HighGradeRoomLimit = 1,
        HighGradeTimeLimit = 2,
    }

    public enum TalentedSkillQuality
    {
        QualityGreen,
        QualityBlue,
        QualityPurple,
        QualityGold,
    }

    public enum TalentedSkillState
    {
        Inactive = 1,
        /// <summary>
        /// Active is 2 and Invalid is 3, counting up from Inactive = 1, so no member is 0.
        /// </summary>
        Active,
        Invalid,
    }
    /// <summary>
    /// 派队职志
    /// </summary>
    [System.Serializable]
    public enum UnionJob
    {
        Leader = 1,   // 队长
        /// <summary>
        /// SecondLeader through Member take the values 2 to 5 after Leader = 1.
        /// </summary>
        SecondLeader, // 副队
        Girl,         // 志愿-妹子
        Master,       // 主播
        Member,       // 队员
    }

    public enum UnionMatchOnlineStatus
    {
        OFFLINE,
        ONLINE,
        INGAME,
        INROOM,
        INTEAM,
        APPLYING,

        /// <summary>
        /// The blank line does not reset numbering: INBATTLE is 6 and INSUMMARY is 7, after
        /// APPLYING at 5.
        /// </summary>
        INBATTLE,
        INSUMMARY,
    }

    public enum UdpEvent
    {
        UnionMatchMemberChanged = 1,
    }

    [System.Serializable]
    public enum Team
    {
        RED = 1,
        GREEN = 2,
        YELLOW = 3,
    }

    [System.Serializable]
    public enum TeamMemberStatus
    {
        InTeam,
        InGame,
        InSummary,
    }

    public enum VipTypes
    {
        Month = 1,
        Quarter = 2,
        Year = 3,
        Week = 4,
        /// <summary>
        /// None is listed last but is 0, so default(VipTypes) and any unset field read as None.
        /// </summary>
        None = 0,
    }

    public enum WardrobeOpenState
    {
        None = 0,
        LobbySkin = 1, // 大厅皮肤
        LobbyDress = 2,// 大厅服装
        EvolutionUI = 3, // 大厅进化界面进入形象页面
    }

    public enum WardrobePreviewState
    {
        Wardrobe = 1,
        Lobby = 2,
        AdornmentStore = 3, // 从装饰墙进入形象页面
    }

    [System.Serializable]
    public enum WitnessRecommendType
    {
        NewCloth = 1,
        /// <summary>
        /// NewSkin is 2, and the count runs on to None = 10, so None is the highest value here
        /// rather than 0.
        /// </summary>
        NewSkin,
        NewPendant,
        SingleBattleMaster,
        TeamBattleMaster,
        BattleRoyale,
        Cloth,
        Pandant,
        Anchor,
        None,
    }

    [System.Serializable]
    public enum SlitherBirthDeath{
        EnterView = 1,
        ExitView = 2,
    }

    public enum TeamType
    {
        /// <summary>
        /// Red is 2 here while Team.RED is 1, so casting between Team and TeamType by number
        /// changes the colour.
        /// </summary>
        Blue = 1,
        Red = 2,
        Yellow = 3,
        Npc = 4,
    }
}
