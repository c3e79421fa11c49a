/*
 * Shows the purchase confirmation popup for one store good and carries out the buy.
 * CommonGoodsItem opens it and calls SetInfo. SetInfo sets the price and buttons, then
 * UpdateContent fills in type-specific details. OnClickBuy and OnClickAd check the price through
 * CheckEnought before sending the buy request. Prices in coins 11–13, 4050 and 4051 are checked
 * against the balances cached on the open CommonStoreUI. Special goods first require a reward
 * address, and the buy resumes when RewardAddressUI raises its event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonGoodsConfirmUI : MonoBehaviour
{
    private Text m_ItemDescText;

    public Button m_BuyBtn;
    public Button m_CombineBtn;
    public Button m_AdBtn;

    public Text m_Price;
    public UIStateImage m_PriceType;
    public UIStateItem m_StateItem;
    public Text m_RepeatDecorationTip;

    public GameObject m_Item;
    public GameObject m_BestHangWidget;
    private UIStateItem m_SkinStatus;
    private Image m_ProgressValue;
    private Text m_ProgressText;
    private Text m_BestDescText;
    public RandomStorePreviewUI m_PreviewUI;

    public UIPopup m_addressUI;

    /// <summary>
    /// Set by SetInfo or OnPreviewOnly. Every later step, including the buy, reads the id, tableID,
    /// price and priceType from here.
    /// </summary>
    private GameMessages.CommonGoodsInfo m_CommonGoodsInfo;

    public UIPopup m_ConfirmLuckyCoinUI;
    public UIPopup m_GiftCoinNotEnoughtUI;
    private bool m_AdShowed = false;

    private int m_storeType;

    /// <summary>
    /// Caches child widgets by fixed hierarchy paths, so renaming those children breaks this
    /// lookup. The combine button starts hidden until UpdateContent finds enough skin pieces.
    /// </summary>
    void Awake()
    {
        m_ItemDescText = m_Item.transform.Find("Container/Desc/Label").GetComponent<Text>();
        m_SkinStatus = m_StateItem.transform.Find("SkinPiece").GetComponent<UIStateItem>();
        m_ProgressText = m_SkinStatus.transform.Find("Progress/Label").GetComponent<Text>();
        m_ProgressValue = m_SkinStatus.transform.Find("Progress/ValueImg").GetComponent<Image>();
        m_BestDescText = m_BestHangWidget.transform.Find("Container/Desc/Label").GetComponent<Text>();
        m_BuyBtn.onClick.AddListener(OnClickBuy);
        m_AdBtn.onClick.AddListener(OnClickAd);
        m_CombineBtn.onClick.AddListener(OnClickCombine);
        m_CombineBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// storeType is passed through unchanged to the buy request.
    /// </summary>
    public void SetInfo(GameMessages.CommonGoodsInfo info, int storeType)
    {
        m_storeType = storeType;
        m_CommonGoodsInfo = info;

        m_Price.text = info.price.ToString();
        if (info.priceType == 11) //幸运币
        {
            m_PriceType.State = 3;
        }
        else if(info.priceType == 12) //魔法币 magic
        {
            m_PriceType.State = 2;
        }
        else if (info.priceType == 13)  //gift
        {
            m_PriceType.State = 4;
        }
        else if (info.priceType == 4050)  //大力币
        {
            m_PriceType.State = 5;
        }
        else if(info.priceType == 4051)   //球游乐场代币
        {
            m_PriceType.State = 6;
        }
        else
        {
            // Any price type not listed maps to icon state priceType - 1, so price type 1 shows
            // state 0 and type 2 shows state 1.
            m_PriceType.State = info.priceType - 1;
        }

        // Hides every optional widget first, so nothing left over from the previously shown good
        // survives; UpdateContent re-enables only what applies to this one.
        m_CombineBtn.gameObject.SetActive(false);
        m_BestHangWidget.SetActive(false);
        m_PreviewUI.gameObject.SetActive(false);
        m_RepeatDecorationTip.gameObject.SetActive(false);
        // Ad-priced goods swap the buy button for the ad button.
        m_BuyBtn.gameObject.SetActive(info.priceType != (int)GameMessages.PriceType.Ad);
        m_AdBtn.gameObject.SetActive(info.priceType == (int)GameMessages.PriceType.Ad);

        m_AdShowed = false;

        UpdateContent();
    }

    /// <summary>
    /// Shows an item without selling it: canBuy is false and both purchase buttons are hidden, so
    /// OnClickBuy does nothing even if it were reached.
    /// </summary>
    public void OnPreviewOnly(int itemID)
    {
        var info = new GameMessages.CommonGoodsInfo();
        info.tableID = itemID;
        info.id = 0;
        info.count = 1;
        info.canBuy = false;

        m_CommonGoodsInfo = info;

        m_CombineBtn.gameObject.SetActive(false);
        m_BestHangWidget.SetActive(false);
        m_PreviewUI.gameObject.SetActive(false);
        m_RepeatDecorationTip.gameObject.SetActive(false);
        m_BuyBtn.gameObject.SetActive(false);
        m_AdBtn.gameObject.SetActive(false);

        m_AdShowed = false;

        UpdateContent();
    }

    public void TryReportAdReject()
    {
    }

    /// <summary>
    /// Sets the shared icon and tip, then picks a m_StateItem layout by drop item type.
    /// </summary>
    private void UpdateContent()
    {
        SetItemInfo();

        var item = LocalResources.DropItemTable.Get(m_CommonGoodsInfo.tableID);
        if (item.Type == DropItemType.SkinPiece)
        {
            m_StateItem.State = 0;
            var owned = LocalPlayerDatabase.FindSkinsOwnedItemInfo(item.TypeId);
            // For unowned skins, shows piece progress toward the compose recipe. With 3 pieces and
            // a recipe needing 10, the text reads "3 / 10", the fill is 0.3 and the combine button
            // stays hidden. With 10 or more pieces, the button appears.
            if (owned == null)
            {
                var skinPiece = LocalPlayerDatabase.FindSkinPieceInfo(item.TypeId);
                var storeSkinitem = skinPiece != null ? LocalResources.GetComposeStoreItemBySkinID(skinPiece.skinID) : null;
                float numPiece = skinPiece != null ? skinPiece.pieceNum : 0;
                // With no piece record or no compose recipe, the divisor falls back to 999999
                // rather than zero. The bar then stays near empty and the combine button stays
                // hidden.
                float needPiece = storeSkinitem != null ? storeSkinitem.needPieces : 999999;

                m_SkinStatus.State = 0;
                m_ProgressText.text = numPiece + " / " + needPiece;
                m_ProgressValue.fillAmount = numPiece / needPiece;

                m_CombineBtn.gameObject.SetActive(numPiece >= needPiece);
            }
            else
            {
                m_SkinStatus.State = 1;
            }
        }
        else if (item.Type == DropItemType.HangWidget)
        {
            m_StateItem.State = 1;
            var hangWidget = LocalResources.HangWidgetTable.Find(item.TypeId);
            m_PreviewUI.PreviewHangWidget(hangWidget.Id);
        }
        else if (item.Type == DropItemType.Decoration)
        {
            m_StateItem.State = 2;
            m_PreviewUI.PreviewOrnament(item.TypeId);

            // An already-owned decoration can still be bought, and a tip shows its Sell value
            // formatted as an amount.
            if (LocalPlayerDatabase.IsOrnamentOwned(item.TypeId))
            {
                var decoration = LocalResources.DecorationTable.Find(item.TypeId);
                m_RepeatDecorationTip.text = string.Format(Localization.DecorationRepeatTip, StringUtility.FormatAmount(decoration.Sell));
                m_RepeatDecorationTip.gameObject.SetActive(true);
            }
        }
        else if (item.Type == DropItemType.Special)
        {
            m_StateItem.State = 4;
        }
        else if (item.Type == DropItemType.Skin)
        {
            m_StateItem.State = 5;
        }
        else
        {
            m_StateItem.State = 3;
        }
    }

    /// <summary>
    /// Fills the best-hang-widget panel with the item's icon (count and extras zero) and the
    /// skill's in-battle description.
    /// </summary>
    private void SetHangWidget(DropItem item, SkillInfo skill)
    {
        m_BestHangWidget.GetComponent<DropItemUI>().SetInfo(item.Id, 0, 0, 0);
        m_BestDescText.text = skill.DescInBattle;
    }

    private void SetItemInfo()
    {
        var tableItem = LocalResources.DropItemTable.Get(m_CommonGoodsInfo.tableID);
        m_ItemDescText.text = tableItem.Tips;
        m_Item.GetComponent<DropItemUI>().SetInfo(tableItem.Id, m_CommonGoodsInfo.count, 0, 0);
    }

    /// <summary>
    /// The purchase only proceeds from the ad-finished callback. The click report and the normal
    /// buy path run after the ad, and CheckEnought passes ad-priced goods without a balance check.
    /// </summary>
    private void OnClickAd()
    {
        AdSDKManager.Inst.ShowAd(GameMessages.AdScene.STORE,() =>
        {
            LocalPlayerDatabase.ReportClickEvent(((int)GameMessages.AdPosition.GoodsBuy).ToString(), string.Empty);
            m_AdShowed = true;

            OnClickBuy();
        });
    }

    private void OnClickBuy()
    {
        // Both the canBuy flag and the balance check must pass. CheckEnought shows its own tip or
        // popup when it fails.
        if (m_CommonGoodsInfo.canBuy && CheckEnought())
        {
            var item = LocalResources.DropItemTable.Get(m_CommonGoodsInfo.tableID);
            if (item.Type == DropItemType.Special)
            {
                if (LocalPlayerDatabase.IsRewardAddressEmpty)
                {
                    UILobby.Current.Popup(m_addressUI);
                    // Removing before adding keeps exactly one subscription even if the buy is
                    // clicked several times while the address popup is open.
                    RewardAddressUI.OnRewardAddressSended -= OnAddressSend;
                    RewardAddressUI.OnRewardAddressSended += OnAddressSend;
                    // The purchase is deferred; OnAddressSend completes it after the player
                    // submits an address.
                    return;
                }
            }
            // Success is reported through LocalPlayerDatabase.OnCommonGoodsBought, which
            // CommonStoreUI handles by closing this popup and showing rewards.
            LocalPlayerDatabase.BuyCommonGoods(m_CommonGoodsInfo.id, m_storeType, () => { });
        }
    }

    void OnDestroy()
    {
        // Drops a pending address subscription when the popup is destroyed before an address was
        // sent.
        RewardAddressUI.OnRewardAddressSended -= OnAddressSend;
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself first, so a later address submission from elsewhere
    /// does not trigger another purchase.
    /// </summary>
    private void OnAddressSend()
    {
        RewardAddressUI.OnRewardAddressSended -= OnAddressSend;
        LocalPlayerDatabase.BuyCommonGoods(m_CommonGoodsInfo.id, m_storeType, () => 
        {
            
        });
    }

    //图纸合成
    private void OnClickCombine()
    {
        // Closes this popup before jumping to the wardrobe module, so the module opens over the
        // store rather than over the confirmation.
        GetComponent<UIPopup>().GoBack();
        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.Garderobe);
    }
    

    /// <summary>
    /// Returns whether the player can pay, showing a tip or popup where a branch defines one. Gold
    /// (1) and diamonds (2) are checked against the player's info. Types 11–13 and 4050 compare
    /// with the store's cached Currency, and 4051 with Currency2. Any other price type returns
    /// false.
    /// </summary>
    private bool CheckEnought()
    {
        if(m_CommonGoodsInfo.priceType == 1)
        {
            if (ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, m_CommonGoodsInfo.price))
            {
                return true;
            }
            else
            {
                UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
                return false;
            }
        }
        else if(m_CommonGoodsInfo.priceType == 2)
        {
            if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_CommonGoodsInfo.price))
            {
                return true;
            }
            else
            {
                UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Diamond));
                return false;
            }
        }
        else if(m_CommonGoodsInfo.priceType == (int)GameMessages.PriceType.Ad)
        {
            return true;
        }
        else if(m_CommonGoodsInfo.priceType == 11 || m_CommonGoodsInfo.priceType == 12 || m_CommonGoodsInfo.priceType == 13)
        {
            // Finds the open store through the lobby hierarchy, so this check needs a
            // CommonStoreUI active under UILobby.Current.
            if (UILobby.Current.GetComponentInChildren<CommonStoreUI>().Currency >= m_CommonGoodsInfo.price)
            {
                return true;
            }
            else
            {
                if(m_CommonGoodsInfo.priceType == 11)
                {
                    // For type 11, the lucky-coin popup's completion also closes this page. Type
                    // 12 just returns false with no popup.
                    m_ConfirmLuckyCoinUI.GetComponent<TurnTableConfirmLuckCoinUI>().OnComplete(() =>
                    { GetComponent<UIPage>().GoBack(); });
                    UILobby.Current.Popup(m_ConfirmLuckyCoinUI);
                }
                else if(m_CommonGoodsInfo.priceType == 13)
                {
                    UILobby.Current.Popup(m_GiftCoinNotEnoughtUI);
                }
                return false;
            }
        }
        else if (m_CommonGoodsInfo.priceType == 4050 || m_CommonGoodsInfo.priceType == 4051)
        {
            if (m_CommonGoodsInfo.priceType == 4050)
            {
                if (UILobby.Current.GetComponentInChildren<CommonStoreUI>().Currency >= m_CommonGoodsInfo.price)
                    return true;
            }
            else if (m_CommonGoodsInfo.priceType == 4051)
            {
                if (UILobby.Current.GetComponentInChildren<CommonStoreUI>().Currency2 >= m_CommonGoodsInfo.price)
                    return true;
            }
        }

        return false;
    }
}
