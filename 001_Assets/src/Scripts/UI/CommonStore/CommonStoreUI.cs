/*
 * Runs one store screen: Init fetches the goods list for a store type and shows it six items per
 * page in pooled CommonGoodsItem tiles. It caches one or two currency balances, which
 * CommonGoodsConfirmUI reads through Currency and Currency2 for its price checks. On each purchase
 * event, it closes the popup, shows the reward and adjusts the cached balances locally. For some
 * store types it also asks the player database to refresh related activity info.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CommonStoreUI : UIEventListener
{
    private const int NUM_PER_PAGE = 6;

    private int m_storeType;
    public CommonGoodsItem m_CommonGoodsItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public Text m_CurrencyText;
    public UIStateImage m_CurrencyIcon;
    public GameObject m_pageObject;
    public Text m_pageText;
    public Button m_lastPage;
    public Button m_nextPage;
    public Button m_record;
    public Button m_address;
    public UIStateItem m_title;

    public UIPopup m_addressUI;
    public UIPopup m_recordUI;

    public GameObject tips;
    public GameObject tips2;

    public GameObject m_Currency2;
    public Text m_Currency2Text;
    public UIStateImage m_CurrencyIcon2;

    private int m_pageAmount;
    private int m_pageIndex;
    private int m_currency;
    private int m_currency2;

    public CommonRewardPopupUI m_RewardPopup;
    public CommonHangWidgetPopupUI m_HangWidgetPopup;

    private GameMessages.CommonGoodsInfo[] m_goodsInfo;

    public override void OnExitUI()
    {
        Clear();
    }

    void Start()
    {
        m_CommonGoodsItemPrefab.gameObject.SetActive(false);
        // Subscribed for the whole lifetime of the screen, so purchases made from tiles or the
        // confirmation popup update the balances here.
        LocalPlayerDatabase.OnCommonGoodsBought += OnGoodsBought;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnCommonGoodsBought -= OnGoodsBought;
    }

    /// <summary>
    /// The store type sent to the server is the UI enum value plus one. A Currency2 below zero
    /// means the store has no second currency and hides its panel.
    /// </summary>
    public void Init(CommonStoreType type, int Currency, int Currency2 = -1)
    {
        m_title.State = (int)type;
        m_storeType = (int)type + 1;  //有区别

        m_CurrencyIcon.State = m_storeType + 1;
        m_currency = Currency;
        m_Currency2.gameObject.SetActive(Currency2 >= 0);
        if (Currency2 >= 0)
        {
            m_Currency2.gameObject.SetActive(true);
            m_CurrencyIcon2.State = m_storeType + 2;
            m_currency2 = Currency2;
        }
        UpdateCurrencyText();

        // Store type 4 shows only the second tip. The choose store shows the record and address
        // buttons and the first tip. Every other store hides all four.
        if(m_storeType==4)
        {
            tips2.gameObject.SetActive(true);
            m_record.gameObject.SetActive(false);
            m_address.gameObject.SetActive(false);
            tips.gameObject.SetActive(false);
        }else if (m_storeType != (int)StoreStateType.ChooseStore)
        {
            m_record.gameObject.SetActive(false);
            m_address.gameObject.SetActive(false);
            tips.gameObject.SetActive(false);
            tips2.gameObject.SetActive(false);
        }
        else
        {
            m_record.gameObject.SetActive(true);
            m_address.gameObject.SetActive(true);
            tips.gameObject.SetActive(true);
            tips2.gameObject.SetActive(false);

        }

        var request = new GameMessages.HttpRequestCommonStore();
        request.type = m_storeType;
        // When items arrive, the page count is the item count divided by six, rounded up: 13 items
        // make 3 pages. With one page or none, the page controls are hidden; otherwise paging
        // starts at page 1 with "previous" disabled.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseCommonStore>(request, response =>
        {
            m_goodsInfo = response.items;
            m_pageAmount = m_goodsInfo.Length % NUM_PER_PAGE == 0 ? m_goodsInfo.Length / NUM_PER_PAGE : m_goodsInfo.Length / NUM_PER_PAGE + 1;
            m_pageIndex = 1;
            if (m_pageAmount <= 1)
            {
                m_pageObject.SetActive(false);
            }
            else
            {
                m_pageObject.SetActive(true);
                m_lastPage.interactable = false;
                m_nextPage.interactable = true;
                m_pageText.text = m_pageIndex + "/" + m_pageAmount;
            }
            UpdateContent(m_pageIndex=1);
        },null,null,true);
    }

    /// <summary>
    /// Rebuilds the grid for a 1-based page. Page 3 of 13 items gives start 12 and num 1; an empty
    /// list gives num 0 and no tiles.
    /// </summary>
    private void UpdateContent(int pageIndex)
    {
        Clear();

        int start = (pageIndex - 1) * NUM_PER_PAGE;
        int num = (m_goodsInfo.Length - start) >= NUM_PER_PAGE ? NUM_PER_PAGE : (m_goodsInfo.Length - start);

        m_BlockBatching.Arrange(num, m_CommonGoodsItemPrefab.gameObject);
        for (int i = 0; i < num; ++i)
        {
            var goodsItem = m_BlockBatching.m_ActiveObjects[i].GetComponent<CommonGoodsItem>();
            goodsItem.SetInfo(m_goodsInfo[i + start],m_storeType);
        }
    }

    private void Clear()
    {
        m_BlockBatching.Clear();
    }

    /// <summary>
    /// Buttons are disabled at the first and last page, which keeps m_pageIndex within
    /// 1..m_pageAmount.
    /// </summary>
    public void OnClickLastPage()
    {
        m_pageIndex--;
        UpdateContent(m_pageIndex);
        m_nextPage.interactable = true;
        if (m_pageIndex == 1)
        {
            m_lastPage.interactable = false;
        }
        m_pageText.text = m_pageIndex + "/" + m_pageAmount;
    }

    public void OnClickNextPage()
    {
        m_pageIndex++;
        UpdateContent(m_pageIndex);
        m_lastPage.interactable = true;
        if (m_pageIndex == m_pageAmount)
        {
            m_nextPage.interactable = false;
        }
        m_pageText.text = m_pageIndex + "/" + m_pageAmount;
    }
    /// <summary>
    /// Closes any open popup (normally the confirmation) before showing the reward popup for the
    /// bought item.
    /// </summary>
    private void OnGoodsBought(int id, GameMessages.ItemInfo info)
    {
        if(UILobby.Current.CurrentPopup() != null)
        {
            UILobby.Current.GoBack();
        }
        var showPopup = CommonRewardPopupUI.Show(m_RewardPopup);

        var m_SoldGood = new List<GameMessages.CommonGoodsInfo>(m_goodsInfo).Find(x => { return x.id == id; });

        showPopup.AddDropItem(info);

        // Balances are adjusted locally. A price in 4051 or 4050 is taken from that currency.
        // Otherwise, a reward item with id 4051 or 4050 adds its count to that currency, and any
        // other reward subtracts the price from the first currency.
        if(m_SoldGood.priceType == 4051)
        {
            m_currency2 -= m_SoldGood.price;
        }else if (m_SoldGood.priceType == 4050)
        {
            m_currency -= m_SoldGood.price;
        }
        else
        {
            if(info.itemID == 4051)
            {
                m_currency2 += info.itemCount;
            }else if(info.itemID == 4050)
            {
                m_currency += info.itemCount;
            }
            else
            {
                m_currency -= m_SoldGood.price;
            }
        }

        UpdateCurrencyText();
        if (m_storeType == (int)GameMessages.StoreType.Select)
        {
            LocalPlayerDatabase.RefreshCarnivalInfo();
        }

        if(m_storeType == (int)GameMessages.StoreType.MyGift)
        {
            LocalPlayerDatabase.RefreshMyGiftValueInfo(LocalPlayerDatabase.LoginInfo.roleID,(int)GameMessages.ExChangeActivityType.MyExchange);
        }
    }

    /// <summary>
    /// Always writes both texts; the second panel may be hidden.
    /// </summary>
    private void UpdateCurrencyText()
    {
        m_CurrencyText.text = StringUtility.FormatAmount(m_currency);
        m_Currency2Text.text = StringUtility.FormatAmount(m_currency2);
    }

    public void OnClickAddress()
    {
        UILobby.Current.Popup(m_addressUI);
    }

    public void OnClickRecord()
    {
        UILobby.Current.Popup(m_recordUI);
    }

    /// <summary>
    /// Read by CommonGoodsConfirmUI.CheckEnought to decide whether coin-priced goods are
    /// affordable.
    /// </summary>
    public int Currency
    {
        get
        {
            return m_currency;
        }
    }

    public int Currency2
    {
        get
        {
            return m_currency2;
        }
    }
}
