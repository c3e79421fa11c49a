/*
 * A page that lists every head box in LocalResources.m_HeadBoxTable, with a detail panel for the
 * selected box. Entering the page marks it dirty, so the next Update rebuilds the list and
 * reselects the worn box, and a repeating Validate keeps the expiry text current until exit. Items
 * and the rebuild both call SelectBox to fill the panel and button state. Using asks the server to
 * wear the selection and marks the page dirty again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MyHeadBoxPage : UIEventListener
{
    public MyHeadBoxPageItem m_Item;
    public RectTransform m_Content;
    public RemoteTexture m_Icon;
    public UIStateItem m_State;

    public Text m_NameTxt;
    public Text m_Desc;
    public Text m_ExpiredTime;

    List<MyHeadBoxPageItem> m_List;
    MyHeadBoxPageItem m_SelectItem;
    HeadBoxTableInfo m_SelectInfo;
    GameMessages.HeadBoxInfo sInfo;
    /// <summary>
    /// Set by MarkDirty and cleared in Update, so several requests in one frame cause a single
    /// rebuild.
    /// </summary>
    bool m_Dirty;

    void Awake() {
        m_Item.gameObject.SetActive(false);
        m_List = new List<MyHeadBoxPageItem>();
    }

    void Update() {
        if (m_Dirty) {
            m_Dirty = false;
            UpateData();
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        MarkDirty();
        // Starts at once and repeats every second; OnExitUI cancels it by the same method name.
        InvokeRepeating("Validate", 0, 1.0f);
    }
    public override void OnExitUI()
    {
        CancelInvoke("Validate");

    }
    void Validate()
    {
        if (sInfo != null)
        {  
               // Negative time left shows HeadBoxText2, zero clears the text, and a positive value
               // shows a formatted countdown.
               if (sInfo.expiredTimeLeft < 0)
                {
                    m_ExpiredTime.text = Localization.HeadBoxText2;
                }
               else if (sInfo.expiredTimeLeft == 0)
                {
                    m_ExpiredTime.text = string.Empty;
                }
                else
                {
                    m_ExpiredTime.text = string.Format(Localization.HeadBoxText, UITimeText.GetFormatTimeShort2(sInfo.expiredTimeLeft));
                }
        }
       
    }
    void UpateData() {
        // Existing item instances are reused and only the difference is created or destroyed, so
        // list index i receives table entry i.
        ResizeItems(LocalResources.m_HeadBoxTable.Count);
        for (int i = 0; i < m_List.Count; i++) {
            m_List[i].SetData(LocalResources.m_HeadBoxTable[i],this);
        }

        m_Icon.SetTexture(LocalPlayerDatabase.PlayerInfo.publicInfo.icon);
        sInfo = null;
        foreach (var info in LocalPlayerDatabase.PlayerInfo.headBoxesOwned)
        {
            if (info.id == LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox)
            {
                sInfo = info;
                break;
            }
        }

        // If no owned box matches the worn box ID, the first item is selected; isUpdate true makes
        // the panel refresh even if that item was already selected.
        if (sInfo == null)
        {
            SelectBox(m_List[0], m_List[0].GetDataInfo(), true);
        }
        else
        {
            foreach (var item in m_List)
            {
                if (item.GetDataInfo().Id == sInfo.id)
                {
                    this.SelectBox(item, item.GetDataInfo(), true);
                    break;
                }
            }
        }

    }  
    void MarkDirty() {
        m_Dirty = true;
    }

    void ResizeItems(int count) {
        while (m_List.Count < count) {
            MyHeadBoxPageItem item = Instantiate(m_Item);
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_Content, false);
            m_List.Add(item);
        }
        while (m_List.Count > count) {
            int lastIndex = m_List.Count - 1;
            Destroy(m_List[lastIndex].gameObject);
            m_List.RemoveAt(lastIndex);
        }
    }

    public void SelectBox(MyHeadBoxPageItem item,HeadBoxTableInfo info, bool isUpdate=false) {

        // Clicking the already selected item does nothing unless isUpdate is set; on the first
        // selection there is no previous item to clear.
        if (item != m_SelectItem && m_SelectItem != null) {
            m_SelectItem.ClearSelect();
        }
        else if (!isUpdate && item == m_SelectItem) 
        { 
            return;
        }

        item.m_UsingIcon.gameObject.SetActive(true);
        m_SelectItem = item;
        m_SelectInfo = info;

        sInfo = null;
         foreach (var temp in LocalPlayerDatabase.PlayerInfo.headBoxesOwned)
        {
            if (temp.id == info.Id)
            {
                sInfo = temp;
                break;
            }
        }


        m_Icon.GetComponent<ShowVipInfo>().SetIconBox(info.Id);
        m_State.gameObject.SetActive(true);
        m_NameTxt.text = info.Name;
        m_Desc.text = info.Desc;
        // Validate runs before sInfo is tested; for an unowned box sInfo is null, Validate leaves
        // the text alone, and the branch below clears it.
        Validate();
        if (sInfo == null)
        {
            // Button states: 2 not owned, 3 owned with zero time left, 1 owned and worn, 0 owned
            // but not worn.
            SetButtonState(2);
            m_ExpiredTime.text = string.Empty;
        }
        else
        {
            if (sInfo.expiredTimeLeft == 0)
            {
                SetButtonState(3);
            }
            else if (LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox == info.Id)
            {
                SetButtonState(1);
            }
            else
            {
                SetButtonState(0);
            }
        }

   
    }

    void SetButtonState(int state) {
        m_State.State = state;
    }

    public void Using() { 
      GameMessages.HttpRequestChangePlayerIcon request = new GameMessages.HttpRequestChangePlayerIcon();
        request.id = m_SelectInfo.Id;
        request.type = 2;
        // The first callback records the selected box as worn, rebuilds the page and raises
        // OnPlayerInfoChanged; the second shows the ChangeSuccess tip.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, delegate (GameMessages.HttpResponseBase response) { 
            LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox = m_SelectInfo.Id; 
            MarkDirty(); 
            LocalPlayerDatabase.OnPlayerInfoChanged(); 
        }, delegate() { 
            UILobby.Current.ShowTips(Localization.ChangeSuccess); 
        });
    }
}
