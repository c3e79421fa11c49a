/*
 * Shows a lobby preview of the local player's current skin or worn cloth, together with the skin's
 * resident-skill icon and the wardrobe red point. Player-info events only set a dirty flag, and
 * LateUpdate runs UpdateContent at most once per frame. UpdateContent creates the preview on its
 * first run, so LateUpdate relies on Start's MarkDirty having caused that first run before it
 * touches m_SlitherPreview. Each frame LateUpdate also advances the preview animation and rescales
 * the preview when the panel's world scale changes. About once a second it re-applies the pendant.
 * RefreshRedPoint stores a state in m_GarderobeStateItem, and OnClickSkinBtn reads that state to
 * pick the wardrobe tab it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbySkinPanel : UIEventListener
{
    /// <summary>
    /// Static handle to the panel that ran Awake most recently.
    /// </summary>
    public static LobbySkinPanel Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Creates the preview from the prefab only once. SetParent with false keeps the local
    /// transform rather than the world one, and the local scale is then set from
    /// MathUtility.Div(Vector3.one, lossyScale).
    /// </summary>
    void InitializeSlitherPreview()
    {

        if (m_SlitherPreview == null)
        {
            var go = GameObject.Instantiate(m_SlitherPreviewPrefab.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.SetParent(transform, false);
            m_SlitherPreview = go.GetComponent<SlitherPreview>();
            // Records the world scale the preview was sized for, so LateUpdate can tell when it
            // has changed.
            m_LastLossyScale = transform.lossyScale;
            go.transform.localScale = MathUtility.Div(Vector3.one, transform.lossyScale);
        }
    }

    void Start()
    {
        MarkDirty();
        // These static events are removed again in OnDestroy, so they do not keep calling a
        // destroyed panel.
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += RefreshRedPoint;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= RefreshRedPoint;
    }

    /// <summary>
    /// Only sets the flag, so several change events within one frame lead to a single UpdateContent
    /// in LateUpdate.
    /// </summary>
    void MarkDirty()
    {
        m_Dirty = true;
    }

    /// <summary>
    /// A worn cloth (currentCloth &gt; 0) replaces the skin ID and clears ornament, tail pipe and
    /// wings to 0. The pendant is kept only if it is owned and usable. For example, with cloth 0
    /// and skin 12 the preview uses 12 and its relation's parts, while with cloth 5 it uses 5 with
    /// those parts set to 0.
    /// </summary>
    private void UpdateContent()
    {
        var player = LocalPlayerDatabase.PlayerInfo;

        int currentCloth = LocalPlayerDatabase.PlayerInfo.currentCloth;
        bool isCloth = currentCloth > 0;


        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(player.currentSkin.skinID);

        int hangWidgetID = LocalPlayerDatabase.IsPendantOwnedAndCanUse(skinRelation.pendantID) ? skinRelation.pendantID : 0;
        // For skins, the preview gets the drop item's TypeId, not the ornamentID itself.
        int decorationID = isCloth ? 0 : LocalResources.DropItemTable.Get(skinRelation.ornamentID).TypeId;
        int tailPipeID = isCloth ? 0 : skinRelation.tailPipeID;
        int wingsID = isCloth ? 0 : skinRelation.wingsID;
        int skinId = isCloth ? currentCloth
                            : player.currentSkin.skinID;
        SkinInfo skinInfo = LocalResources.SkinTable.Get(skinId);

        InitializeSlitherPreview();
        // The skill icon always follows the skin ID, even while a cloth is shown.
        UpdateSkillIcon(player.currentSkin.skinID);
        // The preview settings are applied inside the callback given to TryAcquire, using the
        // values captured above. m_Upward is set before SetSkinID is called.
        ClothLoader.Inst.TryAcquire(skinId, delegate(GameObject go)
        {
            m_SlitherPreview.m_Upward = isCloth;
            m_SlitherPreview.SetSkinID(skinId, m_PreviewAnimatingTime, 0, 0);
            m_SlitherPreview.SlitherBody.SetHangWidget(hangWidgetID);
            m_SlitherPreview.SlitherBody.SetDecorationID(decorationID);
            m_SlitherPreview.SlitherBody.SetTailPipeID(tailPipeID);
            m_SlitherPreview.SlitherBody.SetWingsID(wingsID);
            // SlitherCloth can be null, so the cloth animation is started only when one exists.
            if (m_SlitherPreview.SlitherBody.SlitherCloth != null)
            {
                m_SlitherPreview.SlitherBody.SlitherCloth.SetClothPreviewAnimation();
            }
        });

        RefreshRedPoint();
    }

    void ShowDressButton()
    {
        int firstChargeStatus = LocalPlayerDatabase.PlayerInfo.firstChargeStatus;
        // A firstChargeStatus of 0 or 3 makes this flag false. The button still shows if hang
        // widgets are enabled in the settings or the player owns at least one pendant.
        bool visible = !(firstChargeStatus == 0 || firstChargeStatus == 3);
        m_DressButton.SetActive(visible || LocalPlayerDatabase.Settings.isOpenHangWidget || LocalPlayerDatabase.PlayerInfo.pendants.Length > 0);
    }

    /// <summary>
    /// 更新技能图标
    /// </summary>
    void UpdateSkillIcon(int skinID)
    {
        SkinInfo si = LocalResources.SkinTable.Find(skinID);
        SkillInfo skillInfo = LocalResources.SkillTable.Find(si.SkillID);
        int ownedSkinCount = LocalPlayerDatabase.PlayerInfo.skinsOwned.Length;
        // The icon is visible only when the skin has a skill and the player owns at least three
        // skins.
        m_ResidentSkillIcon.gameObject.SetActive(skillInfo != null && (ownedSkinCount >= 3));
        if (skillInfo != null)
        {
            m_ResidentSkillIcon.sprite = SpriteSource.Inst.FindSprite(skillInfo.Icon);
            GameMessages.SkinInfo ownSki = LocalPlayerDatabase.FindServerSkinInfoFromPlayerInfo(skinID);
            // Full color and state 1 mean the player's server-side skin record already carries
            // this skill. Otherwise the icon is gray, set to state 0, and its tip shows collection
            // progress for the skin's residence.
            if (ownSki != null && ownSki.skillID == si.SkillID)
            {
                m_ResidentSkillIcon.material = m_DefaultMaterial;
                m_ResidentSkillIcon.GetComponent<UIStateItem>().State = 1;
                m_ResidentSkillIcon.GetComponent<UITipsDialogController>().SetTips(skillInfo.DescInBattle, skillInfo.SkillName);
            }
            else
            {
                m_ResidentSkillIcon.material = m_GrayMaterial;
                ResidenceInfo residenceInfo = LocalResources.ResidenceTable.Find(si.ResidenceID);
                m_ResidentSkillIcon.GetComponent<UIStateItem>().State = 0;
                int collectCount = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(si.ResidenceID);
                // The concatenated text is the format string, so a {0} in any of the localized
                // pieces is replaced by the residence name. Progress reads as owned/total, for
                // example 3/5.
                m_ResidentSkillIcon.GetComponent<UITipsDialogController>().SetTips(string.Format(skillInfo.DescInBattle + "\n" + Localization.WardrobeSkinSkillTips + "  " + Localization.CollectProgress + collectCount.ToString() + "/" + residenceInfo.SkinCount.ToString(), residenceInfo.Name), skillInfo.SkillName);
            }
        }
    }

    void LateUpdate()
    {
        // This runs before any use of m_SlitherPreview, because UpdateContent is where the preview
        // gets created.
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }

        // Vector3.Equals compares exactly, so any change in the panel's world scale redoes the
        // rescaling from InitializeSlitherPreview.
        if (!m_LastLossyScale.Equals(transform.lossyScale))
        {
            m_LastLossyScale = transform.lossyScale;
            m_SlitherPreview.transform.localScale = MathUtility.Div(Vector3.one, transform.lossyScale);
        }

        // The body is updated with the current time before the time is advanced. UpdateContent
        // passes the same running time to SetSkinID.
        m_SlitherPreview.UpdateBody(m_PreviewAnimatingTime);
        m_PreviewAnimatingTime += Time.deltaTime;

        // m_LastInterval is 1 second and m_LastTime starts at 0, so the pendant is re-applied on
        // the first qualifying frame and then about once per second. This lets it appear or
        // disappear as ownership or usability changes.
        if (Time.time - m_LastTime > m_LastInterval)
        {
            GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(LocalPlayerDatabase.PlayerInfo.currentSkin.skinID);
            int hangWidgetID = LocalPlayerDatabase.IsPendantOwnedAndCanUse(skinRelation.pendantID) ? skinRelation.pendantID : 0;
            m_SlitherPreview.SlitherBody.SetHangWidget(hangWidgetID);
            m_LastTime = Time.time;
        }
    }

    /// <summary>
    /// Opens the skill preview popup only when the skin has a skill the player does not yet have on
    /// it, which is the same test that grays out the icon.
    /// </summary>
    public void PreviewSkill()
    {
        int skinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
		SkinInfo si = LocalResources.SkinTable.Find(skinID);
		SkillInfo ski = LocalResources.SkillTable.Find(si.SkillID);
        if (ski != null)
        {
            GameMessages.SkinInfo ownSki = LocalPlayerDatabase.FindServerSkinInfoFromPlayerInfo(skinID);
            if (ownSki == null || ownSki.skillID != si.SkillID)
            {
                UILobby.Current.Popup(m_PreviewUI);
                // CurrentPopup is read right after Popup, on the expectation that it now returns
                // m_PreviewUI.
                UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().PreviewSkill(si.SkillID, skinID, 0, 0, 0, 0);
                UILobby.Current.CurrentPopup().GetComponent<SkillPreviewUI>().SetState(GameMessages.WardrobePreviewState.Lobby);
            }
        }
    }

    /// <summary>
    /// Returns the state last written by RefreshRedPoint, or 0 when no new item was found.
    /// </summary>
    public int m_GarderobeRedPointState
    {
        get { return m_GarderobeStateItem.State; }
    }

    /// <summary>
    /// The static WardrobeUI fields are set before navigating. Unless forceToMySkin is true, the
    /// red-point state picks the tab: an unmatched state keeps the Skin tab with sub-tab 0. For
    /// cloth, Memory is sub-tab 0, Snake is 1 and Ancient is 2. JumpToPage runs before GoToPage
    /// opens the page.
    /// </summary>
    public void OnClickSkinBtn(bool forceToMySkin = false)
    {
        WardrobeUI.m_OpenType = GameMessages.WardrobeOpenState.LobbySkin;
        WardrobeUI.forceToMySkin = forceToMySkin;
        GarderobeTabIndex tabIndex = GarderobeTabIndex.Skin;
        int subTabIndex = 0;
        if (!forceToMySkin)
        {
            switch (m_GarderobeRedPointState)
            {
                case (int)RetinueRedPointState.NewSkin:
                case (int)RetinueRedPointState.NewPendant:
                case (int)RetinueRedPointState.NewUnlockSkin:
                    tabIndex = GarderobeTabIndex.Skin;
                    break;
                case (int)RetinueRedPointState.NewTailPipe:
                    tabIndex = GarderobeTabIndex.Pendant;
                    break;
                case (int)RetinueRedPointState.NewSpoil:
                    tabIndex = GarderobeTabIndex.Ornament;
                    break;
                case (int)RetinueRedPointState.NewEvolution:
                case (int)RetinueRedPointState.NewEvolutionLvUp:
                    tabIndex = GarderobeTabIndex.Evolution;
                    break;
                case (int)RetinueRedPointState.NewClothSnake:
                    tabIndex = GarderobeTabIndex.Cloth;
                    subTabIndex = 1;
                    break;
                case (int)RetinueRedPointState.NewClothMemory:
                    tabIndex = GarderobeTabIndex.Cloth;
                    subTabIndex = 0;
                    break;
                case (int)RetinueRedPointState.NewClothAncient:
                    tabIndex = GarderobeTabIndex.Cloth;
                    subTabIndex = 2;
                    break;
                default:
                    break;
            }
            GarderobeUI.JumpToPage(tabIndex, subTabIndex);
        }

        UILobby.Current.GoToPage(m_GarderobeUI);
    }

    /// <summary>
    /// Only sets the static open state. No page is opened here.
    /// </summary>
    public void OnClickDressBtn()
    {
        WardrobeUI.m_OpenType = GameMessages.WardrobeOpenState.LobbyDress;
        WardrobeUI.forceToMySkin = false;
    }


    /// <summary>
    /// 更新衣橱红点
    /// </summary>
    public void RefreshRedPoint()
    {
        // Without new-item data the method returns early and leaves the red point as it was.
        if (LocalPlayerDatabase.GarderobeNewObtain == null)
        {
            return;
        }
        m_GarderobeRedPoint.SetActive(false);

        //原先的逻辑改为，新的一个显示,没有新的检测默认
        int ward = LocalPlayerDatabase.CheckNewWardrobe();
        int dress = LocalPlayerDatabase.CheckNewDress();
        int evo = LocalPlayerDatabase.CheckNewEvolution();

        // The wardrobe result takes priority over the dress result. For example, ward 0 and dress
        // 4 give state 4, while both 0 hide the point and store 0.
        int state = 0;    //默认
        if (ward > 0)
        {
            state = ward;
        }
        else if (dress > 0)
        {
            state = dress;
        }

        m_GarderobeRedPoint.SetActive(state > 0);
        m_GarderobeStateItem.State = state;
    }

    public UIPage m_GarderobeUI;
    public DynamicPrefab m_SlitherPreviewPrefab;
    public Image m_ResidentSkillIcon;
    public Material m_DefaultMaterial;
    public Material m_GrayMaterial;
    public UIPopup m_PreviewUI; //技能预览播放

    public GameObject m_DressButton;
    /// <summary>
    /// Running animation time for the preview, advanced each LateUpdate by Time.deltaTime.
    /// </summary>
    float m_PreviewAnimatingTime;
    SlitherPreview m_SlitherPreview;

    bool m_Dirty;
    Vector3 m_LastLossyScale;
    /// <summary>
    /// Seconds between pendant re-checks in LateUpdate.
    /// </summary>
    float m_LastInterval = 1.0f;
    float m_LastTime;

    public GameObject m_GarderobeRedPoint;      //衣橱红点
    public UIStateItem m_GarderobeStateItem;    //衣橱红点状态
}
