/*
 * Shows the ornaments that belong to one skin in a wardrobe list and lets the player preview,
 * equip or remove the selected one. SetSkinID or any player-info change sets a dirty flag, and the
 * next Update rebuilds the rows from the decoration table, sorted and matched against the player's
 * decoration drop items. SelectedOrnaments is where a selection lands: it sets the buttons, the
 * charm label and the shared preview relation in LocalPlayerDatabase. The unload button then calls
 * ChangeDress, and a success records the skin in the static m_ChangeOrnamentSkinID, which a skin
 * switch resets to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WardrobeOrnament : MonoBehaviour
{
    public AudioItem m_UsingOrnamentSound;
    public AudioItem m_CancelOrnamentSound;
    /// <summary>
    /// Static, so every instance shares it and other code can read it by type name; set to the
    /// shown skin after a successful change and reset to 0 by SetSkinID.
    /// </summary>
    public static int m_ChangeOrnamentSkinID = 0;

    public Text m_Desc;
    public RectTransform m_Content;
    /// <summary>
    /// Hidden template; ResizeItems clones it into m_Content, one clone per row.
    /// </summary>
    public OrnamentsItem m_OrnamentsItem;
    public GameObject m_UnLoadBtn; // 卸下按钮
    public GameObject m_ObtainBtn; // 获取按钮
    public Sprite m_UsingBtnSpr; // 使用贴图
    public Sprite m_UnloadBtnSpr; // 卸下贴图
    public Color m_UsingBtnColor; // 使用字体颜色
    public Color m_UnloadBtnColor; // 卸载字体颜色
    public Text m_NotOrnamentDesc; // 没有装扮时的描述

    public Text m_CharmTxt;

    private OrnamentsItem m_SelectedOrnamentsItem; //选择的装扮

    /// <summary>
    /// Rows are kept between rebuilds, so a rebuild only creates or destroys the difference in
    /// count.
    /// </summary>
    private List<OrnamentsItem> m_Items = new List<OrnamentsItem>();

    int m_SkinID = 0;
    /// <summary>
    /// Set by player-info events or a skin change and consumed once in Update, so several changes
    /// in one frame cause a single rebuild.
    /// </summary>
    private bool m_Dirty;

    void Awake()
    {
        m_OrnamentsItem.gameObject.SetActive(false);

        m_UnLoadBtn.GetComponent<Button>().onClick.AddListener(OnUseClicked);

        // Removed again in OnDestroy; otherwise the static event would keep calling MarkDirty on a
        // destroyed object.
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }

    void OnDisable()
    {
        // Passing null hides the charm label and clears the shared preview relation, so leaving
        // the panel drops any preview.
        SelectedOrnaments(null);
        if (OrnamentsItem.m_SelectItem != null)
        {
            OrnamentsItem.m_SelectItem.ClearSelected();
        }
    }
    void OnEnable()
    {
        // Each row marks itself again from the player's current equipment whenever the panel is
        // shown.
        for (var i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].SelectUsingItem();
        }
    }

    /// <summary>
    /// Orders by ShowPriority ascending and, for equal priority, by Id descending: (priority 1, id
    /// 5), (1, 9), (0, 3) sort as (0, 3), (1, 9), (1, 5).
    /// </summary>
    private class CompareDecorationInfo : IComparer<DecorationInfo>
    {
        public int Compare(DecorationInfo a, DecorationInfo b)
        {
            if (a.ShowPriority == b.ShowPriority)
            {
                return -a.Id.CompareTo(b.Id);
            }
            return a.ShowPriority.CompareTo(b.ShowPriority);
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
        // The same skin is a no-op, so repeated calls keep the current selection and charm label.
        if (m_SkinID != skinId)
        {
            if (OrnamentsItem.m_SelectItem != null)
            {
                // The selected row gets its click while m_SkinID still holds the old skin.
                OrnamentsItem.m_SelectItem.OnClickItem();
            }
            m_SkinID = skinId;
            m_ChangeOrnamentSkinID = 0;
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            MarkDirty();
        }
    }
    /// <summary>
    /// Rebuilds rows for m_SkinID: collects the decorations whose SkinID matches, sorts them, sizes
    /// the row pool to that count and gives each row the result of looking up that decoration Id
    /// among the player's decoration drop items.
    /// </summary>
    private void UpdateData()
    {
        var info = LocalResources.SkinTable.Get(m_SkinID);
        m_Desc.gameObject.SetActive(true);
        m_Desc.text = info.Desc;
        // Shown first and hidden as soon as one matching decoration is found, so it stays visible
        // only for a skin that has none.
        m_NotOrnamentDesc.gameObject.SetActive(true);
        
        // 先排序，之后再加载
        List<DecorationInfo> list = new List<DecorationInfo>();
        foreach (var ornament in LocalResources.DecorationTable)
        {
            if (ornament.SkinID == m_SkinID)
            {
                m_NotOrnamentDesc.gameObject.SetActive(false);
                list.Add(ornament);
            }
        }
        list.Sort(new CompareDecorationInfo());

        // Must run before the loop so that m_Items has exactly list.Count rows to index.
        ResizeItems(list.Count);
        for (var i = 0; i < list.Count; i++)
        {
            var infoTmp = list[i];
            if (infoTmp == null)
            {
                m_Items[i].SetData(null, m_SkinID, this);
            }
            else
            {
                var item = LocalPlayerDatabase.FindDropItemFromTypeId(infoTmp.Id, DropItemType.Decoration);
                m_Items[i].SetData(item, m_SkinID, this);
            }
        }
        UpdateButtonStatus();
    }

    /// <summary>
    /// Grows by cloning the template and shrinks by destroying from the end, so rows below the new
    /// count are reused. SetParent with false keeps the clone's local layout instead of its world
    /// position.
    /// </summary>
    private void ResizeItems(int count)
    {
        while (m_Items.Count < count)
        {
            OrnamentsItem pendantInfo = Instantiate<OrnamentsItem>(m_OrnamentsItem);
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
    
    public void SelectedOrnaments(OrnamentsItem ornamentsItem)
    {
        m_SelectedOrnamentsItem = ornamentsItem;
        UpdateButtonStatus();
        if (m_SelectedOrnamentsItem != null)
        {
            if (LocalPlayerDatabase.IsOrnamentUsing(m_SelectedOrnamentsItem.m_DropItem.Id))
            {
                // An ornament that is already worn needs no preview, so the relation is cleared
                // instead of set.
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            }
            else
            {
                UpdatePreview();
            }
            DecorationInfo info = LocalResources.DecorationTable.Find(m_SelectedOrnamentsItem.m_DropItem.Id);
            // The charm label's parent is shown only for a positive Charm; the text is set either
            // way.
            m_CharmTxt.transform.parent.gameObject.SetActive(info.Charm > 0);
            m_CharmTxt.text = info.Charm.ToString();
        }
        else
        {
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
    }

    /// <summary>
    /// Acts as a toggle: selecting the ornament already previewed for the same skin clears the
    /// preview. Otherwise the existing relation is changed in place, or a new one is made from the
    /// selected row's skin and ornament.
    /// </summary>
    public void UpdatePreview()
    {
        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.WardrobePreviewSkinRelation;
        if (skinRelation != null && skinRelation.skinID == m_SelectedOrnamentsItem.m_SkinId && skinRelation.ornamentID == m_SelectedOrnamentsItem.m_DropItem.Id)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
        else
        {
            if(skinRelation != null)
            {
                LocalPlayerDatabase.WardrobePreviewSkinRelation.skinID = m_SelectedOrnamentsItem.m_SkinId;
                LocalPlayerDatabase.WardrobePreviewSkinRelation.ornamentID = m_SelectedOrnamentsItem.m_DropItem.Id;
            }
            else
            {
                LocalPlayerDatabase.WardrobePreviewSkinRelation = new GameMessages.SkinRelation()
                {
                    skinID = m_SelectedOrnamentsItem.m_SkinId,
                    ornamentID = m_SelectedOrnamentsItem.m_DropItem.Id,
                };
            }
        }
    }

    /// <summary>
    /// Hides both buttons, then picks one state. A selected ornament the player doesn't own shows
    /// the obtain button. With no selection or an unowned skin, the unload button stays hidden but
    /// is styled as Use. Otherwise it is shown, as Unload when the ornament is worn and as Use when
    /// not.
    /// </summary>
    public void UpdateButtonStatus()
    {
        m_UnLoadBtn.gameObject.SetActive(false);
        m_ObtainBtn.gameObject.SetActive(false);
        if (m_SelectedOrnamentsItem != null && !LocalPlayerDatabase.IsOrnamentOwned(m_SelectedOrnamentsItem.m_DropItem.Id))
        {
            m_ObtainBtn.gameObject.SetActive(true);
        }
        else if (m_SelectedOrnamentsItem == null || !LocalPlayerDatabase.IsSkinOwned(m_SkinID))
        {
            m_UnLoadBtn.GetComponentInChildren<Text>().text = Localization.Use;
            m_UnLoadBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
            m_UnLoadBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
        }
        else
        {
            m_UnLoadBtn.gameObject.SetActive(true);
            // A null material makes the image fall back to the default UI material.
            m_UnLoadBtn.GetComponentInChildren<Image>().material = null;

            if (LocalPlayerDatabase.IsOrnamentUsing(m_SelectedOrnamentsItem.m_DropItem.Id))
            {
                m_UnLoadBtn.GetComponentInChildren<Text>().text = Localization.UnLoadStr;
                m_UnLoadBtn.GetComponentInChildren<Image>().sprite = m_UnloadBtnSpr;
                m_UnLoadBtn.GetComponentInChildren<Text>().color = m_UnloadBtnColor;
            }
            else
            {
                m_UnLoadBtn.GetComponentInChildren<Text>().text = Localization.Use;
                m_UnLoadBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
                m_UnLoadBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
            }
        }
    }
    
    private void OnUseClicked()
    {
        if (m_SelectedOrnamentsItem.m_DropItem == null) return;
        if (LocalPlayerDatabase.IsOrnamentUsing(m_SelectedOrnamentsItem.m_DropItem.Id))
        {
            // Passing 0 as the ornament id takes the worn ornament off that skin; only the success
            // callback plays the cancel sound.
            LocalPlayerDatabase.ChangeDress(m_SelectedOrnamentsItem.m_SkinId, 0, GameMessages.LayoutBoxState.Ornament, () =>
            {
                OnUsingSuccess();
                SoundManager.PlayOnce(m_CancelOrnamentSound);
            }, null);
        }
        else
        {
            LocalPlayerDatabase.ChangeDress(m_SelectedOrnamentsItem.m_SkinId, m_SelectedOrnamentsItem.m_DropItem.Id, GameMessages.LayoutBoxState.Ornament, () =>
            {
                OnUsingSuccess();
                SoundManager.PlayOnce(m_UsingOrnamentSound);
                // This static notification is raised only after equipping, never after a removal.
                if (WardrobeUI.OnUsingOrnament != null) {
                    WardrobeUI.OnUsingOrnament();
                }
            }, null);
        }
    }
    
    private void OnUsingSuccess()
    {
        UILobby.Current.ShowTips(Localization.ChangeSuccess);
        // Marks this skin as the one last changed; SetSkinID puts it back to 0.
        m_ChangeOrnamentSkinID = m_SkinID;
        if (LocalPlayerDatabase.WardrobePreviewSkinRelation != null)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
    }

    public void ObtainOrnament()
    {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.ObtainChannel, GameMessages.ObtainChannelType.Ornament);
    }

    public void OnShowPromptPopup()
    {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OrnamentComposePrompt);
    }

    public void OnClickGrayBtn()
    {
        // Shows one tip when the skin isn't owned and a different one when it is.
        if (!LocalPlayerDatabase.IsSkinOwned(m_SkinID))
        {
            UILobby.Current.ShowTips(Localization.NotSkinStr);
        }
        else
        {
            UILobby.Current.ShowTips(Localization.NotDressStr);
        }
    }
}
