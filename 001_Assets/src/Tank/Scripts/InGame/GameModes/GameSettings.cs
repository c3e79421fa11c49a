/*
 * Keeps one persistent settings object that holds the game's data-table text assets, texture atlas
 * sizes, input limits and the player's toggles. Awake keeps the first instance in the static Inst
 * field and destroys any later copy. It then sets the thread culture, loads localization and
 * builds three atlas layout records. Last, it keeps the screen awake and loads player preferences.
 * ReLoadLocalResources parses every table into static LocalResources fields. SavePlayerSettings
 * writes the toggles back to PlayerPrefs and fires a change callback only for keys whose stored
 * value differs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// 游戏设置
/// 存储游戏中的一些参数设置
/// </summary>
public class GameSettings : MonoBehaviour
{
    /// <summary>
    /// 游戏数据表
    /// </summary>
    public DynamicTextAsset m_SkinTable;
    /// <summary>
    /// ReLoadLocalResources reads each of these assets' text and dereferences them without a null
    /// check. Awake also reads the localization asset.
    /// </summary>
    public DynamicTextAsset m_RandomNameTable;
    public DynamicTextAsset m_ErrorTable;
    public DynamicTextAsset m_GradeTable;
    public DynamicTextAsset m_GradeMappingTable;
    public DynamicTextAsset m_GradeMappingBattleRoyaleTable;
    /// <summary>
    /// Parsed twice: once in Awake before anything else, and again at the start of each
    /// ReLoadLocalResources call.
    /// </summary>
    public DynamicTextAsset m_LocalizationTable;
    public DynamicTextAsset m_RegionMap;
    public DynamicTextAsset m_BulletScreenTable;
    public DynamicTextAsset m_SensitiveWords;
    public DynamicTextAsset m_GuideTable;
    public DynamicTextAsset m_BoxTable;
    public DynamicTextAsset m_DropItemTable;
    public DynamicTextAsset m_MedalTable;
    public DynamicTextAsset m_LotteryTable;
    public DynamicTextAsset m_StoreTable;
    public DynamicTextAsset m_AIConfigTable;
    public DynamicTextAsset m_ShareTipsTable;
    public DynamicTextAsset m_TeamLocalTable;
    public DynamicTextAsset m_NotificationLocalTable;
    public DynamicTextAsset m_GoodsTable;
    public DynamicTextAsset m_VipConfigTable;
    public DynamicTextAsset m_VipLevelTable;
    public DynamicTextAsset m_LoginAwardTable;
    public DynamicTextAsset m_WordBeanTable;
    public DynamicTextAsset m_ProvincesTable;
    public DynamicTextAsset m_AdBlockVocabularyTable;
    public DynamicTextAsset m_AccelarateFXTable;
    public DynamicTextAsset m_JackpotRoomsTable;
    public DynamicTextAsset m_PlayModeTable;
    public DynamicTextAsset m_SkillTable;
    public DynamicTextAsset m_FlyBeanTypeConfigTable;
    public DynamicTextAsset m_ChatAreaChannelTable;
    public DynamicTextAsset m_DecorationTable;
    public DynamicTextAsset m_HangWidgetTable;
    public DynamicTextAsset m_HangWidgetGroupTable;
    public DynamicTextAsset m_OrnamentGroupTable;
    public DynamicTextAsset m_ResidenceTable;
    public DynamicTextAsset m_ResidenceAwardTable;
    public DynamicTextAsset m_RandomShopTable;
    public DynamicTextAsset m_LuckyToyTable;
    public DynamicTextAsset m_ObtainChannelTable;
    public DynamicTextAsset m_ObtainChannelItemTable;
    public DynamicTextAsset m_DecorationComposeTable;
    public DynamicTextAsset m_GradeActivityTable;
    public DynamicTextAsset m_SkillPreviewTable;
    public DynamicTextAsset m_HangWidgetStoreTable;
    public DynamicTextAsset m_TailPipeTable;
    public DynamicTextAsset m_WingsTable;
    public DynamicTextAsset m_EvolutionTable;
    public DynamicTextAsset m_HeadBoxTable;
    public DynamicTextAsset m_GrassTable;
    public DynamicTextAsset m_BoxLockTable;
    public DynamicTextAsset m_BubbleBoxTable;
    public DynamicTextAsset m_UnionTable;
    public DynamicTextAsset m_UnionJobTable;
    public DynamicTextAsset m_UnionMatchTable;
    public DynamicTextAsset m_UnionMatchAwardTable;
    public DynamicTextAsset m_SkinActivityTable;
    public DynamicTextAsset m_ClothActivityTable;
    public DynamicTextAsset m_GiftTable;
    public DynamicTextAsset m_GiftAwardTable;
    public DynamicTextAsset m_GiftLevelTable;
    public DynamicTextAsset m_DogAward;
    public DynamicTextAsset m_DogDailyAward;
    public DynamicTextAsset m_ActivityLobby;
    public DynamicTextAsset m_ProvinceTable;
    public DynamicTextAsset m_CumulationRecharge;
    public DynamicTextAsset m_ResourcePrefab;
    public DynamicTextAsset m_FirstRechargeSpeak;
    public DynamicTextAsset m_GroupBuyTable;
    public DynamicTextAsset m_TimeLimitedTask;
    public DynamicTextAsset m_HelpDescriptionTable;
    public DynamicTextAsset m_PendantActivityTable;
    public DynamicTextAsset m_ClothStoreTable;
    public DynamicTextAsset m_DressLevelTable;
    public DynamicTextAsset m_ReportClickEventTable;
    public DynamicTextAsset m_CountryCodeTable;

    /// <summary>
    /// 游戏皮肤贴图大小
    /// </summary>
    public int m_SkinTexSize;

    /// <summary>
    /// 游戏外发光贴图大小
    /// </summary>
    public int m_GlowTexSize;

    /// <summary>
    ///  绳子贴图大小
    /// </summary>
    public int m_RopeTexSize;

    /// <summary>
    /// Saved as 0 or 1 under the key "GraphicsQuality". The false default applies only when no
    /// stored value exists.
    /// </summary>
    public bool GraphicsQuality = false;

    public bool HandStatus = false;

    /// <summary>
    /// Alt+Return in Update toggles this, and it is saved under "FullScreen". This class only
    /// stores the flag and fires OnFullScreenChanged when the saved value changes.
    /// </summary>
    public bool FullScreen = false;

    /// <summary>
    /// 开启加速
    /// </summary>
    public bool AccelarateEnable = false;

    /// <summary>
    /// 操作方式
    /// </summary>
    public SwiperInputType SwiperType;

    /// <summary>
    /// 皮肤贴图单个元素的大小(必须和Resources文件夹下的TankBodySpirte.png一致）
    /// </summary>
    public int m_SkinUnitSize = 128;

    /// <summary>
    /// 发光贴图单个元素的大小(必须和Resources文件夹下的TankBodySpirte.png一致）
    /// </summary>
    public int m_GlowUnitSize = 128;

    /// <summary>
    /// 绳子贴图单个元素的大小(必须和Resources文件夹下的s_Lightning.png一致）
    /// </summary>
    public int m_RopeUnitSize = 128;

    /// <summary>
    /// 手机号长度
    /// </summary>
    public int m_PhoneDigit = 11;

    /// <summary>
    /// 手机号验证位数
    /// </summary>
    public int m_PhoneAuthDigit = 4;

    /// <summary>
    /// 设置密码最小长度
    /// </summary>
    public int m_MinPasswordDigit = 6;

    /// <summary>
    /// SetSetting invokes these callbacks only when a saved value differs from the stored one.
    /// OnMusicChanged is passed for both MusicEnable and SoundEnable, so a single save can fire it
    /// twice.
    /// </summary>
    public Delegates.VoidCallback OnAccelarateChanged;
    public Delegates.VoidCallback OnMusicChanged;
    /// <summary>
    /// True is the default only until LoadPlayerSettings replaces it with any stored value.
    /// </summary>
    public bool MusicEnable = true;
    public bool SoundEnable = true;
    public Delegates.VoidCallback OnSwiperChanged;
    public Delegates.VoidCallback OnGraphicsQualityChanged;
    public Delegates.VoidCallback OnHandStatusChanged;
    public Delegates.VoidCallback OnBulletScreenChanged;
    public Delegates.VoidCallback OnVoiceChatChanged;
    public Delegates.VoidCallback OnFullScreenChanged;

    /// <summary>
    /// Saved under "BulletScreenStatus". VoiceChatStatus below is saved under the key
    /// "VoiceChatStatus3".
    /// </summary>
    public bool BulletScreenStatus = true;
    public bool VoiceChatStatus = true;

    /// <summary>
    /// 图片品质
    /// </summary>
    public int m_PhotoQuality = 85;

    /// <summary>
    /// 图片文件最大值
    /// </summary>
    public int m_PhotoMaxResolution = 800;

    /// <summary>
    /// 预览图片文件最大值
    /// </summary>
    public int m_PhotoPreviewResolution = 100;


    /// <summary>
    /// The first instance to run Awake sets this. Later instances destroy their own GameObject and
    /// leave it unchanged.
    /// </summary>
    public static GameSettings Inst;

    /// <summary>
    /// Indexed by (int)TexType: 0 is Skin, 1 is Glow and 2 is Rope. Awake fills it, so TransformUV
    /// must not run before Awake.
    /// </summary>
    private TexInfo[] m_TexInfo = new TexInfo[3];

    void Awake()
    {
        // The duplicate returns before any other setup, so settings, culture and preferences are
        // applied only once.
        if (Inst != null)
        {
            Destroy(gameObject);
            return;
        }
        Inst = this;

        // Culture-sensitive formatting and parsing on this thread, such as default number and date
        // formatting, follows Chinese (China) conventions from here on.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-cn");

        // Only localization loads here. The other tables stay unloaded until ReLoadLocalResources
        // is called.
        ReLoadLocalization();
        // DontDestroyOnLoad is a play-mode call, so the object is kept across scene loads only
        // while playing.
        if (Application.isPlaying)
        {
            DontDestroyOnLoad(this);
        }

        // Each layout uses a 2-pixel gap between cells. For example, a 1024 texture with 128 cells
        // gives 7 columns, a cell scale of 0.125 and a gap of 0.001953125.
        m_TexInfo[0] = new TexInfo(m_SkinTexSize, m_SkinUnitSize, 2);
        m_TexInfo[1] = new TexInfo(m_GlowTexSize, m_GlowUnitSize, 2);
        m_TexInfo[2] = new TexInfo(m_RopeTexSize, m_RopeUnitSize, 2);

        // Stops the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Runs last, so the preferences are read into an instance that is already registered as
        // Inst.
        LoadPlayerSettings();
    }

    void Update()
    {
        // Alt+Return flips FullScreen and saves at once. The save sees the new value differ and
        // fires OnFullScreenChanged.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                Inst.FullScreen = !Inst.FullScreen;
                Inst.SavePlayerSettings();
            }
        }
    }

    private void LoadPlayerSettings()
    {
        // Each read uses the field's current value as the default, so a missing key keeps the
        // initializer value. Any stored value above 0 counts as true.
        AccelarateEnable = PlayerPrefs.GetInt("AccelarateEnable", AccelarateEnable ? 1 : 0) > 0 ? true : false;
        MusicEnable = PlayerPrefs.GetInt("MusicEnable", MusicEnable ? 1 : 0) > 0 ? true : false;
        SoundEnable = PlayerPrefs.GetInt("SoundEnable", SoundEnable ? 1 : 0) > 0 ? true : false;
        GraphicsQuality = PlayerPrefs.GetInt("GraphicsQuality", GraphicsQuality ? 1 : 0) > 0 ? true : false;
        HandStatus = PlayerPrefs.GetInt("HandStatus", HandStatus ? 1 : 0) > 0 ? true : false;
        BulletScreenStatus = PlayerPrefs.GetInt("BulletScreenStatus", BulletScreenStatus ? 1 : 0) > 0 ? true : false;
        // Read from "VoiceChatStatus3", the same key SavePlayerSettings writes.
        VoiceChatStatus =
            PlayerPrefs.GetInt("VoiceChatStatus3", VoiceChatStatus ? 1 : 0) > 0 ? true : false;
        // A missing key yields 1, not the field's current value. Stored integers are cast to
        // SwiperInputType without a range check.
        SwiperType = (SwiperInputType)PlayerPrefs.GetInt("SwiperType", 1);
        FullScreen = PlayerPrefs.GetInt("FullScreen", FullScreen ? 1 : 0) > 0 ? true : false;

        // Writing the loaded values back means these keys exist before the first save. Without
        // this, SetSetting's GetInt would return 0 for a missing key and fire callbacks for true
        // defaults. AccelarateEnable is not written here, and nothing here calls PlayerPrefs.Save.
        PlayerPrefs.SetInt("MusicEnable", MusicEnable ? 1 : 0);
        PlayerPrefs.SetInt("SoundEnable", SoundEnable ? 1 : 0);
        PlayerPrefs.SetInt("GraphicsQuality", GraphicsQuality ? 1 : 0);
        PlayerPrefs.SetInt("HandStatus", HandStatus ? 1 : 0);
        PlayerPrefs.SetInt("BulletScreenStatus", BulletScreenStatus ? 1 : 0);
        PlayerPrefs.SetInt("VoiceChatStatus3", VoiceChatStatus ? 1 : 0);
        PlayerPrefs.SetInt("SwiperType", (int)SwiperType);
        PlayerPrefs.SetInt("FullScreen", FullScreen ? 1 : 0);
    }

    void ReLoadLocalization()
    {
        // Parses the localization text into static members of Localization, which ValidateName and
        // InGameAnomalyCheck read for their messages.
        CSVReader.LoadCSVObjectStatic<Localization>(m_LocalizationTable.text);
    }

    public void ReLoadLocalResources()
    {
        // Localization is refreshed first, and then each table is parsed in this fixed order into
        // a static LocalResources field through an out parameter.
        ReLoadLocalization();
        // None of these calls catch exceptions. If one parse throws, every later table keeps its
        // previous contents.
        CSVReader.LoadCSVTable<SkinInfo>(m_SkinTable.text, out LocalResources.SkinTable);
        CSVReader.LoadCSVTable<RandNameInfo>(m_RandomNameTable.text, out LocalResources.RandomNameTable, 0);
        CSVReader.LoadCSVTable<ErrorInfo>(m_ErrorTable.text, out LocalResources.ErrorTable, 0);
        CSVReader.LoadCSVTable<GradeInfo>(m_GradeTable.text, out LocalResources.GradeTable);
        CSVReader.LoadCSVTable<GradeMappingInfo>(m_GradeMappingTable.text, out LocalResources.GradeMappingTable, 0);
        CSVReader.LoadCSVTable<GradeMappingInfoBattleRoyale>(m_GradeMappingBattleRoyaleTable.text, out LocalResources.GradeMappingBattleRoyaleTable, 0);
        CSVReader.LoadCSVTable<RegionMapInfo>(m_RegionMap.text, out LocalResources.RegionMap);
        CSVReader.LoadCSVTable<BulletScreenInfo>(m_BulletScreenTable.text, out LocalResources.BulletScreenTable, 0);
        // ContainsSensitiveWords scans this table, so name validation needs this method to have
        // run.
        CSVReader.LoadCSVTable<SensitiveWordInfo>(m_SensitiveWords.text, out LocalResources.SensitiveWordTable, 0);
        CSVReader.LoadCSVTable<GuideInfo>(m_GuideTable.text, out LocalResources.GuideTable, 0);
        CSVReader.LoadCSVTable<BoxInfo>(m_BoxTable.text, out LocalResources.BoxTable, 0);
        CSVReader.LoadCSVTable<DropItem>(m_DropItemTable.text, out LocalResources.DropItemTable, 0);
        CSVReader.LoadCSVTable<MedalInfo>(m_MedalTable.text, out LocalResources.MedalTable, 0);
        CSVReader.LoadCSVTable<LotteryItem>(m_LotteryTable.text, out LocalResources.LotteryTable, 0);
        CSVReader.LoadCSVTable<StoreItem>(m_StoreTable.text, out LocalResources.StoreTable, 0);
        CSVReader.LoadCSVTable<AIConfigInfo>(m_AIConfigTable.text, out LocalResources.AIConfigTable);
        CSVReader.LoadCSVTable<ShareTipsInfo>(m_ShareTipsTable.text, out LocalResources.ShareTipsTable, 0);
        CSVReader.LoadCSVTable<TeamLocalInfo>(m_TeamLocalTable.text, out LocalResources.TeamLocalTable, 0);
        CSVReader.LoadCSVTable<NotificationLocalInfo>(m_NotificationLocalTable.text, out LocalResources.NotificationLocalInfo, 0);
        CSVReader.LoadCSVTable<GoodsInfo>(m_GoodsTable.text, out LocalResources.GoodsTable);
        CSVReader.LoadCSVTable<VipConfigInfo>(m_VipConfigTable.text, out LocalResources.VipConfigsTable);
        CSVReader.LoadCSVTable<LoginAwardInfo>(m_LoginAwardTable.text, out LocalResources.LoginAwardTable);
        CSVReader.LoadCSVTable<WordBeanInfo>(m_WordBeanTable.text, out LocalResources.WordBeanTable);
        // m_ProvincesTable goes to ProvinceTable, while the separate m_ProvinceTable asset below
        // goes to RankProvinceTable.
        CSVReader.LoadCSVTable<ProvinceInfo>(m_ProvincesTable.text, out LocalResources.ProvinceTable, 0);
        CSVReader.LoadCSVTable<AdBlockVocabularyInfo>(m_AdBlockVocabularyTable.text, out LocalResources.AdBlockVocabularyTable, 0);
        CSVReader.LoadCSVTable<AccelarateFXInfo>(m_AccelarateFXTable.text, out LocalResources.AccelarateFXTable);
        CSVReader.LoadCSVTable<JackpotRoomInfo>(m_JackpotRoomsTable.text, out LocalResources.JackpotRoomsTable);
        CSVReader.LoadCSVTable<PlayModeInfo>(m_PlayModeTable.text, out LocalResources.PlayModeTable, 0);
        CSVReader.LoadCSVTable<SkillInfo>(m_SkillTable.text, out LocalResources.SkillTable);
        CSVReader.LoadCSVTable<FlyBeanConfigInfo>(m_FlyBeanTypeConfigTable.text, out LocalResources.FlyBeanTypeConfigTable);
        CSVReader.LoadCSVTable<ChannelNameInfo>(m_ChatAreaChannelTable.text, out LocalResources.ChatAreaChannelTable);
        CSVReader.LoadCSVTable<DecorationInfo>(m_DecorationTable.text, out LocalResources.DecorationTable);
        CSVReader.LoadCSVTable<HangWidgetInfo>(m_HangWidgetTable.text, out LocalResources.HangWidgetTable);
        CSVReader.LoadCSVTable<HangWidgetGroupTable>(m_HangWidgetGroupTable.text, out LocalResources.HangWidgetGroupTable);
        CSVReader.LoadCSVTable<OrnamentGroupTable>(m_OrnamentGroupTable.text, out LocalResources.OrnamentGroupTable);
        CSVReader.LoadCSVTable<ResidenceInfo>(m_ResidenceTable.text, out LocalResources.ResidenceTable);
        CSVReader.LoadCSVTable<ResidenceAwardInfo>(m_ResidenceAwardTable.text, out LocalResources.ResidenceAwardTable);
        CSVReader.LoadCSVTable<RandomShopInfo>(m_RandomShopTable.text, out LocalResources.RandomShopTable);
        CSVReader.LoadCSVTable<LuckyToyTheme>(m_LuckyToyTable.text, out LocalResources.LuckyToyTable);
        CSVReader.LoadCSVTable<ObtainChannelInfo>(m_ObtainChannelTable.text, out LocalResources.m_ObtainChannelTable);
        CSVReader.LoadCSVTable<ObtainChannelItemInfo>(m_ObtainChannelItemTable.text, out LocalResources.m_ObtainChannelItemTable);
        CSVReader.LoadCSVTable<DecorationComposeInfo>(m_DecorationComposeTable.text, out LocalResources.m_DecorationComposeTable);
        CSVReader.LoadCSVTable<GradeActivityTableInfo>(m_GradeActivityTable.text, out LocalResources.m_GradeActivityTable, 0);
        CSVReader.LoadCSVTable<SkillPreviewInfo>(m_SkillPreviewTable.text, out LocalResources.m_SkillPreviewTable);
        CSVReader.LoadCSVTable<HangWidgetStoreInfo>(m_HangWidgetStoreTable.text, out LocalResources.m_HangWidgetStoreTable);
        CSVReader.LoadCSVTable<TailPipeInfo>(m_TailPipeTable.text, out LocalResources.m_TailPipeTable);
        CSVReader.LoadCSVTable<WingsInfo>(m_WingsTable.text, out LocalResources.m_WingsTable);
        CSVReader.LoadCSVTable<SkinEvolutionInfo>(m_EvolutionTable.text, out LocalResources.m_SkinEvolutionTable);
        CSVReader.LoadCSVTable<HeadBoxTableInfo>(m_HeadBoxTable.text, out LocalResources.m_HeadBoxTable);
        CSVReader.LoadCSVTable<GrassInfo>(m_GrassTable.text, out LocalResources.GrassTable);
        CSVReader.LoadCSVTable<BoxLockInfo>(m_BoxLockTable.text, out LocalResources.BoxLockTable, 0);
        CSVReader.LoadCSVTable<BubbleBoxInfo>(m_BubbleBoxTable.text, out LocalResources.BubbleBoxTable);
        CSVReader.LoadCSVTable<UnionTableInfo>(m_UnionTable.text, out LocalResources.UnionTable);
        CSVReader.LoadCSVTable<UnionJobTableInfo>(m_UnionJobTable.text, out LocalResources.UnionJobTable);
        CSVReader.LoadCSVTable<UnionMatchInfo>(m_UnionMatchTable.text, out LocalResources.UnionMatchTable, 0);
        CSVReader.LoadCSVTable<UnionMatchAwardInfo>(m_UnionMatchAwardTable.text, out LocalResources.UnionMatchAwardTable, 0);
        CSVReader.LoadCSVTable<SkinActivityInfo>(m_SkinActivityTable.text, out LocalResources.SkinActivityTable);
        CSVReader.LoadCSVTable<ClothActivityInfo>(m_ClothActivityTable.text, out LocalResources.ClothActivityTable);
        CSVReader.LoadCSVTable<GiftTableInfo>(m_GiftTable.text, out LocalResources.GiftTable);
        CSVReader.LoadCSVTable<GiftAwardTableInfo>(m_GiftAwardTable.text, out LocalResources.GiftAwardTable);
        CSVReader.LoadCSVTable<GiftLevelTableInfo>(m_GiftLevelTable.text, out LocalResources.GiftLevelTable);
        CSVReader.LoadCSVTable<DogAwardTableInfo>(m_DogAward.text, out LocalResources.DogAward);
        CSVReader.LoadCSVTable<DogDailyAwardTableInfo>(m_DogDailyAward.text, out LocalResources.DogDailyAward);
        // This is the second province asset, stored in RankProvinceTable rather than
        // ProvinceTable.
        CSVReader.LoadCSVTable<ProvinceTableInfo>(m_ProvinceTable.text, out LocalResources.RankProvinceTable);
        CSVReader.LoadCSVTable<ActivityLobbyInfo>(m_ActivityLobby.text, out LocalResources.ActivityLobby, 0);
        CSVReader.LoadCSVTable<CumulationRechargeInfo>(m_CumulationRecharge.text, out LocalResources.CumulationRecharge);
        CSVReader.LoadCSVTable<ResourcePrefabInfo>(m_ResourcePrefab.text, out LocalResources.ResourcePrefabs);
        CSVReader.LoadCSVTable<FirstRechargeSpeakInfo>(m_FirstRechargeSpeak.text, out LocalResources.FirstRechargeSpeak, 0);
        CSVReader.LoadCSVTable<GroupBuyTableInfo>(m_GroupBuyTable.text, out LocalResources.GroupBuyTable);
        CSVReader.LoadCSVTable<TimeLimitedTaskTableInfo>(m_TimeLimitedTask.text, out LocalResources.TimeLimiedTaskTable);
        CSVReader.LoadCSVTable<HelpDescriptionTableInfo>(m_HelpDescriptionTable.text, out LocalResources.HelpDescriptionTable);
        CSVReader.LoadCSVTable<PendantActivitysInfo>(m_PendantActivityTable.text, out LocalResources.PendantActivitysTable);
        CSVReader.LoadCSVTable<ClothStoreInfo>(m_ClothStoreTable.text, out LocalResources.ClothStoreTable, 0);
        CSVReader.LoadCSVTable<DressLevelInfo>(m_DressLevelTable.text, out LocalResources.DressLevelTable);
        CSVReader.LoadCSVTable<ReportClickEventInfo>(m_ReportClickEventTable.text, out LocalResources.ReportClickEventTable);
        CSVReader.LoadCSVTable<CountryCodeTableInfo>(m_CountryCodeTable.text, out LocalResources.CountryCodeTable);
    }

    /// <summary>
    /// Each toggle is compared with its stored value. Callbacks fire in this order, and only for
    /// the keys that changed, before the final flush to disk.
    /// </summary>
    public void SavePlayerSettings()
    {
        SetSetting("AccelarateEnable", AccelarateEnable ? 1 : 0, OnAccelarateChanged);
        SetSetting("MusicEnable", MusicEnable ? 1 : 0, OnMusicChanged);
        // Sound changes reuse OnMusicChanged, so listeners cannot tell a sound change from a music
        // change.
        SetSetting("SoundEnable", SoundEnable ? 1 : 0, OnMusicChanged);
        SetSetting("GraphicsQuality", GraphicsQuality ? 1 : 0, OnGraphicsQualityChanged);
        SetSetting("HandStatus", HandStatus ? 1 : 0, OnHandStatusChanged);
        SetSetting("BulletScreenStatus", BulletScreenStatus ? 1 : 0, OnBulletScreenChanged);
        SetSetting("VoiceChatStatus3", VoiceChatStatus ? 1 : 0, OnVoiceChatChanged);
        SetSetting("SwiperType", (int)SwiperType, OnSwiperChanged);
        SetSetting("FullScreen", FullScreen ? 1 : 0, OnFullScreenChanged);
        // PlayerPrefs.Save writes all modified preferences to disk. Until then, the SetInt calls
        // are only in memory.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Maps a UV inside one cell to its place in a grid atlas. Cell i sits at column i % SkinColumn
    /// and row i / SkinColumn, each step being one cell plus the gap. For example, with 7 columns,
    /// scale 0.125 and gap 0.001953125, i = 9 gives column 2 and row 1. That makes offset.x
    /// 0.25390625 and offset.y 0.126953125.
    /// </summary>
    public Vector2 TransformUV(TexType type, int i, Vector2 uv)
    {
        // type must be Skin, Glow or Rope. If SkinColumn is 0, because the texture is smaller than
        // a cell plus its gap, the % and / below throw DivideByZeroException.
        TexInfo info = m_TexInfo[(int)type];
        Vector2 offset = new Vector2();
        offset.x = i % info.SkinColumn * (info.SkinUVScale.x + info.Padding.x);
        offset.y = (i / info.SkinColumn) * (info.SkinUVScale.y + info.Padding.y);

        // The UV is scaled to cell size through MathUtility.Mul and then shifted to its cell.
        uv = MathUtility.Mul(uv, info.SkinUVScale) + offset;
        // Flipping y makes row 0 the top row of the texture in UV space, where y grows upward.
        uv.y = 1 - uv.y;
        return uv;
    }

    /// <summary>
    /// Checks the rules in order and stops at the first failure, showing its tip through
    /// UILobby.Current. A lobby must be present for that call. Null or empty names are rejected
    /// before any other check, so the later string calls never see null.
    /// </summary>
    public bool ValidateName(string playerName)
    {
        if (string.IsNullOrEmpty(playerName))
        {
            UILobby.Current.ShowTips(Localization.TipsInvalidName);
            return false;
        }
        else if (playerName.Contains(" ") || playerName.Contains("　"))   //半角和全角的空格都不允许输入
        {
            UILobby.Current.ShowTips(Localization.TipsNameNoSpace);
            return false;
        }
        else if (playerName.Length < 2)
        {
            UILobby.Current.ShowTips(Localization.TipsNameTooShort);
            return false;
        }
        else if (MathUtility.CalculateStringLengthInAscii(playerName) > 12)
        {
            UILobby.Current.ShowTips(Localization.TipsNameTooLong);
            return false;
        }
        else if (Inst.ContainsSensitiveWords(playerName))
        {
            UILobby.Current.ShowTips(Localization.TipsContainsSensitiveWord);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Scans the whole table for each call and returns on the first entry whose trimmed name occurs
    /// anywhere inside text. string.Contains does an ordinal, case-sensitive match. The table must
    /// already be loaded by ReLoadLocalResources.
    /// </summary>
    public bool ContainsSensitiveWords(string text)
    {
        for (int i = 0; i < LocalResources.SensitiveWordTable.Count; i++)
        {
            SensitiveWordInfo word = LocalResources.SensitiveWordTable[i];
            string str = word.Name.Trim();
            // Blank entries are skipped because every string contains the empty string, so one
            // blank row would reject every text.
            if (!string.IsNullOrEmpty(str) && text.Contains(str))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The order must match the indices Awake uses to fill m_TexInfo, since TransformUV casts the
    /// enum to an array index.
    /// </summary>
    public enum TexType
    {
        Skin,
        Glow,
        Rope
    }

    /// <summary>
    /// GetInt without a default returns 0 for a missing key, so a new value of 0 on a missing key
    /// is neither written nor reported. When the value differs, it is stored and changed is invoked
    /// immediately. Flushing is left to the caller.
    /// </summary>
    void SetSetting(string key, int val, Delegates.VoidCallback changed)
    {
        if (PlayerPrefs.GetInt(key) != val)
        {
            PlayerPrefs.SetInt(key, val);
            if (changed != null)
            {
                changed();
            }
        }
    }

    /// <summary>
    /// Describes a grid atlas in UV units. The width is used for both axes, so the texture is
    /// treated as square.
    /// </summary>
    class TexInfo
    {
        public int SkinColumn;
        public Vector2 SkinUVScale;
        public Vector2 Padding;

        public TexInfo(int texSize, int unitSize, int padding)
        {
            // texSize / (unitSize + padding) is already integer division, so FloorToInt only
            // converts. For example, 1024 / 130 gives 7 columns, and any texSize below unitSize +
            // padding gives 0.
            SkinColumn = Mathf.FloorToInt(texSize / (unitSize + padding));
            SkinUVScale = new Vector2((float)unitSize / (float)texSize, (float)unitSize / (float)texSize);
            Padding = new Vector2((float)padding / (float)texSize, (float)padding / (float)texSize);
        }
    }
}
