/*
 * Lists the player's owned clothes in a scroll view and keeps the shared preview panel matched to
 * the selected cloth. On enable it selects the cloth being worn, rebuilds the list in a fixed
 * order and marks itself dirty. Clicks and dress changes reported by MyClothTemplate either change
 * the selection or just mark it dirty. Update then redraws once: it sends the selection to
 * ClothUI.Instance, or hides its preview when nothing is selected, shows the empty-wardrobe hint,
 * and fires m_RefreshPageCallBack so each entry redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LightUI;

public class MyClothUI : UIEventListener
{
    public static MyClothUI Instance;
    public Delegates.VoidCallback m_RefreshPageCallBack;

    /// <summary>
    /// 0 means nothing is selected, and RefreshUI then hides the preview.
    /// </summary>
    public int m_NowSelectingCloth = 0;

    public LightUI.UIDataScrollView m_UIDataScrollView;
    public RectTransform m_PageContentRect;

    public GameObject m_NoCloth;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Update()
    {
        if (m_Dirty == true)
        {
            m_Dirty = false;
            RefreshUI();
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI(param);
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
    }

    /// <summary>
    /// Coming back to this panel only queues a redraw, and only while the panel is active.
    /// </summary>
    public override void OnComeBackUI()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        base.OnComeBackUI();
        if (Instance != null)
        {
            m_Dirty = true;
        }
    }

    void OnEnable()
    {
        m_NowSelectingCloth = LocalPlayerDatabase.PlayerInfo.currentCloth;
        ResetUI();

        m_Dirty = true;
    }

    void ResetUI()
    {
        ClearPageItems();

        CommonDataCollection myClothArray = new CommonDataCollection();

        // A null owned list is treated as empty, which gives an empty scroll view and shows the
        // no-cloth hint.
        GameMessages.ClothInfo[] clothOwned = LocalPlayerDatabase.PlayerInfo.clothOwned ?? new GameMessages.ClothInfo[0];
        List<GameMessages.ClothInfo> clothOwnedList = new List<GameMessages.ClothInfo>(clothOwned.Length);
        clothOwnedList.AddRange(clothOwned);
        clothOwnedList.Sort(new myComparer());
        for (int i = 0; i < clothOwnedList.Count; i++)
        {
            GameMessages.ClothInfo clothInfo = clothOwnedList[i];

            myClothArray[i]["myClothID"] = clothInfo.clothID;
        }


        m_UIDataScrollView.AddItems(myClothArray.Array, -1);

        m_NowSelectingCloth = LocalPlayerDatabase.PlayerInfo.currentCloth;
    }

    /// <summary>
    /// Sorts clothes with a negative expiredTimeStamp first, then by type ID descending, then by
    /// star count descending. For example, permanent type 5 star 1, timed type 9 star 2 and
    /// permanent type 5 star 3 sort as type 5 star 3, type 5 star 1, then the timed type 9.
    /// </summary>
    public class myComparer : IComparer<GameMessages.ClothInfo>
    {
        public int Compare(GameMessages.ClothInfo x, GameMessages.ClothInfo y)
        {
            if (x.expiredTimeStamp < 0 && y.expiredTimeStamp >= 0)
            {
                return -1;
            }

            if (x.expiredTimeStamp >= 0 && y.expiredTimeStamp < 0)
            {
                return 1;
            }

            if (ClothManager.ClothIDToTypeID(x.clothID) != ClothManager.ClothIDToTypeID(y.clothID))
            {
                return ClothManager.ClothIDToTypeID(y.clothID).CompareTo(ClothManager.ClothIDToTypeID(x.clothID));
            }

            return ClothManager.GetClothStarNumber(y.clothID).CompareTo(ClothManager.GetClothStarNumber(x.clothID));
        }
    }

    //----------------------------------------------

    private bool m_Dirty = false;

    void RefreshUI()
    {
        if (m_NowSelectingCloth > 0)
        {
            // SetCloth plays the entrance animation by default.
            ClothUI.Instance.SetCloth(m_NowSelectingCloth);
        }
        else
        {
            ClothUI.Instance.ShowPreview(false);
        }

        m_NoCloth.SetActive(LocalPlayerDatabase.PlayerInfo.clothOwned == null || LocalPlayerDatabase.PlayerInfo.clothOwned.Length == 0);

        if (m_RefreshPageCallBack != null)
        {
            m_RefreshPageCallBack();
        }
    }

    void ClearPageItems()
    {
        m_UIDataScrollView.ClearItems();
        m_UIDataScrollView.HasReachedEnd = false;
        if (m_PageContentRect != null)
        {
            m_PageContentRect.anchoredPosition = Vector2.zero;
        }
    }

    public void OnTemplateClicked(int m_ClothID)
    {
        m_NowSelectingCloth = m_ClothID;

        m_Dirty = true;
    }

    /// <summary>
    /// The selection is unchanged; only a redraw is queued so that the using badge and buttons
    /// update.
    /// </summary>
    public void OnUndressClicked(int m_ClothID)
    {
        m_Dirty = true;
    }

    public void OnDressClicked(int m_ClothID)
    {
        m_Dirty = true;
    }
}
