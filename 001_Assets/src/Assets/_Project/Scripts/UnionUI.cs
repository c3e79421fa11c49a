/*
 * Hosts the union screen tabs, either for the player's own union or for another one.
 * OtherPlayerUnionID in the shared database decides which: 0 means the player's own union, and
 * CurUnionInfo picks the matching info. Entering the UI sets button visibility, selects the first
 * tab and subscribes to union info changes that drive the piece red point. Exiting unsubscribes
 * and clears the other-union state.
 */
using UnityEngine;

public class UnionUI : UIEventListener
{
    public UITabPage m_TabPage;
    public GameObject m_PieceRedPoint;
    public GameObject[] m_OtherPlayerHideBtns;

    public void RefreshMyUnionInfo()
    {
        // Clearing the other-union fields first makes IsMyUnion true before the refresh starts.
        LocalPlayerDatabase.OtherPlayerUnionInfo = null;
        LocalPlayerDatabase.OtherPlayerUnionID = 0;
        LocalPlayerDatabase.RefreshPlayerUnionInfo(0, ()=>
        {
            SetBtnState();
        });
    }

    private void OnDisable()
    {
    }

    public void SetBtnState()
    {
        // Buttons in m_OtherPlayerHideBtns are shown only when viewing the player's own union.
        if (!IsMyUnion)
        {
            for (int i = 0; i < m_OtherPlayerHideBtns.Length; i++)
            {
                m_OtherPlayerHideBtns[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < m_OtherPlayerHideBtns.Length; i++)
            {
                m_OtherPlayerHideBtns[i].SetActive(true);
            }
        }
    }

    public override void OnEnterUI(int param)
    {
        SetBtnState();
        m_TabPage.SetSelectedTabIndex(0);

        LocalPlayerDatabase.OnPlayerUnionInfoChanged += OnPlayerUnionInfoChanged;
        // Called once directly, so the red point is correct without waiting for a change event.
        OnPlayerUnionInfoChanged();
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
        LocalPlayerDatabase.OtherPlayerUnionInfo = null;
        LocalPlayerDatabase.OtherPlayerUnionID = 0;
        m_HadSumbitUnion = 0;
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= OnPlayerUnionInfoChanged;
    }

    private void OnPlayerUnionInfoChanged()
    {
        m_PieceRedPoint.SetActive(LocalDataCenter.CheckUnionPieceRedPoint());
    }

    public void OnTabChanged()
    {
        var index = m_TabPage.GetSelectedTabIndex();

        // Tab 5 is read on every change, so the tab page needs at least six buttons. Switching to
        // any other tab clears that page's rows.
        var reviewPage = m_TabPage.m_Buttons[5].m_TabContent.GetComponent<UnionNewPage>();
        if (index != 5)
        {
            reviewPage.ClearItemList();
        }

        if (index == 1)//玩家界面
        {
            var page = m_TabPage.m_Buttons[index].m_TabContent.GetComponent<UnionMembersPage>();
            page.OnTabChanged();
        }
        else if (index == 5)//申请界面
        {
            reviewPage.OnTabChanged();
        }
        else if (index == 3)//捐献界面
        {
            // Opening the donate tab clears the red point both on screen and in LocalDataCenter.
            if(m_PieceRedPoint.activeSelf)
            {
                m_PieceRedPoint.SetActive(false);
                LocalDataCenter.ClearUnionPieceRedPoint();
            }
            var page = m_TabPage.m_Buttons[index].m_TabContent.GetComponent<UnionPieceDonatePage>();
            page.OnTabChanged();
        }
    }

    public bool IsMyUnion
    {
        get
        {
            return LocalPlayerDatabase.OtherPlayerUnionID == 0;
        }
    }

    public GameMessages.HttpResponsePlayerUnionInfo CurUnionInfo
    {
        get
        {
            return IsMyUnion ? LocalPlayerDatabase.PlayerUnionInfo : LocalPlayerDatabase.OtherPlayerUnionInfo;
        }
    }

    private int m_HadSumbitUnion;
    public void SetOtherPlayerUnionInfo(int unionID = 0, int hadSubmit = 0)
    {
        // Example: with curUnionID 12, passing 12 changes nothing. Passing 30 sets
        // OtherPlayerUnionID to 30 and stores hadSubmit, which makes IsMyUnion false.
        if(unionID != LocalPlayerDatabase.PlayerInfo.curUnionID)
        {
            LocalPlayerDatabase.OtherPlayerUnionID = unionID;
            m_HadSumbitUnion = hadSubmit;
        }
    }

    public int GetSumbitState()
    {
        return m_HadSumbitUnion;
    }
}
