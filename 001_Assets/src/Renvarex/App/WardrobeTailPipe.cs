/*
 * Drives a wardrobe panel that lists the tail pipes of one skin and lets the player equip or
 * unload one. SetSkinID stores the skin and sets a dirty flag, and player info changes set the
 * same flag; the next Update then rebuilds the item list from the tail pipe table, so several
 * changes in one frame cause a single rebuild. Selecting an item through SelectedTailPipe updates
 * the shared preview relation on LocalPlayerDatabase, the charm text, the description and the
 * buttons. The use button calls ChangeDress, and on success the preview is cleared and the skin id
 * is recorded in the static m_ChangeSkinID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WardrobeTailPipe : MonoBehaviour
{
    public AudioItem m_UsingSound;
    public AudioItem m_CancelSound;
    /// <summary>
    /// Static, so it is shared by every instance. SetSkinID resets it to 0 when the skin changes,
    /// and OnUsingSuccess sets it to the current skin after a successful change.
    /// </summary>
    public static int m_ChangeSkinID = 0;
    public Text m_Desc;
    public RectTransform m_Content;
    public TailPipeItem m_TailPipeItem;
    public GameObject m_UnLoadBtn;
    public GameObject m_ObtainBtn;

    public Sprite m_UsingBtnSpr;
    public Sprite m_UnloadBtnSpr;
    public Color m_UsingBtnColor;
    public Color m_UnloadBtnColor;
    public Text m_NotTailPipeDesc;
    public Text m_CharmTxt;
    TailPipeItem m_SelectedTailPipeItem;
    int m_SkinID;
    List<TailPipeItem> m_Items = new List<TailPipeItem>();
    /// <summary>
    /// Set by MarkDirty and cleared in Update after UpdateData has run.
    /// </summary>
    bool m_Dirty;
    void Awake()
    {
        // The template stays hidden; ResizeItems activates each clone made from it.
        m_TailPipeItem.gameObject.SetActive(false);
        m_UnLoadBtn.GetComponent<Button>().onClick.AddListener(OnUseClicked);
        // The handler is removed in OnDestroy, so the static event does not keep calling a
        // destroyed component.
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }
    void OnDisable()
    {
        // Passing null hides the charm panel and clears the preview relation as well as the
        // selection.
        SelectedTailPipe(null);
        if (TailPipeItem.m_SelectItem != null)
        {
            TailPipeItem.m_SelectItem.ClearSelected();
        }
    }
    void OnEnable()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Items are kept while the panel is disabled, so each one is asked to reselect the
            // in-use pipe when the panel is shown again.
            m_Items[i].SelectUsingItem();
        }
    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    void MarkDirty()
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
        if (m_SkinID != skinId)
        {
            if (TailPipeItem.m_SelectItem != null)
            {
                // Runs the current selection's click handler before the skin id changes.
                TailPipeItem.m_SelectItem.OnClickItem();
            }
            m_SkinID = skinId;
            m_ChangeSkinID = 0;

            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            // The rebuild waits for the next Update instead of running here.
            MarkDirty();
        }
    }

    void UpdateData()
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Get(m_SkinID);
        m_Desc.gameObject.SetActive(true);
        m_Desc.text = skinInfo.Desc;
        // Shown by default and hidden once any table entry matches the skin, so it stays visible
        // only when the skin has no tail pipes.
        m_NotTailPipeDesc.gameObject.SetActive(true);
        List<TailPipeInfo> tailPipeInfos = new List<TailPipeInfo>();
        foreach (var item in LocalResources.m_TailPipeTable)
        {
            if (item.SkinID == m_SkinID)
            {
                m_NotTailPipeDesc.gameObject.SetActive(false);
                tailPipeInfos.Add(item);
            }
        }
        // Priority sorts ascending, and equal priorities sort by descending id: for priorities 2
        // and 1, the 1 comes first; for two priority-1 entries with ids 3 and 5, id 5 comes first.
        tailPipeInfos.Sort(new CompareTailPipeInfo());

        // Existing item objects are reused, and only the difference in count is created or
        // destroyed.
        ResizeItems(tailPipeInfos.Count);
        for (int i = 0; i < tailPipeInfos.Count; i++)
        {
            TailPipeInfo tailPipeInfo = tailPipeInfos[i];
            if (tailPipeInfo == null)
            {
                m_Items[i].SetData(null, m_SkinID, this);
            }
            else
            {
                // The entry is looked up again by Id in the same table before it is passed to the
                // item.
                TailPipeInfo serverInfo = LocalResources.m_TailPipeTable.Find(tailPipeInfo.Id);
                m_Items[i].SetData(serverInfo, m_SkinID, this);
            }
        }
        UpdateButtonStatus();
    }

    void ResizeItems(int count)
    {
        while (m_Items.Count < count)
        {
            TailPipeItem nameporpItem = GameObject.Instantiate(m_TailPipeItem);
            nameporpItem.gameObject.SetActive(true);
            nameporpItem.transform.SetParent(m_Content, false);
            m_Items.Add(nameporpItem);
        }

        // Extra items are destroyed from the end of the list.
        while (m_Items.Count > count)
        {
            int lastIndex = m_Items.Count - 1;
            Destroy(m_Items[lastIndex].gameObject);
            m_Items.RemoveAt(lastIndex);
        }
    }
    public void SelectedTailPipe(TailPipeItem tailPipeItem)
    {
        m_SelectedTailPipeItem = tailPipeItem;
        UpdateButtonStatus();
        if (m_SelectedTailPipeItem != null)
        {
            // Selecting the pipe that is already worn clears the preview, and any other pipe is
            // previewed.
            if (LocalPlayerDatabase.IsTailPipeUsing(m_SelectedTailPipeItem.m_TailPipeInfo.Id))
            {
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            }
            else
            {
                UpdatePreview();
            }

            TailPipeInfo tailPipeInfo = LocalResources.m_TailPipeTable.Find(m_SelectedTailPipeItem.m_TailPipeInfo.Id);
            // The charm panel is shown only for a charm above 0.
            m_CharmTxt.transform.parent.gameObject.SetActive(tailPipeInfo.Charm > 0);
            m_CharmTxt.text = tailPipeInfo.Charm.ToString();
        }
        else
        {
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }

        // The tail pipe description is shown while a preview is active; otherwise the skin
        // description is shown.
        if (LocalPlayerDatabase.WardrobePreviewSkinRelation != null)
        {
            m_Desc.text = m_SelectedTailPipeItem.m_TailPipeInfo.Desc;
        }
        else
        {
            SkinInfo skinInfo = LocalResources.SkinTable.Get(m_SkinID);
            m_Desc.text = skinInfo.Desc;
        }
    }
    public void UpdatePreview()
    {
        GameMessages.SkinRelation previewSkinRelation = LocalPlayerDatabase.WardrobePreviewSkinRelation;
        // Assumes an item is selected. It toggles the preview: if the same skin and pipe are
        // already previewed, the preview is cleared; if another relation exists, it is changed in
        // place; if there is none, a new one is created.
        if (previewSkinRelation != null && previewSkinRelation.skinID == m_SelectedTailPipeItem.m_SkinId && previewSkinRelation.tailPipeID == m_SelectedTailPipeItem.m_TailPipeInfo.Id)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
        else if (previewSkinRelation != null)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation.skinID = m_SelectedTailPipeItem.m_SkinId;
            LocalPlayerDatabase.WardrobePreviewSkinRelation.tailPipeID = m_SelectedTailPipeItem.m_TailPipeInfo.Id;
        }
        else
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = new GameMessages.SkinRelation()
            {
                skinID = m_SelectedTailPipeItem.m_SkinId,
                tailPipeID = m_SelectedTailPipeItem.m_TailPipeInfo.Id,
            };
        }
    }

    public void UpdateButtonStatus()
    {
        // Both buttons are hidden first, and at most one branch below shows one again.
        m_UnLoadBtn.gameObject.SetActive(false);
        m_ObtainBtn.gameObject.SetActive(false);
        // Obtain is offered only when the skin is owned, an item is selected and its pipe is not
        // owned.
        if (LocalPlayerDatabase.IsSkinOwned(m_SkinID) && m_SelectedTailPipeItem != null && !LocalPlayerDatabase.IsTailPipeOwned(m_SelectedTailPipeItem.m_TailPipeInfo.Id))
        {
            m_ObtainBtn.gameObject.SetActive(true);
        }
        else if (m_SelectedTailPipeItem == null || !LocalPlayerDatabase.IsSkinOwned(m_SkinID))
        {
            // In this branch the unload button stays hidden; only its label, sprite and colour are
            // reset to the "use" look.
            m_UnLoadBtn.GetComponentInChildren<Text>().text = Localization.Use;
            m_UnLoadBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
            m_UnLoadBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
        }
        else
        {
            m_UnLoadBtn.gameObject.SetActive(true);
            m_UnLoadBtn.GetComponentInChildren<Image>().material = null;
            // The label switches to unload when the selected pipe is the one in use.
            if (LocalPlayerDatabase.IsTailPipeUsing(m_SelectedTailPipeItem.m_TailPipeInfo.Id))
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
    void OnUseClicked()
    {
        // Does nothing when the selected item has no tail pipe info.
        if (m_SelectedTailPipeItem.m_TailPipeInfo == null)
        {
            return;
        }
        if (LocalPlayerDatabase.IsTailPipeUsing(m_SelectedTailPipeItem.m_TailPipeInfo.Id))
        {
            // For a worn pipe, the same call is made with 0 as the tail pipe id, followed by the
            // cancel sound.
            LocalPlayerDatabase.ChangeDress(
                m_SelectedTailPipeItem.m_SkinId, 0, GameMessages.LayoutBoxState.TailPipe,
                () =>
                {
                    OnUsingSuccess();
                    SoundManager.PlayOnce(m_CancelSound);
                });
            return;
        }
        LocalPlayerDatabase.ChangeDress(
            m_SelectedTailPipeItem.m_SkinId, m_SelectedTailPipeItem.m_TailPipeInfo.Id, GameMessages.LayoutBoxState.TailPipe,
            () =>
            {
                OnUsingSuccess();
                SoundManager.PlayOnce(m_UsingSound);
                // The static WardrobeUI callback runs only after equipping, not after unloading.
                if (WardrobeUI.OnUsingTailPipe != null)
                {
                    WardrobeUI.OnUsingTailPipe();
                }
            });
    }
    void OnUsingSuccess()
    {
        UILobby.Current.ShowTips(Localization.ChangeSuccess);
        m_ChangeSkinID = m_SkinID;

        // A preview is cleared once the change succeeds, so the panel shows what is actually worn.
        if(LocalPlayerDatabase.WardrobePreviewSkinRelation != null)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
    }
    public void ObtainTailPipe()
    {
        // The skin id is passed to EvolutionUI before the obtain channel confirmation opens.
        EvolutionUI.SetShowSkinID(m_SkinID);
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.ObtainChannel, GameMessages.ObtainChannelType.TailPipe);
    }
    public void OnClickGrayBtn()
    {
        // Tells the player whether the skin itself is missing or the pipe simply cannot be worn
        // yet.
        if(!LocalPlayerDatabase.IsSkinOwned(m_SkinID))
        {
            UILobby.Current.ShowTips(Localization.NotSkinStr);
        }
        else
        {
            UILobby.Current.ShowTips(Localization.NotDressStr);
        }
    }

    /// <summary>
    /// Orders tail pipes by ascending Priority, and breaks ties by descending Id.
    /// </summary>
    class CompareTailPipeInfo : IComparer<TailPipeInfo>
    {
        public int Compare(TailPipeInfo a, TailPipeInfo b)
        {
            if (a.Priority == b.Priority)
            {
                return -a.Id.CompareTo(b.Id);
            }
            return a.Priority.CompareTo(b.Priority);
        }
    }
}
