/*
 * Runs the cloth summon page by filling a data scroll view with the summonable cloths and tracking
 * which one is selected. On refresh it updates ClothUI and fires m_RefreshPageCallBack so that
 * each entry redraws. Selecting a cloth or coming back from another UI only sets m_Dirty, and
 * Update performs the refresh on its next run, so several changes within one frame cost a single
 * redraw.
 */
using UnityEngine;
using System.Collections;
using LightUI;
using System.Collections.Generic;

public class BuyClothUI : UIEventListener
{
    public static BuyClothUI Instance;

    /// <summary>
    /// Entries subscribe to this while they are enabled, and it is invoked once per refresh.
    /// </summary>
    public Delegates.VoidCallback m_RefreshPageCallBack;
    public int m_NowSelectingCloth;

    public UIDataScrollView m_UIDataScrollView;
    public RectTransform m_PageContentRect;

    private bool m_Dirty = false;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI(param);
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
        ClearPageItems();
    }

    /// <summary>
    /// Coming back to this UI while it is active schedules a refresh for the next Update.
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

    void Update()
    {
        if (m_Dirty)
        {
            m_Dirty = false;
            RefreshUI();
        }
    }

    void OnEnable()
    {
        ResetUI();
    }

    void ResetUI()
    {
        ClearPageItems();
        CommonDataCollection list = new CommonDataCollection();
        List<SkinInfo> skinInfoList = ClothManager.GetSummonClothList();
        // myComparer orders by descending Id, so the first entry, which is also the one selected,
        // has the highest ID.
        skinInfoList.Sort(new myComparer());

        m_NowSelectingCloth = skinInfoList[0].Id;

        for (int i = 0; i < skinInfoList.Count; i++)
        {
            SkinInfo skin = skinInfoList[i];
            list[i]["clothID"] = skin.Id;  
        }
        m_UIDataScrollView.AddItems(list.Array);
        Select(skinInfoList[0].Id);
    }

    public class myComparer : IComparer<SkinInfo>
    {
        public int Compare(SkinInfo x, SkinInfo y)
        {
            return y.Id.CompareTo(x.Id);
        }
    }

    //刷新狀態
    void RefreshUI()
    {
        //更新右上角人物信息
        ClothUI.Instance.SetCloth(m_NowSelectingCloth, true);

        if (m_RefreshPageCallBack != null)
        {
            m_RefreshPageCallBack();
        }

    }

    void ClearPageItems()
    {
        m_UIDataScrollView.ClearItems();
        // Resetting HasReachedEnd and the content position makes the next fill start again from
        // the top.
        m_UIDataScrollView.HasReachedEnd = false;
        if (m_PageContentRect != null)
        {
            m_PageContentRect.anchoredPosition = Vector2.zero;
        }
    }

    public void OnTemplateClicked(int m_ClothID)
    {
        // A click on a cloth of the same type as the one ClothUI already shows is ignored.
        if( ClothManager.ClothIDToTypeID(m_ClothID) == ClothManager.ClothIDToTypeID(ClothUI.Instance.m_NowShowingClothID))
        {
            return;
        }
        Select(m_ClothID);
    }

    public void Select(int m_ClothID)
    {
        m_NowSelectingCloth = m_ClothID;
        m_Dirty = true;
    }
}
