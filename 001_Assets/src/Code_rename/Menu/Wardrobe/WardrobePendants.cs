/*
 * Lists every hang-widget pendant in a padded grid for one skin and lets the player preview,
 * equip, remove, renew, sell or find a way to obtain the selected one. SetSkinID and player-info
 * changes set a dirty flag that Update turns into one rebuild, which sorts the hang-widget table
 * and fills any extra rows with null data. SelectedPendant is where a selection lands: it
 * refreshes the name and quality, the skill text, the buttons, the charm label and the shared
 * preview relation in LocalPlayerDatabase. While the panel is enabled, every row's timer is
 * refreshed once a second. The static m_ChangePendantSkinID records the skin whose pendant was
 * last changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WardrobePendants : MonoBehaviour
{
    public AudioItem m_UsingPendantSound;
    public AudioItem m_CancelPendantSound;
    
    /// <summary>
    /// Shared by all instances; set to the skin after a successful equip or removal and reset to 0
    /// when the shown skin changes.
    /// </summary>
    public static int m_ChangePendantSkinID;

    public UIScrollRect m_Scrollview;
    public PendantsItem m_PendantsItem;
    public RectTransform m_Content;
    public Text m_ItemName;
    public Text m_Desc;
    public GameObject m_MainBtn; // 使用btn
    public GameObject m_CanRenewBtn; // 可续时间btn
    public GameObject m_OverdueTxt; // 过期txt
    public GameObject m_ObtainTxt; // 获取txt
    public GameObject m_SellBtn; // 出售btn
    public GameObject m_InfoPanel; // 信息面板

    public Text m_PendantSkillDesc;
    public Image m_PendantSkillIcon;
    
    public Sprite m_UsingBtnSpr; // 使用贴图
    public Sprite m_UnloadBtnSpr; // 卸下贴图
    public Color m_UsingBtnColor; // 使用字体颜色
    public Color m_UnloadBtnColor; // 卸载字体颜色

    public GameObject m_UsingPendantEff; // 使用后的特效
    public UIStateItem m_DexterityState; // 挂件品质
    /// <summary>
    /// Indexed by Quality - 1, so it needs one entry for each quality from 1 up to the highest in
    /// use.
    /// </summary>
    public List<Color> m_SkinNameColorList; //挂件品质颜色列表
    public Text m_CharmTxt;

    public HangWidgetUseGuide m_HangWidgetUseGuide1;
    public HangWidgetUseGuide m_HangWidgetUseGuide2;

    private PendantsItem m_SelectedPendantItem; //选择的挂件

    /// <summary>
    /// Holds the data rows and also the filler rows that carry null data.
    /// </summary>
    private List<PendantsItem> m_Items = new List<PendantsItem>();

    private int m_SkinID = 0;

    private bool m_Dirty;

    void Awake()
    {
        // Stays hidden until a selection arrives; UpdateSelectionState shows it.
        m_InfoPanel.SetActive(false);
        m_PendantsItem.gameObject.SetActive(false);
        m_MainBtn.GetComponent<Button>().onClick.AddListener(OnClikMainBtn);
        m_SellBtn.GetComponent<Button>().onClick.AddListener(SellPendant);

        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }
    void OnDisable()
    {
        SelectedPendant(null);
        if (PendantsItem.m_SelectItem != null)
        {
            PendantsItem.m_SelectItem.ClearSelected();
        }
        // The string must match the method name exactly; this stops the once-a-second refresh that
        // OnEnable starts.
        CancelInvoke("ValidateLocalOwnedPendant");
    }
    void OnEnable()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].SelectUsingItem();
        }
        // A delay of 0 runs the first refresh at once, then it repeats every second until
        // OnDisable cancels it.
        InvokeRepeating("ValidateLocalOwnedPendant", 0, 1);
    }
    /// <summary>
    /// Target of InvokeRepeating: calls UpdateTimer on every row, filler rows included.
    /// </summary>
    private void ValidateLocalOwnedPendant()
    {
        foreach (var item in m_Items)
        {
            item.UpdateTimer();
        }
    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }
    private void MarkDirty()
    {
        m_Dirty = true;
    }
    void Update()
    {
        if (m_Dirty)
        {
            UpdateData();
            m_Dirty = false;
        }
    }
    public void SetSkinID(int skinId)
    {
        // The same skin is ignored. Otherwise the selected row gets its click while m_SkinID still
        // holds the old skin, then the change marker and charm label are reset and a rebuild is
        // queued.
        if (m_SkinID != skinId)
        {
            if (PendantsItem.m_SelectItem != null)
            {
                PendantsItem.m_SelectItem.OnClick();
            }
            m_SkinID = skinId;
            m_ChangePendantSkinID = 0;
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            MarkDirty();
        }
    }
    private void UpdateData()
    {
        // Unlike ornaments, the list isn't filtered by skin; the skin only supplies the
        // description text and is passed to each row.
        var info = LocalResources.SkinTable.Find(m_SkinID);
        m_Desc.text = info.Desc;

        var table = LocalResources.HangWidgetTable;
        // Sorted before filling, so that row i shows table[i].
        table.Sort(new CompareHangWidgetInfo());
        var count = Mathf.Max(table.Count, 9);
        // At least 9 rows, rounded up to a whole multiple of 3: 9 stays 9, 10 becomes (12 / 3) * 3
        // = 12, and 13 becomes 15.
        count = (count + 2) / 3 * 3;
        ResizeItems(count);
        for (var i = 0; i < count; i++)
        {
            var item = m_Items[i];
            if (i < table.Count)
            {
                HangWidgetInfo hangWidget = table[i];
                item.SetData(hangWidget, m_SkinID, this);
            }
            else
            {
                // Rows past the end of the table get null data and act as empty filler.
                item.SetData(null, m_SkinID, this);
            }
        }

        UpdateButtonStatus();
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins: in use shows Unload, owned and usable
    /// shows Use, renewable shows Renew, overdue swaps the button for the overdue text, and
    /// opened-up shows the obtain text when CanRenew is 0 or a Get button otherwise. Anything else
    /// hides the button. The renew-time button can appear only in the first two cases.
    /// </summary>
    public void UpdateButtonStatus()
    {
        m_OverdueTxt.SetActive(false);
        m_ObtainTxt.SetActive(false);
        m_CanRenewBtn.SetActive(false);
        if (m_SelectedPendantItem != null)
        {
            m_MainBtn.gameObject.SetActive(true);
            var pendantId = m_SelectedPendantItem.GetHangWidgetInfo.Id;
            if (LocalPlayerDatabase.IsPendantUsing(pendantId, m_SkinID))
            {
                m_MainBtn.GetComponentInChildren<Text>().text = Localization.UnLoadStr;
                m_MainBtn.GetComponentInChildren<Image>().sprite = m_UnloadBtnSpr;
                m_MainBtn.GetComponentInChildren<Text>().color = m_UnloadBtnColor;
                
                if (LocalPlayerDatabase.IsCanRenewPendantShow(pendantId))
                {
                    m_CanRenewBtn.SetActive(true);
                }
            }
            else if (LocalPlayerDatabase.IsPendantOwnedAndCanUse(pendantId))
            {
                m_MainBtn.GetComponentInChildren<Text>().text = Localization.Use;
                m_MainBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
                m_MainBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
                if (LocalPlayerDatabase.IsCanRenewPendantShow(pendantId))
                {
                    m_CanRenewBtn.SetActive(true);
                }
            }
            else if (LocalPlayerDatabase.IsCanRenewPendant(pendantId))
            {
                m_MainBtn.GetComponentInChildren<Text>().text = Localization.Renew;
                m_MainBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
                m_MainBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
            }
            else if (LocalPlayerDatabase.IsOverduePendant(pendantId))
            {
                m_MainBtn.gameObject.SetActive(false);
                m_OverdueTxt.SetActive(true);
            }
            else if (LocalPlayerDatabase.ThePendantIsOpenUp(pendantId))
            {
                if (m_SelectedPendantItem.GetHangWidgetInfo.CanRenew == 0)
                {
                    m_MainBtn.gameObject.SetActive(false);
                    m_ObtainTxt.SetActive(true);
                }
                else
                {
                    m_MainBtn.GetComponentInChildren<Text>().text = Localization.GetPendant;
                    m_MainBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
                    m_MainBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
                }
            }
            else
            {
                m_MainBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            m_MainBtn.gameObject.SetActive(false);
        }
    }

    private void ResizeItems(int count)
    {
        while (m_Items.Count < count)
        {
            PendantsItem pendantInfo = Instantiate<PendantsItem>(m_PendantsItem);
            pendantInfo.gameObject.SetActive(true);
            pendantInfo.transform.SetParent(m_Content, false);
            m_Items.Add(pendantInfo);
        }
        while (m_Items.Count > count)
        {
            var lastIndex = m_Items.Count - 1;
            Destroy(m_Items[lastIndex].gameObject);
            m_Items.RemoveAt(lastIndex);
        }
    }
    
    private void SellPendant()
    {
        // Needs both a selection and its pendant info; the dialog receives the hang-widget Id.
        if (m_SelectedPendantItem != null && m_SelectedPendantItem.GetPendantInfo != null)
        {
            var pendantID = m_SelectedPendantItem.GetHangWidgetInfo.Id;
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.Sell, pendantID);
        }
    }

    /// <summary>
    /// Null clears the selection, as OnDisable does: the info panel, skill text, main button and
    /// charm label are hidden and the preview is dropped.
    /// </summary>
    public void SelectedPendant(PendantsItem pendantsItem)
    {
        m_SelectedPendantItem = pendantsItem;

        UpdateSelectionState();
        ShowSkillInfo();
        UpdateButtonStatus();

        if (m_SelectedPendantItem != null)
        {
            if (LocalPlayerDatabase.IsPendantUsing(pendantsItem.GetHangWidgetInfo.Id, m_SkinID))
            {
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            }
            else
            {
                UpdatePreview();
            }
            // The charm label's parent is shown only for a positive Charm; the text is set either
            // way.
            m_CharmTxt.transform.parent.gameObject.SetActive(pendantsItem.GetHangWidgetInfo.Charm > 0);
            m_CharmTxt.text = pendantsItem.GetHangWidgetInfo.Charm.ToString();
        }
        else
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Three cases. If this skin and pendant are already previewed, the preview is cleared. If a
    /// preview exists for the same skin, only its pendantID changes and its other fields are kept.
    /// In any other state it is replaced by a new relation that holds just this skin and pendant.
    /// </summary>
    public void UpdatePreview()
    {
        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.WardrobePreviewSkinRelation;
        if (skinRelation != null && skinRelation.skinID == m_SkinID && skinRelation.pendantID == m_SelectedPendantItem.GetHangWidgetInfo.Id)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
        else if (LocalPlayerDatabase.WardrobePreviewSkinRelation != null && LocalPlayerDatabase.WardrobePreviewSkinRelation.skinID == m_SkinID)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation.pendantID = m_SelectedPendantItem.GetHangWidgetInfo.Id;
        }
        else
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = new GameMessages.SkinRelation()
            {
                skinID = m_SkinID,
                pendantID = m_SelectedPendantItem.GetHangWidgetInfo.Id,
            };
        }
    }

    /// <summary>
    /// Follows the same check order as UpdateButtonStatus, so a click does what the label shows:
    /// remove (pendant 0), equip, renew, or open an obtain channel.
    /// </summary>
    private void OnClikMainBtn()
    {
        var pendantID = m_SelectedPendantItem.GetHangWidgetInfo.Id;
        if (LocalPlayerDatabase.IsPendantUsing(pendantID, m_SkinID))
        {
            LocalPlayerDatabase.ChangePendant(m_SkinID, 0, () =>
            {
                UILobby.Current.ShowTips(Localization.CancelSuccess);
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
                m_ChangePendantSkinID = m_SkinID;
                SoundManager.PlayOnce(m_CancelPendantSound);
            });
        }
        else if (LocalPlayerDatabase.IsPendantOwnedAndCanUse(pendantID))
        {
            // Equipping requires the skin itself; removing doesn't check for it.
            if (!LocalPlayerDatabase.IsSkinOwned(m_SkinID))
            {
                UILobby.Current.ShowTips(Localization.NotSkinStr);
                return;
            }
            LocalPlayerDatabase.ChangePendant(m_SkinID, pendantID, () =>
            {
                UILobby.Current.ShowTips(Localization.UsingSuccess);
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
                m_ChangePendantSkinID = m_SkinID;
                m_HangWidgetUseGuide2.SetGuide();
                SoundManager.PlayOnce(m_UsingPendantSound);
                
                if (WardrobeUI.OnUsingPendant != null) {
                    WardrobeUI.OnUsingPendant();
                }
            });
        }
        else if (LocalPlayerDatabase.IsCanRenewPendant(pendantID))
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RenewPendant, pendantID);
        }
        else if (LocalPlayerDatabase.HangWidgetGiftsInfo == null && LocalPlayerDatabase.IsHangWidgetGiftSelling)
        {
            LocalPlayerDatabase.RefreshHangWidgetGiftsInfo(() =>
            {
                ShowObtainChanel(pendantID);
            });
        }
        else
        {
            ShowObtainChanel(pendantID);
        }
    }

    private void ShowObtainChanel(int pendantID)
    {
        // The channel that includes the package is offered only when gifts are on sale and this
        // pendant counts as sold; otherwise the plain pendant channel opens.
        if (LocalPlayerDatabase.IsHangWidgetGiftSelling && LocalPlayerDatabase.ThePendantIsSell(pendantID))
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.ObtainChannel,
                GameMessages.ObtainChannelType.PendantAndPackage);
        }
        else
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.ObtainChannel,
                GameMessages.ObtainChannelType.Pendant);
        }
    }

    //更新 pendantItem 状态
    private void UpdateSelectionState()
    {
        if (m_SelectedPendantItem != null)
        {
            m_ItemName.text = m_SelectedPendantItem.GetHangWidgetInfo.Name;
            // Quality is 1-based: quality 2 picks colour index 1 and UI state 1.
            m_ItemName.color = m_SkinNameColorList[m_SelectedPendantItem.GetHangWidgetInfo.Quality - 1];
            m_DexterityState.State = m_SelectedPendantItem.GetHangWidgetInfo.Quality - 1;
            m_InfoPanel.SetActive(true);
            m_Desc.gameObject.SetActive(false);
        }
        else
        {
            m_InfoPanel.SetActive(false);
            m_Desc.gameObject.SetActive(true);
        }
        // The first use guide is visible exactly when the info panel is hidden.
        m_HangWidgetUseGuide1.SetActive(!m_InfoPanel.activeSelf);
    }

    //显示挂坠技能描述
    private void ShowSkillInfo()
    {
        if (m_SelectedPendantItem != null)
        {
            m_PendantSkillIcon.gameObject.SetActive(true);
            m_PendantSkillDesc.gameObject.SetActive(true);
            // A row with no hang-widget data skips the skill lookup and ends in the None branch.
            var info = m_SelectedPendantItem.GetHangWidgetInfo == null ? null : LocalResources.SkillTable.Find(m_SelectedPendantItem.GetHangWidgetInfo.SkillID);
            if (info != null)
            {
                m_PendantSkillDesc.text = Localization.PendantSkillStr + ":" + info.DescInBattle;
                m_PendantSkillIcon.sprite = SpriteSource.Inst.FindSprite(info.Icon);
            }
            else
            {
                // The icon is hidden, but the description stays visible with the None text.
                m_PendantSkillIcon.gameObject.SetActive(false);
                m_PendantSkillDesc.text = Localization.PendantSkillStr + ":" + Localization.None;
            }
        }
        else
        {
            m_PendantSkillIcon.gameObject.SetActive(false);
            m_PendantSkillDesc.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Walks the player's owned pendants and scrolls to the row of the first one worn on the
    /// current skin. It stops at that pendant even when no row matches it.
    /// </summary>
    public void ScrollToPendants()
    {
        var ownedPendantInfos = LocalPlayerDatabase.PlayerInfo.pendants;
        for (var i = 0; i < LocalPlayerDatabase.PlayerInfo.pendants.Length; i++)
        {
            if (LocalPlayerDatabase.IsPendantUsing(ownedPendantInfos[i].pendantID, m_SkinID))
            {
                var pendantID = ownedPendantInfos[i].pendantID;
                // Filler rows have no hang-widget info, so the null check skips them.
                var index = m_Items.FindIndex(item => item.GetHangWidgetInfo != null && item.GetHangWidgetInfo.Id == pendantID);
                if (index >= 0)
                {
                    m_Scrollview.ScrollToItem(index, true);
                }
                return;
            }
        }
    }

    public void ObtainPendant()
    {
        ObtainChannelCtrl.Inst.ShowObtainChannel(1);
    }

    /// <summary>
    /// Uses the same condition that shows the renew-time button in UpdateButtonStatus, checked
    /// again when clicked.
    /// </summary>
    public void CanRenewPendant()
    {
        if (LocalPlayerDatabase.IsCanRenewPendantShow(m_SelectedPendantItem.GetHangWidgetInfo.Id))
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RenewPendant, m_SelectedPendantItem.GetHangWidgetInfo.Id);
        }
    }
}
