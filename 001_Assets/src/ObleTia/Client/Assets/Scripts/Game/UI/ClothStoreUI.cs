/*
 * Fills the cloth gift store's scrolling list and keeps it in step with server data. Each time the
 * panel is enabled, and again on a day rollover while it is active, it asks LocalPlayerDatabase
 * for the store info. In that callback it rebuilds the list ordered by showPriority and then fires
 * m_RefreshPageCallBack so listeners can redraw. Enabling the panel also clears the new-arrival
 * gift flag and refreshes the wardrobe's red dots. The static Instance is set in Awake and cleared
 * in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LightUI;

public class ClothStoreUI : UIEventListener
{
    public static ClothStoreUI Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void OnEnable()
    {
        LocalPlayerDatabase.GetClothStoreInfo(() =>
        {
            ResetUI();
            RefreshUI();
        });

        // This check runs at once rather than inside the fetch callback, so the new-arrival mark
        // is cleared as soon as the store is opened.
        if (LocalPlayerDatabase.GarderobeNewObtain != null && LocalPlayerDatabase.GarderobeNewObtain.newArrivalsClothGift == 1)
        {
            ClothManager.ClearNewClothGiftArrival();
            GarderobeUI.Instance.RefreshRedPoint();
        }
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
        // The list is emptied on exit so the next OnEnable rebuilds it from freshly fetched data.
        ClearPageItems();
    }

    public Delegates.VoidCallback m_RefreshPageCallBack;

    //=================================================================================

    public LightUI.UIDataScrollView m_UIDataScrollView;
    public RectTransform m_PageContentRect;

    void ResetUI()
    {
        ClearPageItems();

        CommonDataCollection storesArray = new CommonDataCollection();

        GameMessages.ClothGiftStoreInfo[] clothGifts = LocalPlayerDatabase.MyClothStoreInfo.infos;
        List<GameMessages.ClothGiftStoreInfo> clothGiftList = new List<GameMessages.ClothGiftStoreInfo>(clothGifts.Length);
        clothGiftList.AddRange(clothGifts);
        // Sorts ascending by showPriority, so priorities 3, 1, 2 are listed as 1, 2, 3.
        clothGiftList.Sort(new myComparer());
        for (int i = 0; i < clothGiftList.Count; i++)
        {
            // Each row carries only the gift ID, under the key clothStoreItemID.
            storesArray[i]["clothStoreItemID"] = clothGiftList[i].clothGiftID;
        }

        m_UIDataScrollView.AddItems(storesArray.Array, -1);
    }

    public class myComparer : IComparer<GameMessages.ClothGiftStoreInfo>
    {
        public int Compare(GameMessages.ClothGiftStoreInfo x, GameMessages.ClothGiftStoreInfo y)
        {
            return x.showPriority.CompareTo(y.showPriority);
        }
    }

    /// <summary>
    /// Re-fetches store info at a day boundary, but only while the panel is shown, since OnEnable
    /// fetches anyway when it next opens.
    /// </summary>
    public void OnOverDay()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        LocalPlayerDatabase.GetClothStoreInfo(() =>
        {
            ResetUI();
            RefreshUI();
        });
    }

    void RefreshUI()
    {
        if (m_RefreshPageCallBack != null)
        {
            m_RefreshPageCallBack();
        }
    }

    /// <summary>
    /// Empties the scroll view, clears its end-reached flag and moves the content back to its
    /// origin, so a rebuild starts from the top.
    /// </summary>
    void ClearPageItems()
    {
        m_UIDataScrollView.ClearItems();
        m_UIDataScrollView.HasReachedEnd = false;
        if (m_PageContentRect != null)
        {
            m_PageContentRect.anchoredPosition = Vector2.zero;
        }
    }
}
