/*
 * Shows the purchase popup for one cloth gift store entry: name, icon, discount badge, buy state,
 * the guaranteed and extra reward lists, and a count selector that sets the price. SetInfo stores
 * the entry, resets the selector to a single purchase and calls RefreshUI, which in turn calls
 * RefreshPriceUI. OnBuyClicked later uses the m_Price and m_NowSelectingCount from that call, so
 * RefreshPriceUI has to run after any change to the count toggles and before buying. Reward tips
 * are shown and hidden through OnShowTips and OnHideTips.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ClothStoreItemPreviewUI : UIEventListener
{
    public static ClothStoreItemPreviewUI Instance;

    private GameMessages.ClothGiftStoreInfo m_ClothGiftStoreInfo;
    public GameObject m_NewMark;
    public Image m_Icon;
    public Text m_Discount;
    public Text m_Discount_bg;
    public UIStateItem m_DiscountState;
    public GameObject m_DiscountObj;
    public Text m_GiftName;
    /// <summary>
    /// This is the total price last computed by RefreshPriceUI, and OnBuyClicked checks the
    /// player's diamonds against it.
    /// </summary>
    private int m_Price;

    public Text m_MultiCountText;
    public Toggle m_SingleToggle;
    public Toggle m_MultiCountToggle;
    public Toggle m_30CountToggle;
    public Toggle m_50CountToggle;
    public Text m_ButtonText;
    public UIStateItem m_BuyState;

    public Text m_SellOutText;

    public RandomDropItem m_RandomDropItemPrefab;

    public Transform m_MustTransform;
    public Transform m_ExtraTransform;

    public MultiCommonRewardPopupUI m_MultiCommonRewardPopupUI;
    public MaterialItemTips m_ClothMaterialItemTips;

    /// <summary>
    /// Font sizes used for whole-number and one-decimal discount text.
    /// </summary>
    private int m_IntDiscountFontSize = 40;
    private int m_FloatDiscountFontSize = 25;

    private int m_NowSelectingCount = 1;//基准量是单买为一

    /// <summary>
    /// Pooled reward entries for the guaranteed and extra lists, reused across refreshes.
    /// </summary>
    List<RandomDropItem> m_RandomDropItemPrefabList_Must = new List<RandomDropItem>();
    List<RandomDropItem> m_RandomDropItemPrefabList_Extra = new List<RandomDropItem>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        // Any open material tip is hidden each time the popup is enabled.
        OnHideTips();
    }

    public void SetInfo(GameMessages.ClothGiftStoreInfo giftInfo)
    {
        m_ClothGiftStoreInfo = giftInfo;
        m_SingleToggle.isOn = true;
        RefreshUI();
    }

    public void RefreshUI()
    {
        if (m_ClothGiftStoreInfo == null)
        {
            return;
        }
        DropItem dropItme = LocalResources.DropItemTable.Get(m_ClothGiftStoreInfo.dropItemID);
        if (dropItme != null)
        {
            m_GiftName.text = dropItme.Name;
            m_Icon.sprite = SpriteSource.Inst.FindSprite(dropItme.Icon);
        }
        m_NewMark.SetActive(m_ClothGiftStoreInfo.isNew);

        m_DiscountObj.SetActive(m_ClothGiftStoreInfo.IsDiscount);
        if (m_ClothGiftStoreInfo.IsDiscount)
        {
            // The discount value is realPrice divided by price, times ten. For example, 60 of 100
            // gives 6 and shows "6" at the larger size, while 75 of 100 gives 7.5 and shows "7.5"
            // at the smaller size. A real price of 0 switches the badge to state 1.
            float numberDiscount = (float)m_ClothGiftStoreInfo.realPrice / (float)m_ClothGiftStoreInfo.price * 10;
            if (numberDiscount == 0)
            {
                m_DiscountState.State = 1;//是免费则不显示优惠折扣
            }
            else
            {
                m_DiscountState.State = 0;
                if (numberDiscount > (int)numberDiscount)
                {
                    m_Discount_bg.fontSize = m_Discount.fontSize = m_FloatDiscountFontSize;
                    m_Discount_bg.text = m_Discount.text = string.Format("{0:0.0}", numberDiscount);//保留一位小数  
                }
                else
                {
                    m_Discount_bg.fontSize = m_Discount.fontSize = m_IntDiscountFontSize;
                    m_Discount_bg.text = m_Discount.text = string.Format("{0}", (int)numberDiscount);//显示整数位
                }
            }
        }


        // Buying stays in state 0 for discount types 5 and 3 whatever the stock. For other types
        // it stays in state 0 only while boughtCount is below totalCount.
        if (m_ClothGiftStoreInfo.disCountType == 5 || m_ClothGiftStoreInfo.disCountType == 3 || m_ClothGiftStoreInfo.boughtCount < m_ClothGiftStoreInfo.totalCount)
        {
            m_BuyState.State = 0;
        }
        else
        {
            m_BuyState.State = 1;
        }

        RefreshPriceUI();


        // All pooled entries are hidden first, and then one is shown for each item. New entries
        // are created only when the pool is too short, so a smaller gift leaves the leftover
        // entries hidden.
        for (int i = 0; i < m_RandomDropItemPrefabList_Must.Count; i++)
        {
            m_RandomDropItemPrefabList_Must[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_RandomDropItemPrefabList_Extra.Count; i++)
        {
            m_RandomDropItemPrefabList_Extra[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_ClothGiftStoreInfo.items.Length; i++)
        {
            if (m_RandomDropItemPrefabList_Must.Count <= i)
            {
                m_RandomDropItemPrefabList_Must.Add(Instantiate<GameObject>(m_RandomDropItemPrefab.gameObject, m_MustTransform).GetComponent<RandomDropItem>());
            }
            m_RandomDropItemPrefabList_Must[i].gameObject.SetActive(true);
            m_RandomDropItemPrefabList_Must[i].SetInfo(m_ClothGiftStoreInfo.items[i]);
        }

        for (int i = 0; i < m_ClothGiftStoreInfo.extraItems.Length; i++)
        {
            if (m_RandomDropItemPrefabList_Extra.Count <= i)
            {
                m_RandomDropItemPrefabList_Extra.Add(Instantiate<GameObject>(m_RandomDropItemPrefab.gameObject, m_ExtraTransform).GetComponent<RandomDropItem>());
            }
            m_RandomDropItemPrefabList_Extra[i].gameObject.SetActive(true);
            m_RandomDropItemPrefabList_Extra[i].SetInfo(m_ClothGiftStoreInfo.extraItems[i]);
        }

    }

    public void RefreshPriceUI()
    {

        // The 30 and 50 toggles stay hidden unless one of the two cases below turns them on.
        m_30CountToggle.gameObject.SetActive(false);
        m_50CountToggle.gameObject.SetActive(false);
        if (m_ClothGiftStoreInfo == null)
        {
            return;
        }

        // This starts as the remaining stock; for example, totalCount 5 and boughtCount 2 give 3,
        // so the multi toggle reads 3. Discount type 5, or type 3 without a discount, uses 10
        // instead. The clamp also lifts zero or negative stock up to 1.
        int boughtC = m_ClothGiftStoreInfo.totalCount - m_ClothGiftStoreInfo.boughtCount;//需要设置成最多十
        if (m_ClothGiftStoreInfo.disCountType == 3 && !m_ClothGiftStoreInfo.IsDiscount)
        {
            boughtC = 10;
            m_30CountToggle.gameObject.SetActive(true);
            m_50CountToggle.gameObject.SetActive(true);
        }
        if (m_ClothGiftStoreInfo.disCountType == 5)
        {
            boughtC = 10;
            m_30CountToggle.gameObject.SetActive(true);
            m_50CountToggle.gameObject.SetActive(true);
        }
        boughtC = Mathf.Clamp(boughtC, 1, 10);

        // With a value of 1 the multi toggle is hidden, leaving only the single purchase.
        if (boughtC > 1)
        {
            m_MultiCountToggle.gameObject.SetActive(true);
            m_MultiCountText.text = boughtC.ToString();
        }
        else
        {
            m_MultiCountToggle.gameObject.SetActive(false);
        }

        // These checks run in order, so if several toggles are on, the last one wins. If none is
        // on, the previous count is kept.
        if (m_SingleToggle.isOn)
        {
            m_NowSelectingCount = 1;
        }

        if (m_MultiCountToggle.isOn)
        {
            m_NowSelectingCount = boughtC;
        }

        if (m_30CountToggle.isOn)
        {
            m_NowSelectingCount = 30;
        }

        if (m_50CountToggle.isOn)
        {
            m_NowSelectingCount = 50;
        }

        //计算价格
        if (m_ClothGiftStoreInfo.IsDiscount)
        {
            // The total is the unit price times the count, using realPrice when discounted and
            // price otherwise. For example, a unit price of 12 and a count of 5 give 60.
            m_Price = m_ClothGiftStoreInfo.realPrice * m_NowSelectingCount;
        }
        else
        {
            m_Price = m_ClothGiftStoreInfo.price * m_NowSelectingCount;
        }

        // A total of zero shows the free text instead of a number.
        if (m_Price > 0)
        {
            m_ButtonText.text = m_Price.ToString();
        }
        else
        {
            m_ButtonText.text = Localization.FreeRefresh;
        }
    }

    public static ClothStoreItemPreviewUI Show(ClothStoreItemPreviewUI prefab, GameMessages.ClothGiftStoreInfo giftInfo)
    {
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
        ClothStoreItemPreviewUI ui = UILobby.Current.CurrentPopup().GetComponent<ClothStoreItemPreviewUI>();
        ui.SetInfo(giftInfo);
        return ui;
    }


    //购买成功后奖励界面
    public void OnBuyClicked()
    {
        // Nothing is sent unless the player's diamonds cover m_Price.
        if (!ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_Price))
        {
            return;
        }

        GameMessages.HttpRequestBuyClothGiftInfo request = new GameMessages.HttpRequestBuyClothGiftInfo();
        request.clothGiftID = m_ClothGiftStoreInfo.clothGiftID;
        request.buyCount = m_NowSelectingCount;

        GameHttpManager.Inst.Send<GameMessages.HttpResponseBuyClothGiftInfo>(request, (response) =>
        {
            // A null response ends the purchase with no change. On success the assets are
            // refreshed first, and only after that is this popup closed and a reward popup filled
            // with each returned item.
            if (response != null)
            {
                LocalPlayerDatabase.RefreshAssetsInfo(() =>
                {
                    GetComponent<UIPopup>().GoBack();

                    MultiCommonRewardPopupUI multiCommonRewardPopup = MultiCommonRewardPopupUI.Show(m_MultiCommonRewardPopupUI, null);

                    for (int i = 0; i < response.items.Length; i++)
                    {
                        multiCommonRewardPopup.AddDropItem(response.items[i]);
                    }
                });
            }
        });
    }

    public void OnShowTips(GameMessages.RandomItemInfo materialInfo, Vector3 pos)
    {
        m_ClothMaterialItemTips.gameObject.SetActive(true);
        m_ClothMaterialItemTips.transform.position = pos;
        Vector3 localPos = m_ClothMaterialItemTips.GetComponent<RectTransform>().localPosition;
        // The tip is placed at pos and then shifted 40 units left and 200 units up in local space.
        m_ClothMaterialItemTips.GetComponent<RectTransform>().localPosition = new Vector3(localPos.x - 40, localPos.y + 200, localPos.z);
        m_ClothMaterialItemTips.SetInfo(materialInfo.itemID);
    }

    public void OnHideTips()
    {
        m_ClothMaterialItemTips.gameObject.SetActive(false);
    }

}
