/*
 * Drives one tile in the store grid. SetInfo sets the tile's layout, price icon, stock label and
 * highlight, then fades it in. A click either plays an ad and buys directly, or opens the
 * CommonGoodsConfirmUI popup. While enabled, the tile listens for purchase events so it can count
 * down stock for Special goods.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class CommonGoodsItem : MonoBehaviour
{
    public Text m_PriceText;
    public UIStateImage m_PriceType;
    public UIPopup m_ConfirmCommonGoodsUI;
    public UIStateItem m_State;
    public UIStateItem m_EffectState;

    /// <summary>
    /// The same info object is handed to the confirmation popup, so both work from the same goods
    /// data.
    /// </summary>
    private GameMessages.CommonGoodsInfo m_CommonGoodsInfo;

    //新增属性：库存
    private int m_storeType;
    /// <summary>
    /// Shown only when stock is zero or more; a negative stock hides the label.
    /// </summary>
    public Text m_stock;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClickBuy);
    }

    /// <summary>
    /// Subscribing only while enabled means pooled or hidden tiles do not react to purchases.
    /// </summary>
    void OnEnable()
    {
        LocalPlayerDatabase.OnCommonGoodsBought += BeBuy;
    }

    void OnDisable()
    {
        LocalPlayerDatabase.OnCommonGoodsBought -= BeBuy;
    }

    public void SetInfo(GameMessages.CommonGoodsInfo info, int storeType)
    {
        m_CommonGoodsInfo = info;
        m_storeType = storeType;

        var item = LocalResources.DropItemTable.Get(m_CommonGoodsInfo.tableID);
        ProcessItemType(item.Type);

        m_stock.gameObject.SetActive(m_CommonGoodsInfo.stock >= 0);//是否显示  “限量库存”

        if (!info.canBuy)
        {
            // Tile layout state: 2 means not purchasable and 1 means ad-priced; both leave the
            // price icon and text as they were. Only state 0 shows a price.
            GetComponent<UIStateItem>().State = 2;
        }
        else if (m_CommonGoodsInfo.priceType == (int)GameMessages.PriceType.Ad)
        {
            GetComponent<UIStateItem>().State = 1;
        }
        else
        {
            GetComponent<UIStateItem>().State = 0;

            if (info.priceType == 11)
            {
                m_PriceType.State = 3;
            }
            else if (info.priceType == 12)
            {
                m_PriceType.State = 2;
            }
            else if(info.priceType == 13)
            {
                m_PriceType.State = 4;
            }
            else if (info.priceType == 4050)
            {
                m_PriceType.State = 5;
            }
            else if (info.priceType == 4051)
            {
                m_PriceType.State = 6;
            }
            else
            {
                // Same icon mapping as CommonGoodsConfirmUI.SetInfo; unlisted types show state
                // priceType - 1.
                m_PriceType.State = info.priceType - 1;
            }
            
            
            m_PriceText.text = info.price.ToString();
        }

        m_EffectState.State = 0;
        // The extra effect layout applies only to quality 4 hang widgets in the Select store.
        if (storeType == (int)GameMessages.StoreType.Select && item.Type == DropItemType.HangWidget && item.Quality == 4 && m_EffectState!=null)
        {
            m_EffectState.State = 1;
        }

        GetComponent<DropItemUI>().SetInfo(info.tableID, info.count, 0,0);
        ShowEffect();
    }

    /// <summary>
    /// Starts the tile fully transparent and fades it to opaque over one second with DOTween.
    /// </summary>
    private void ShowEffect()
    {
        var canvas = GetComponent<CanvasGroup>();
        canvas.alpha = 0.0f;
        canvas.DOFade(1.0f, 1.0f);
    }
    
    private void ProcessItemType(DropItemType type)
    {
        switch (type)
        {
            case DropItemType.Skin:
                m_State.State = 0;
                break;
            case DropItemType.HangWidget:
                m_State.State = 2;
                break;
            case DropItemType.Decoration:
                m_State.State = 3;
                break;
            case DropItemType.Special:
                m_State.State = 6;
                break;
            default:
                m_State.State = 4;
                break;
        }

    }

    /// <summary>
    /// Ignores purchases of other goods. For Special goods, it lowers the cached stock so a tile at
    /// 0 stops responding in OnClickBuy.
    /// </summary>
    public void BeBuy(int id,GameMessages.ItemInfo info)
    {
        if(id != m_CommonGoodsInfo.id)
        {
            return;
        }

        var item = LocalResources.DropItemTable.Get(m_CommonGoodsInfo.tableID);
        if (item.Type == DropItemType.Special)
        {
            m_CommonGoodsInfo.stock--;
        }
    }

    private void OnClickBuy()
    {
        // A stock of exactly 0 blocks the click; negative stock never blocks it.
        if (m_CommonGoodsInfo.stock == 0)
        {
            return;
        }

        if (m_CommonGoodsInfo.priceType == (int)GameMessages.PriceType.Ad && m_CommonGoodsInfo.canBuy)
        {
            LocalPlayerDatabase.ReportClickEvent(((int)GameMessages.AdPosition.GoodsBuy).ToString(),string.Empty);
            // Ad goods skip the confirmation popup. The buy request is sent from the ad-finished
            // callback.
            AdSDKManager.Inst.ShowAd(GameMessages.AdScene.STORE, () => 
            {
                LocalPlayerDatabase.BuyCommonGoods(m_CommonGoodsInfo.id, m_storeType);
            });
        }
        else if(m_CommonGoodsInfo.canBuy)
        {
            // The popup must be opened first, so that CurrentPopup returns it when the controller
            // is fetched and filled.
            UILobby.Current.Popup(m_ConfirmCommonGoodsUI);
            var ctrl = UILobby.Current.CurrentPopup().GetComponent<CommonGoodsConfirmUI>();
            ctrl.SetInfo(m_CommonGoodsInfo, m_storeType);
            UILobby.Current.CurrentPopup().OnCloseOnce = ctrl.TryReportAdReject;
        }
    }
}
