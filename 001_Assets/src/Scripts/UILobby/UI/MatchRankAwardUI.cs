/*
 * Match reward screen with a preliminary tab and a finals tab. Each enable requests award info.
 * ShowAwardData picks the starting tab, sets each tab's red dot and stores the response in
 * dataInfo. CheckData then draws the current tab from that stored data: it fills the list,
 * highlights the tab button, scrolls to the player's row and sets the tips state. ShowTypeAwrad
 * switches tabs and needs dataInfo to be set already. ReceiveAward opens the box stored for the
 * tab last drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchRankAwardUI : MonoBehaviour {
    public BoxOpenUI m_BoxOpenUI;
    public Transform m_Content;
    public UIScrollRect m_Scrollview;
    public MatchRankAwardItemUI m_ItemTemplate;
    public Button PreliminaryBtn;
    public Button FinalsyBtn;

    public Sprite m_defaultImg;
    public Sprite m_selectdImg;

    public Color m_defaultColor;
    public Color m_selectdColor;

    public GameObject m_RedPonitPreliminary;
    public GameObject m_RedPonitFinals;

    public UIStateItem m_TipsState;
    public Button m_ReceiveBtn;
    public Button m_NotReceiveBtn;

    List<MatchRankAwardItemUI> m_ItemList = new List<MatchRankAwardItemUI>();
    private GameMessages.HttpResponseMatchAwardInfo dataInfo;

    /// <summary>
    /// Tab ids. Preliminary 0 and Finals 1 also give the m_TipsState value set in CheckData.
    /// </summary>
    private const int Finals = 1;
    private const int Preliminary = 0;

    /// <summary>
    /// Box id of the tab last drawn by ShowAward; ReceiveAward reads it.
    /// </summary>
    private int currBoxId;
    /// <summary>
    /// The starting value is replaced each time award data arrives.
    /// </summary>
    private int currType = Finals;

    void Start() {
        m_ItemTemplate.gameObject.SetActive(false);
        LocalPlayerDatabase.RefreshRewardAddress(null);
    }

    void OnEnable() {
        GameHttpManager.Inst.Send(new GameMessages.HttpRequestMatchAwardInfo(), delegate (GameMessages.HttpResponseMatchAwardInfo info) {
            ShowAwardData(info);
        });
    }

    void ShowAwardData(GameMessages.HttpResponseMatchAwardInfo info) {
        // Order of choice: a finals rank, then a preliminary rank, then the match dates. Before
        // the preliminaries start it picks Finals, while they run Preliminary, and after they end
        // Finals; with no match info it picks Finals.
        if (info.finalsMyRankIndex >= 0) {
            currType = Finals;
        } else if (info.myRankIndex >= 0) {
            currType = Preliminary;
        } else {
            if (LocalPlayerDatabase.MatchInfo != null) {
                GameMessages.HttpResponseMatchInfo matchInfo = LocalPlayerDatabase.MatchInfo;
                if (matchInfo.preStartDate > UtcTimeStamp.Now) {
                    currType = Finals;
                } else if (matchInfo.preEndDate > UtcTimeStamp.Now) {
                    currType = Preliminary;
                } else {
                    currType = Finals;
                }
            } else {
                currType = Finals;
            }
        }

        // Same claim rule as the lobby red dot: a rank of 0 or more and a positive box id.
        if (info.finalsBoxId > 0 && info.finalsMyRankIndex > -1) {
            m_RedPonitFinals.SetActive(true);
        } else {
            m_RedPonitFinals.SetActive(false);
        }
        if (info.boxId > 0 && info.myRankIndex > -1) {
            m_RedPonitPreliminary.SetActive(true);
        } else {
            m_RedPonitPreliminary.SetActive(false);
        }

        // Stored before CheckData, which reads only dataInfo.
        dataInfo = info;
        CheckData();
    }

    /// <summary>
    /// type is meant to be Preliminary or Finals. Any other value draws nothing, and CheckData
    /// still sets the tips state to 1.
    /// </summary>
    public void ShowTypeAwrad(int type) {
        currType = type;
        CheckData();
    }

    void CheckData() {
        if (currType == Preliminary) {
            ShowAward(dataInfo.awardInfos, dataInfo.myRankIndex, dataInfo.boxId);
            PreliminaryBtn.GetComponent<Image>().sprite = m_selectdImg;
            PreliminaryBtn.GetComponentInChildren<Text>().color = m_selectdColor;
            FinalsyBtn.GetComponent<Image>().sprite = m_defaultImg;
            FinalsyBtn.GetComponentInChildren<Text>().color = m_defaultColor;
            // Scrolls to the player's own row when ranked, otherwise to the top.
            if (dataInfo.myRankIndex >= 0) {
                
                m_Scrollview.ScrollToItem(dataInfo.myRankIndex);
            }else {
                m_Scrollview.ScrollToItem(0);
            }

        } else if (currType == Finals) {
            ShowAward(dataInfo.finalsAwardInfos, dataInfo.finalsMyRankIndex, dataInfo.finalsBoxId);
            PreliminaryBtn.GetComponent<Image>().sprite = m_defaultImg;
            PreliminaryBtn.GetComponentInChildren<Text>().color = m_defaultColor;
            FinalsyBtn.GetComponent<Image>().sprite = m_selectdImg;
            FinalsyBtn.GetComponentInChildren<Text>().color = m_selectdColor;
            if (dataInfo.finalsMyRankIndex >= 0) {
                m_Scrollview.ScrollToItem(dataInfo.finalsMyRankIndex);
            } else {
                m_Scrollview.ScrollToItem(0);
            }
        }
        m_TipsState.State = currType == Preliminary ? 0 : 1;
    }

    void ShowAward(GameMessages.MatchAwardItemInfo[] awardInfos,int myRankIndex, int boxId) {
        // Same pooling as the reward row: clones are added inactive, extra rows are hidden, and
        // the list never shrinks.
        int diff = m_ItemList.Count - awardInfos.Length;
        if (diff < 0) {
            for (int i = diff; i < 0; ++i) {
                MatchRankAwardItemUI newItem = GameObject.Instantiate<MatchRankAwardItemUI>(m_ItemTemplate);
                newItem.gameObject.SetActive(true);
                newItem.transform.SetParent(m_Content.transform, false);
                m_ItemList.Add(newItem);
                newItem.gameObject.SetActive(false);
            }
        } else if (diff > 0) {
            for (int i = 1; i <= diff; ++i) {
                MatchRankAwardItemUI newItem = m_ItemList[m_ItemList.Count - i];
                newItem.gameObject.SetActive(false);
            }
        }
        
        currBoxId = boxId;
        // The receive button shows only when ranked with a box to open; in that case
        // m_NotReceiveBtn keeps whatever state it had. When not ranked, the not-receive button
        // shows; when ranked without a box, both are hidden.
        if(myRankIndex >= 0 && currBoxId > 0) {
            m_ReceiveBtn.gameObject.SetActive(true);
        } else {
            m_ReceiveBtn.gameObject.SetActive(false);
            if(myRankIndex >= 0) {
                m_NotReceiveBtn.gameObject.SetActive(false);
            } else {
                m_NotReceiveBtn.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < awardInfos.Length; ++i) {
            MatchRankAwardItemUI itemUI = m_ItemList[i];
            GameMessages.MatchAwardItemInfo info = awardInfos[i];
            // Only the row at myRankIndex is marked; a rank of -1 marks no row.
            var hasAward = i == myRankIndex ? true : false;
            // The row index also chooses the top-three styling in UpdateTxtColor.
            itemUI.showItemData(info, hasAward, i);
            itemUI.gameObject.SetActive(true);
        }
    }

    public void NotReceive() {
        UILobby.Current.ShowTips(Localization.NotReceive);
    }
    public void Received() {
        UILobby.Current.ShowTips(Localization.Lead);
    }

    /// <summary>
    /// The tab chooses the box type; the box id comes from the last ShowAward call.
    /// </summary>
    public void ReceiveAward() {
        if(currType == Preliminary) {
            BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, currBoxId, GameMessages.BoxType.Match);
        } else if (currType == Finals) {
            BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, currBoxId, GameMessages.BoxType.FINALMatch);
        }
    }

}
