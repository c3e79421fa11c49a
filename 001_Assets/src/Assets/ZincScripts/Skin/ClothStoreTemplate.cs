/*
 * Draws one tile of the cloth gift store for the gift whose ID is m_ClothStoreItemID: name, icon,
 * new and red-point marks, discount badge, price layout and timer area. While enabled, the tile
 * listens to ClothStoreUI's page refresh and also ticks once a second. Both of these only set
 * dirty flags, and Update does the actual redraws, each at most once per frame. Every redraw looks
 * the gift up again in LocalPlayerDatabase.MyClothStoreInfo, and buying opens
 * ClothStoreItemPreviewUI for that gift.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothStoreTemplate : MonoBehaviour
{
    [HideInInspector]
    public int m_ClothStoreItemID;
    public GameObject m_NewMark;
    public Text m_GiftName;
    public Image m_Icon;

    public Text m_Time;
    public GameObject m_TimeObj;
    public Text m_Discount;
    public Text m_Discount_bg;
    public GameObject m_DiscountObj;
    public UIStateItem m_DiscountState;
    public Text m_LimitText;
    public UIStateItem m_ButtonText;
    public Text m_Price01;
    public Text m_Price02;
    public Text m_OriginalPrice;


    public GameObject m_RedPoint;

    public ClothStoreItemPreviewUI m_ClothStoreItemPreviewUI;

    private bool m_Dirty = false;
    private bool m_Dirty_Time = false;

    int m_IntDiscountFontSize = 40;
    int m_FloatDiscountFontSize = 25;

    void OnEnable()
    {
        ClothStoreUI.Instance.m_RefreshPageCallBack += OnRefreshPage;
        // The timer check starts after 0.1 seconds and repeats every second until OnDisable or
        // RefreshTimeUI cancels it.
        InvokeRepeating("AutoRefreshTime", 0.1f, 1f);
    }

    void OnDisable()
    {
        ClothStoreUI.Instance.m_RefreshPageCallBack -= OnRefreshPage;
        CancelInvoke();
    }

    void Update()
    {
        if (m_Dirty)
        {
            m_Dirty = false;
            RefreshUI();
        }
        if (m_Dirty_Time)
        {
            m_Dirty_Time = false;
            RefreshTimeUI();
        }
    }

    public void OnRefreshPage()
    {
        // Tiles with no gift assigned ignore page refreshes.
        if (m_ClothStoreItemID <= 0)
        {
            return;
        }

        m_Dirty = true;
        m_Dirty_Time = true;
    }

    void RefreshUI()
    {
        if (LocalPlayerDatabase.MyClothStoreInfo == null)
        {
            return;
        }

        GameMessages.ClothGiftStoreInfo clothGiftStoreInfo = System.Array.Find(LocalPlayerDatabase.MyClothStoreInfo.infos, (GameMessages.ClothGiftStoreInfo p) =>
        {
            return p.clothGiftID == m_ClothStoreItemID;
        });

        if (clothGiftStoreInfo == null)
        {
            return;
        }
        DropItem dropItme = LocalResources.DropItemTable.Get(clothGiftStoreInfo.dropItemID);

        if (dropItme != null)
        {
            m_GiftName.text = dropItme.Name;
            m_Icon.sprite = SpriteSource.Inst.FindSprite(dropItme.Icon);
        }
        m_NewMark.SetActive(clothGiftStoreInfo.isNew);


        //计算折扣
        float numberDiscount = (float)clothGiftStoreInfo.realPrice / (float)clothGiftStoreInfo.price * 10;
        // A gift counts as free when its real price is zero. This is worked out even for a gift
        // that is not discounted, and it drives the red point, which shows only while stock
        // remains.
        bool isFree = numberDiscount == 0;

        m_RedPoint.SetActive(isFree && clothGiftStoreInfo.boughtCount < clothGiftStoreInfo.totalCount);
        m_DiscountObj.SetActive(clothGiftStoreInfo.IsDiscount);
        if (clothGiftStoreInfo.IsDiscount)
        {
            if (isFree)
            {
                m_DiscountState.State = 1;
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

        //价格展示
        if (clothGiftStoreInfo.IsDiscount)
        {
            // Button state 2 is the free layout. State 0 is the discounted layout with both the
            // real and the original price, and state 1 is the plain layout with the full price.
            if (isFree)
            {
                m_ButtonText.State = 2;
            }
            else
            {
                m_ButtonText.State = 0;

                m_Price01.text = clothGiftStoreInfo.realPrice.ToString();
                m_OriginalPrice.text = clothGiftStoreInfo.price.ToString();
            }
        }
        else
        {
            m_ButtonText.State = 1;
            m_Price02.text = clothGiftStoreInfo.price.ToString();
        }

    }

    void AutoRefreshTime()
    {
        m_Dirty_Time = true;
    }

    void RefreshTimeUI()
    {
        if (LocalPlayerDatabase.MyClothStoreInfo == null)
        {
            return;
        }

        GameMessages.ClothGiftStoreInfo clothGiftStoreInfo = System.Array.Find(LocalPlayerDatabase.MyClothStoreInfo.infos, (GameMessages.ClothGiftStoreInfo p) =>
        {
            return p.clothGiftID == m_ClothStoreItemID;
        });

        if (clothGiftStoreInfo == null)
        {
            return;
        }

        // The timer area is shown for discount type 2, or for a discount whose expiry timestamp is
        // not -1.
        if (clothGiftStoreInfo.disCountType == 2)
        {
            m_TimeObj.SetActive(true);
        }
        else if (clothGiftStoreInfo.IsDiscount && clothGiftStoreInfo.discountExpiredTimeStamp != -1)
        {
            m_TimeObj.SetActive(true);
        }
        else
        {
            // In every other case there is no timer: the tile is marked for a full redraw and the
            // repeating check stops. The check does not restart until the tile is enabled again.
            m_TimeObj.SetActive(false);
            m_Dirty = true;
            CancelInvoke("AutoRefreshTime");
        }
    }

    public void OnBuyClicked()
    {
        if (LocalPlayerDatabase.MyClothStoreInfo == null)
        {
            return;
        }

        // The gift is looked up again here, so the popup gets the current store entry, and a
        // missing entry opens nothing.
        GameMessages.ClothGiftStoreInfo clothGiftStoreInfo = System.Array.Find(LocalPlayerDatabase.MyClothStoreInfo.infos, (GameMessages.ClothGiftStoreInfo p) =>
        {
            return p.clothGiftID == m_ClothStoreItemID;
        });

        if (clothGiftStoreInfo == null)
        {
            return;
        }

        ClothStoreItemPreviewUI.Show(m_ClothStoreItemPreviewUI, clothGiftStoreInfo);
    }

}
