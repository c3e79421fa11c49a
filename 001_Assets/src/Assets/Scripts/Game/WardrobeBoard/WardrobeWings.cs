/*
 * Shows the back accessories (wings) that belong to the currently chosen skin and lets the player
 * preview, wear, remove or obtain them. SetSkinID and player-info changes only raise a dirty flag.
 * Update then rebuilds the list at most once per frame through UpdateData, which reuses or creates
 * WingsItem cards and hands each its data. Cards call back into SelectedWings, which drives the
 * preview relation in LocalPlayerDatabase, the charm label, the description and the button state.
 * OnUseClicked toggles wearing through ChangeDress, with a success callback that plays a sound and
 * clears the preview.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class WardrobeWings : MonoBehaviour
{
    public AudioItem m_UsingSound;          // 使用背饰音效
    public AudioItem m_CancelSound;         // 取消背饰音效
    /// <summary>
    /// Static, so it is shared across instances. It is reset to 0 when the skin changes and set to
    /// the current skin after a successful wear or removal.
    /// </summary>
    public static int m_ChangeSkinID;       // 当前已更改的皮肤ID

    public Text m_Desc;                     // 背饰描述
    public RectTransform m_Content;         // 背饰列表区域

    public WingsItem m_WingsItem;             // 背饰列表项
    public GameObject m_UnLoadBtn;          // 卸载按钮
    public GameObject m_ObtainBtn;          // 获得背饰按钮
    public Sprite m_UsingBtnSpr;            // 使用背饰按钮图片
    public Sprite m_UnloadBtnSpr;           // 卸载背饰按钮图片
    public Color m_UsingBtnColor;           // 使用背饰按钮颜色
    public Color m_UnloadBtnColor;          // 卸载背饰按钮颜色
    public Text m_NotTailPipeDesc;          // 该套装没有背饰说明
    public Text m_CharmTxt;                 // 魅力
    
    /// <summary>
    /// Null when nothing is selected; UpdateButtonStatus and OnUseClicked rely on it being the card
    /// the player last picked.
    /// </summary>
    private WingsItem m_SelectedWingItem;          // 当前已选中的背饰项
    /// <summary>
    /// Card pool; ResizeItems grows and shrinks it from the end so existing cards are reused across
    /// rebuilds.
    /// </summary>
    private List<WingsItem> m_Items = new List<WingsItem>();

    private int m_SkinID;
    /// <summary>
    /// Lets several change notifications within one frame cost a single rebuild in Update.
    /// </summary>
    private bool m_Dirty;

    void Awake()
    {
        // The inspector card serves only as a clone template, so it is hidden.
        m_WingsItem.gameObject.SetActive(false);
        m_UnLoadBtn.GetComponent<Button>().onClick.AddListener(OnUseClicked);
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }

    void OnDisable()
    {
        // Clears the selection and any preview, then the static selected card, so reopening the
        // panel starts clean.
        SelectedWings(null);
        if (WingsItem.m_SelectItem != null)
            WingsItem.m_SelectItem.ClearSelected();
    }

    void OnEnable()
    {
        // After OnDisable cleared the static selection, this re-selects whichever card is
        // currently worn.
        for (int i = 0; i < m_Items.Count; i++)
            m_Items[i].SelectUsingItem();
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

    // 传入皮肤ID，刷新相应皮肤对应的背饰
    public void SetSkinID(int skinId)
    {
        // Passing the current skin again does nothing, so the list is rebuilt only when the skin
        // actually changes.
        if (m_SkinID != skinId)
        {
            // M-13495游戏下载-尾迹界面点击购买，跳转到背饰界面（购买皮肤）查看背饰界面 = = 背饰预览界面，这个时候退出背饰预览界面tail锁默认就不需要穿戴了了
            if (TailPipeItem.m_SelectItem != null)
                TailPipeItem.m_SelectItem.OnClickItem();
            m_SkinID = skinId;
            // Clears the record of a dress change, since it belonged to the previous skin.
            m_ChangeSkinID = 0;

            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            MarkDirty();
        }
    }

    // 刷新背饰列表
    void UpdateData()
    {
        // Uses m_SkinID as a key into the skin table; the skin description is shown until a wing
        // with a preview is selected.
        SkinInfo info = LocalResources.SkinTable.Get(m_SkinID);
        
        m_Desc.gameObject.SetActive(true);      // 显示皮肤说明
        m_Desc.text = info.Desc;
        
        // Shown by default; the loop hides it as soon as any wing matches the skin.
        m_NotTailPipeDesc.gameObject.SetActive(true);       // 显示说明文字

        List<WingsInfo> wings = new List<WingsInfo>();
        foreach (WingsInfo w in LocalResources.m_WingsTable)     // 取所有的背饰
        {
            if (w.SkinID == m_SkinID)   // 如果该背饰属于当前皮肤
            {
                m_NotTailPipeDesc.gameObject.SetActive(false);     // 该皮肤有背饰，所以不显示说明文字
                wings.Add(w);
            }
        }

        // Sorted by ascending Priority, with ties broken by descending Id. For example, (P1,id5),
        // (P1,id8), (P0,id3) becomes id3, id8, id5.
        wings.Sort(new CompareWingsInfo());

        ResizeItems(wings.Count);
        for (int i = 0; i < wings.Count; i++)
        {
            WingsInfo info2 = wings[i];
            if (info2 == null)
            {
                m_Items[i].SetData(null, m_SkinID, this);
            }
            else
            {
                // Each card gets the wing looked up again by Id in the wings table, not the list
                // entry itself.
                WingsInfo data = LocalResources.m_WingsTable.Find(info2.Id);
                // SetData refreshes the card, and a card for the worn wing selects itself, which
                // calls back into SelectedWings.
                m_Items[i].SetData(data, m_SkinID, this);
            }
        }
        // Runs after the cards, since their auto-selection may have changed m_SelectedWingItem.
        UpdateButtonStatus();
    }

    void ResizeItems(int count)
    {
        while (m_Items.Count < count)
        {
            WingsItem item = Object.Instantiate(m_WingsItem);
            item.gameObject.SetActive(true);
            // Passing false keeps the clone's local layout values under the content rect rather
            // than its world position.
            item.transform.SetParent(m_Content, false);
            m_Items.Add(item);
        }

        while (m_Items.Count > count)
        {
            int index = m_Items.Count - 1;
            // Shrinks from the end, so the cards that remain keep their list positions.
            Destroy(m_Items[index].gameObject);
            m_Items.RemoveAt(index);
        }
    }

    // 选择背饰事件
    public void SelectedWings(WingsItem wingsItem)
    {
        // Called with null by OnDisable and when a card is clicked a second time.
        m_SelectedWingItem = wingsItem;

        UpdateButtonStatus();

        if (m_SelectedWingItem != null)
        {
            // Selecting a wing that is already worn needs no preview, so the preview is cleared.
            // Any other wing goes through UpdatePreview, which may toggle it on or off.
            if (LocalPlayerDatabase.IsWingsUsing(m_SelectedWingItem.m_WingsInfo.Id))
                LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            else
                UpdatePreview();

            // 魅力
            WingsInfo info = LocalResources.m_WingsTable.Find(m_SelectedWingItem.m_WingsInfo.Id);
            // The charm row is hidden when the wing adds no charm, that is, when Charm is 0 or
            // less.
            m_CharmTxt.transform.parent.gameObject.SetActive(info.Charm > 0);
            m_CharmTxt.text = info.Charm.ToString();
        }
        else
        {
            m_CharmTxt.transform.parent.gameObject.SetActive(false);
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }

        // The wing description appears only while a preview relation exists; otherwise the skin
        // description comes back.
        if (LocalPlayerDatabase.WardrobePreviewSkinRelation != null)
        {
            m_Desc.text = m_SelectedWingItem.m_WingsInfo.Desc;
        }
        else
        {
            SkinInfo skinInfo = LocalResources.SkinTable.Get(m_SkinID);
            m_Desc.text = skinInfo.Desc;
        }
    }

    // 单个背饰模型预览
    public void UpdatePreview()
    {
        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.WardrobePreviewSkinRelation;
        // Three cases: the same skin and wing are already previewed (toggle off), a different
        // preview exists (retarget it in place), or there is none (create one).
        if (skinRelation != null && skinRelation.skinID == m_SelectedWingItem.m_SkinId &&
            skinRelation.wingsID == m_SelectedWingItem.m_WingsInfo.Id)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
        }
        else if (skinRelation != null)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation.skinID = m_SelectedWingItem.m_SkinId;
            LocalPlayerDatabase.WardrobePreviewSkinRelation.wingsID = m_SelectedWingItem.m_WingsInfo.Id;
        }
        else
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = new GameMessages.SkinRelation()
            {
                skinID = m_SelectedWingItem.m_SkinId,
                wingsID = m_SelectedWingItem.m_WingsInfo.Id
            };
        }
    }

    // 刷新穿戴和卸载按钮状态
    public void UpdateButtonStatus()
    {
        // Both buttons start hidden; at most one is re-shown below.
        m_UnLoadBtn.gameObject.SetActive(false);
        m_ObtainBtn.gameObject.SetActive(false);

        // If the skin is owned and a wing is selected but not owned, only the obtain button
        // appears.
        if (LocalPlayerDatabase.IsSkinOwned(m_SkinID) && m_SelectedWingItem != null &&
            !LocalPlayerDatabase.IsWingsOwned(m_SelectedWingItem.m_WingsInfo.Id))
            m_ObtainBtn.gameObject.SetActive(true);
        else if (m_SelectedWingItem == null || !LocalPlayerDatabase.IsSkinOwned(m_SkinID))
        {
            // 未选中背饰状态
            m_UnLoadBtn.GetComponentInChildren<Text>().text = Localization.Use;
            m_UnLoadBtn.GetComponentInChildren<Image>().sprite = m_UsingBtnSpr;
            m_UnLoadBtn.GetComponentInChildren<Text>().color = m_UsingBtnColor;
        }
        else
        {
            m_UnLoadBtn.gameObject.SetActive(true);

            // Reached only when the skin is owned and a selected wing is owned. The button's image
            // material is cleared here.
            m_UnLoadBtn.GetComponentInChildren<Image>().material = null;
            // The label toggles: a worn wing shows the remove style, any other owned wing shows
            // the Use style.
            if (LocalPlayerDatabase.IsWingsUsing(m_SelectedWingItem.m_WingsInfo.Id))
            {
                // 穿戴状态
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

    // 穿戴背饰
    void OnUseClicked()
    {
        // The wear button is shown only when a card is selected, so m_SelectedWingItem is read
        // without a null check.
        if (m_SelectedWingItem.m_WingsInfo == null)
            return;

        if (LocalPlayerDatabase.IsWingsUsing(m_SelectedWingItem.m_WingsInfo.Id))
        {
            // Passing wing ID 0 for the skin takes the worn wing off; the callback plays the
            // cancel sound.
            LocalPlayerDatabase.ChangeDress(m_SelectedWingItem.m_SkinId, 0, LayoutBoxState.Wing, () =>
            {
                OnUsingSuccess();
                SoundManager.PlayOnce(m_CancelSound);
            });
        }
        else
        {
            LocalPlayerDatabase.ChangeDress(m_SelectedWingItem.m_SkinId, m_SelectedWingItem.m_WingsInfo.Id, LayoutBoxState.Wing, () =>
            { 
                OnUsingSuccess();
                SoundManager.PlayOnce(m_UsingSound);
                // The optional static hook fires only on wearing, never on removal.
                if (WardrobeUI.OnUsingTailPipe != null)
                    WardrobeUI.OnUsingTailPipe();
            });
        }
    }

    // 穿戴背饰成功操作
    void OnUsingSuccess()
    {
        UILobby.Current.ShowTips(Localization.ChangeSuccess);
        // Records which skin's dress was changed, and drops the preview so the worn look is shown
        // instead.
        m_ChangeSkinID = m_SkinID;
        if (LocalPlayerDatabase.WardrobePreviewSkinRelation != null)
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
    }

    // 获得背饰
    public void ObtainWings()
    {
        // The skin ID is handed to EvolutionUI before the obtain-channel dialog opens.
        EvolutionUI.SetShowSkinID(m_SkinID);
        ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.ObtainChannel, ObtainChannelType.Wings);
    }

    // 点击穿戴按钮（置灰）
    public void OnClickGrayBtn()
    {
        // The tip for a greyed-out button names which is missing: the skin first, otherwise the
        // wing.
        if (!LocalPlayerDatabase.IsSkinOwned(m_SkinID))
            UILobby.Current.ShowTips(Localization.NotSkinStr);
        else
            UILobby.Current.ShowTips(Localization.NotDressStr);
    }
    
    private class CompareWingsInfo : IComparer<WingsInfo>
    {
        public int Compare(WingsInfo a, WingsInfo b)
        {
            // Equal priorities compare by negated Id, so higher Ids sort first within a priority.
            if (a.Priority == b.Priority)
                return -a.Id.CompareTo(b.Id);
            return a.Priority.CompareTo(b.Priority);
        }
    }

}
