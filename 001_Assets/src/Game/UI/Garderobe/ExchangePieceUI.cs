/*
 * Lists the skins whose pieces can be exchanged and rebuilds the rows once per frame after store
 * or player info changes. The pieces on chosen rows are added up, and the exchange button appears
 * from 5 pieces upward. Exchanging sends the chosen skin IDs and shows the returned amount in a
 * reward popup. The first exchange goes through a tips popup until a preference key is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExchangePieceUI : MonoBehaviour
{
    public Transform m_Content;

    public ExchangePieceSkinItem m_ItemPrefab;

    public CommonRewardPopupUI m_RewardPopup;

    public Text m_ExchangeProportion;

    public GameObject m_ExchangeBtn;

    public GameObject m_Lable;

    public UIStateItem m_Tips;

    public UIPopup m_ExChangedPieceTipsUI;

    public string m_IsShowTipsKey;

    public UIStateItem m_AllChoseBtn;

    private List<ExchangePieceSkinItem> m_Items = new List<ExchangePieceSkinItem>();

    private List<GameMessages.SkinPieceInfo> m_ShowSkinInfos = new List<GameMessages.SkinPieceInfo>();

    private List<int> m_ChoseSkinIDs = new List<int>();

    private int m_TotalPieceNum;

    /// <summary>
    /// Starts true so the first Update builds the list; MarkDirty only sets it, so several events
    /// in one frame cause one rebuild.
    /// </summary>
    private bool m_Dirty = true;

    private void Start()
    {
        m_ItemPrefab.gameObject.SetActive(false);
        LocalPlayerDatabase.OnStoreInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
        LocalPlayerDatabase.InitStoreInfoData(null);
    }

    /// <summary>
    /// The database events are reached through the class, so without removing the handlers they
    /// would keep calling MarkDirty on this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        LocalPlayerDatabase.OnStoreInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    private void OnEnable()
    {
        MarkDirty();
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateItems();
            // After a rebuild, if the all-chose button was in state 1, every toggle is cleared and
            // the button goes back to state 0; in state 0, reused rows keep their toggle values.
            if (m_AllChoseBtn.State == 1)
            {
                OnClickAllUnChoseBtn();
            }
            m_Dirty = false;
        }
    }

    private void MarkDirty()
    {
        m_Dirty = true;
    }

    private void UpdateItems()
    {
        // With no player info the rows stay as they are, and Update still clears m_Dirty, so the
        // list waits for the next change event.
        if (LocalPlayerDatabase.PlayerInfo == null)
        {
            return;
        }
        GameMessages.SkinPieceInfo[] skinsOwnedPiece = LocalPlayerDatabase.PlayerInfo.skinsOwnedPiece;
        m_ShowSkinInfos.Clear();
        // Shown first and hidden once any skin qualifies, so it stays visible only when nothing is
        // listed.
        m_Lable.SetActive(true);
        m_TotalPieceNum = 0;
        int num = 0;
        for (int i = 0; i < skinsOwnedPiece.Length; i++)
        {
            GameMessages.SkinStoreItemInfo skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(skinsOwnedPiece[i].skinID, StoreData.BuyForeverSec);
            // A skin is listed only if it has a forever store entry, a nonzero ID, is owned
            // forever and has at least one piece; for example, a skin owned forever with 3 pieces
            // is listed, while the same skin with 0 pieces is skipped.
            if (skinStoreItemInfo == null || skinsOwnedPiece[i].skinID == 0 || !LocalPlayerDatabase.HasForeverOfSkin(skinsOwnedPiece[i].skinID) || skinsOwnedPiece[i].pieceNum <= 0)
            {
                continue;
            }
            num += skinsOwnedPiece[i].pieceNum;
            GameMessages.SkinPieceInfo item = skinsOwnedPiece[i];
            m_ShowSkinInfos.Add(item);
            m_Lable.SetActive(false);
        }
        if (num == 0)
        {
            m_Tips.gameObject.SetActive(false);
        }
        ResizeItems(m_ShowSkinInfos.Count);
        for (int j = 0; j < m_ShowSkinInfos.Count; j++)
        {
            // Prefers the seven-day store entry and falls back to the forever entry, which the
            // filter above already found, so info is not null here.
            GameMessages.SkinStoreItemInfo info = LocalPlayerDatabase.FindSkinStoreItemInfo(m_ShowSkinInfos[j].skinID, StoreData.BuySevenDaySec) ?? LocalPlayerDatabase.FindSkinStoreItemInfo(m_ShowSkinInfos[j].skinID, StoreData.BuyForeverSec);
            m_Items[j].UpdateInfo(info);
        }
        UpdateTotalPieceNum();
        m_AllChoseBtn.gameObject.SetActive((num > 0) ? true : false);
    }

    /// <summary>
    /// Rebuilds the chosen total and ID list from the toggle states. It runs after a rebuild, after
    /// select-all or unselect-all, and from each row's callback. A total of 0 sets tips state 0 and
    /// 1–4 sets tips state 1. A total of 5 or more hides the tips and shows the exchange button;
    /// for example, chosen rows with 2 and 4 pieces give 6.
    /// </summary>
    private void UpdateTotalPieceNum()
    {
        m_ChoseSkinIDs.Clear();
        m_TotalPieceNum = 0;
        bool flag = false;
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_TotalPieceNum += m_Items[i].GetChoseSkinPiece();
            int choseSkinID = m_Items[i].GetChoseSkinID();
            if (choseSkinID != 0)
            {
                m_ChoseSkinIDs.Add(choseSkinID);
            }
        }
        m_Tips.gameObject.SetActive((m_TotalPieceNum >= 5) ? false : true);
        if (m_TotalPieceNum == 0)
        {
            m_Tips.State = 0;
        }
        else if (m_TotalPieceNum > 0 && m_TotalPieceNum < 5)
        {
            m_Tips.State = 1;
        }
        if (m_TotalPieceNum >= 5)
        {
            flag = true;
        }
        if (flag)
        {
            m_ExchangeBtn.gameObject.SetActive(true);
        }
        else
        {
            m_ExchangeBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Grows by cloning the prefab, which Start deactivated, so each clone must be activated and
    /// hooked to UpdateTotalPieceNum. It shrinks by destroying rows from the end, so the remaining
    /// rows keep their order.
    /// </summary>
    private void ResizeItems(int count)
    {
        while (m_Items.Count < count)
        {
            ExchangePieceSkinItem exchangePieceSkinItem = Object.Instantiate(m_ItemPrefab);
            exchangePieceSkinItem.m_ItemValueChaned = UpdateTotalPieceNum;
            exchangePieceSkinItem.gameObject.SetActive(true);
            // Passing false keeps the clone's local layout values instead of its world position.
            exchangePieceSkinItem.transform.SetParent(m_Content, false);
            m_Items.Add(exchangePieceSkinItem);
        }
        while (m_Items.Count > count)
        {
            int index = m_Items.Count - 1;
            Object.Destroy(m_Items[index].gameObject);
            m_Items.RemoveAt(index);
        }
    }

    private void ShowDefaultTxt()
    {
        m_ExchangeProportion.text = string.Empty;
    }

    /// <summary>
    /// Formats the skin's ExchangeNum into the localized proportion text.
    /// </summary>
    private void ShowExchangeTxt(GameMessages.SkinPieceInfo currPieceInfo)
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Get(currPieceInfo.skinID);
        m_ExchangeProportion.text = string.Format(Localization.ExchangeProportion, skinInfo.ExchangeNum.ToString());
    }

    public void OnClickAllChoseBtn()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].m_ChoseToggle.isOn = true;
        }
        UpdateTotalPieceNum();
        // State 1 records that everything was chosen; Update reads it to clear the selection after
        // the next rebuild.
        m_AllChoseBtn.State = 1;
    }

    public void OnClickAllUnChoseBtn()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].m_ChoseToggle.isOn = false;
        }
        UpdateTotalPieceNum();
        m_AllChoseBtn.State = 0;
    }

    /// <summary>
    /// Unlike OnClickAllUnChoseBtn, this neither calls UpdateTotalPieceNum nor resets
    /// m_AllChoseBtn.
    /// </summary>
    private void UnChoseAllItem()
    {
        if (m_Items != null)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].m_ChoseToggle.isOn = false;
            }
        }
    }

    public void ExchangePieceBtnClick()
    {
        // Exchanges directly only once the preference key is set; otherwise the tips popup opens,
        // and its button later calls ExchangePieceBtnClickSkip.
        if (!string.IsNullOrEmpty(m_IsShowTipsKey) && LocalPlayerDatabase.GetPrefValue(m_IsShowTipsKey))
        {
            int[] array = new int[m_ChoseSkinIDs.Count];
            for (int i = 0; i < m_ChoseSkinIDs.Count; i++)
            {
                array[i] = m_ChoseSkinIDs[i];
            }
            // The callback's num is shown as the amount of drop item 4 in a new reward popup, and
            // the rows are then unchosen.
            LocalPlayerDatabase.ExchangePiece(array, delegate(int num)
            {
                CommonRewardPopupUI commonRewardPopupUI = CommonRewardPopupUI.Show(m_RewardPopup, null);
                DropItem dropItem3 = LocalResources.DropItemTable.Get(4);
                commonRewardPopupUI.AddItem(dropItem3, num, 0, 0, null, null);
                UnChoseAllItem();
            });
        }
        else
        {
            UILobby.Current.Popup(m_ExChangedPieceTipsUI);
        }
    }

    /// <summary>
    /// Same request and reward handling as the direct branch above, without the preference check.
    /// </summary>
    public void ExchangePieceBtnClickSkip()
    {
        int[] array = new int[m_ChoseSkinIDs.Count];
        for (int i = 0; i < m_ChoseSkinIDs.Count; i++)
        {
            array[i] = m_ChoseSkinIDs[i];
        }
        LocalPlayerDatabase.ExchangePiece(array, delegate(int num)
        {
            CommonRewardPopupUI commonRewardPopupUI = CommonRewardPopupUI.Show(m_RewardPopup, null);
            DropItem dropItem3 = LocalResources.DropItemTable.Get(4);
            commonRewardPopupUI.AddItem(dropItem3, num, 0, 0, null, null);
            UnChoseAllItem();
        });
    }

    public void OnShowPrompt()
    {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.ExchangePiecePrompt, null, null, null, null);
    }

    /// <summary>
    /// Shows the passed label's own text as a lobby tip.
    /// </summary>
    public void OnUnableClicked(Text text)
    {
        UILobby.Current.ShowTips(text.text);
    }
}
