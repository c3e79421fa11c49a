/*
 * Drives the lobby's union screens: a paged honour list, the icon and notice editors, union
 * creation, the home page of the player's own or another union, and union search and result lists.
 * Most actions build an Http request, send it through GameHttpManager.Inst.Send, then refresh
 * LocalPlayerDatabase state and move between pages and popups through UILobby.Current. List views
 * clone a hidden template for each entry, keep the clones in a list and destroy them before each
 * rebuild. Popups reach their opener by searching under UILobby.Current.CurrentPage(), so the icon
 * picker works only while CreateUnionUI or MyUnionHomeUI is the current page. Components that
 * subscribe to LocalPlayerDatabase or ModuleStatusTip static events remove those handlers in
 * OnDestroy.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

#region 工会详情部分

/// <summary>
/// Honour list of a union, filled a page at a time through the scroll view.
/// </summary>
internal class UnionUI_UnionHonour
{
    public LightUI.UIDataBinder m_Host;
    public LightUI.UIDataScrollView m_DataScrollView;
    public GameObject m_UnionUI;
    public GameObject m_Empty;

    public void Bind(LightUI.CommonDataCollection args)
    {
        // Clears the old rows and hides the empty marker before any page loads, so a rebind never
        // shows the previous union's rows or a stale empty state.
        m_DataScrollView.ClearItems();
        m_Empty.SetActive(false);
        // The string names the method below, so a rename of OnRequestUnionHonourList must change
        // this string too.
        m_Host.EventProxy(m_DataScrollView, "OnRequestUnionHonourList");
    }

    /// <summary>
    /// Requests honour rows for the range start to end. When the parent UnionUI is showing another
    /// union, requestUnionID is set from OtherPlayerUnionID; otherwise it is left at its default.
    /// </summary>
    public void OnRequestUnionHonourList(int start, int end)
    {
        var request = new HttpRequestUnionHonour();

        if (!m_UnionUI.GetComponent<UnionUI>().IsMyUnion)
        {
            request.requestUnionID = LocalPlayerDatabase.OtherPlayerUnionID;
        }

        request.start = start;
        request.end = end;
        Debugger.Log("RefreshUnionHonourList");
        GameHttpManager.Inst.Send<HttpresponseUnionHonour>(request,
            response =>
            {
                // The empty marker is shown only when the first page (start 0) comes back empty;
                // an empty later page leaves it hidden and adds nothing.
                if (start == 0 && response.rank.Length <= 0)
                {
                    m_Empty.SetActive(true);
                }
                var d = new LightUI.CommonDataCollection();
                // rank and session are paired by index, so session must have at least as many
                // entries as rank. Each index becomes one item whose "rank" and "sessions" keys
                // are read by UnionUI_UnionHonourItem.Bind.
                for (int i = 0; i < response.rank.Length; i++)
                {
                    d[i]["rank"] = response.rank[i];
                    d[i]["sessions"] = response.session[i];
                }
                // Items are appended, so pages build up until Bind clears the view.
                m_DataScrollView.AddItems(d.Array);
            });
    }
}

/// <summary>
/// One honour row; shows the "rank" and "sessions" values set by OnRequestUnionHonourList.
/// </summary>
internal class UnionUI_UnionHonourItem
{
    public LightUI.UIDataBinder m_Host;
    public Text m_Rank;
    public Text m_Sessions;

    public void Bind(LightUI.CommonDataCollection args)
    {
        m_Rank.text = args["rank"].ToString();
        m_Sessions.text = args["sessions"].ToString();
    }
}
#endregion

/// <summary>
/// Icon picker popup. A toggle's position in m_DefaultList is the icon index passed back to the
/// opener, which loads the sprite "UnionIcon_" plus that index.
/// </summary>
public class ChangeUnionIconUI : MonoBehaviour
{
    public List<UnionIconItem> m_DefaultList;
    public UIStateItem m_ChangeButton;
    private int m_UnionIconIndex;

    private void OnEnable()
    {
        // Every toggle is turned off each time the popup opens, but m_UnionIconIndex keeps its
        // last value (0 at first), so confirming without a pick sends the previous index.
        for (int temp = 0; temp < m_DefaultList.Count; temp++)
        {
            m_DefaultList[temp].GetComponentInChildren<Toggle>().isOn = false;
        }
    }

    public void SetChangeButton(bool fromCreateUI)
    {
        // CreateUnionUI passes true (state 0) and MyUnionHomeUI passes false (state 1).
        m_ChangeButton.State = fromCreateUI ? 0 : 1;
    }

    public void OnChangeIcon()
    {
        // Takes the first toggle that is on; if none is on, the index stays as it was.
        for (int temp = 0; temp < m_DefaultList.Count; temp++)
        {
            Toggle toggle = m_DefaultList[temp].GetComponentInChildren<Toggle>();
            if (toggle.isOn)
            {
                m_UnionIconIndex = temp;
                break;
            }
        }
    }

    public void OnClickCreateChangeUnionIconBtn()
    {
        // Finds CreateUnionUI under the current page, then closes this popup.
        UILobby.Current.CurrentPage().GetComponentInChildren<CreateUnionUI>().OnChangeUnionIcon(m_UnionIconIndex);
        GetComponent<UIPopup>().GoBack();
    }

    public void OnClickUnionHomeIconBtn()
    {
        UILobby.Current.CurrentPage().GetComponentInChildren<MyUnionHomeUI>().OnChangeUnionIcon(m_UnionIconIndex);
        GetComponent<UIPopup>().GoBack();
    }

    public void SelectUnionIcon(int IconIndex)
    {
        // A zero argument is ignored, so SelectUnionIcon(3) followed by SelectUnionIcon(0) leaves
        // 3; icon 0 can only be chosen through OnChangeIcon.
        m_UnionIconIndex = (IconIndex == 0) ? m_UnionIconIndex : IconIndex;
    }
}

/// <summary>
/// Notice editor popup. m_UnionNotice holds the last known notice, so submitting unchanged text
/// closes the popup without a request.
/// </summary>
public class ChangeUnionNoticeUI : MonoBehaviour
{
    public InputField m_UnionNoticeField;

    private string m_UnionNotice = string.Empty;

    private void OnEnable()
    {
        // Baseline taken from the field when the popup opens; MyUnionHomeUI then calls
        // SetDefaultText to replace it with the union's current notice.
        m_UnionNotice = m_UnionNoticeField.text;
    }

    public void SetDefaultText(string text)
    {
        m_UnionNotice = m_UnionNoticeField.text = text;
    }

    public void CheckUnionNoticeText()
    {
        m_UnionNoticeField.text = m_UnionNoticeField.text.Trim();
    }

    public void OnClickChangeUnionNotice()
    {
        // For example, a baseline of "Hello" and a field of "Hello" just close the popup with no
        // request sent.
        if (m_UnionNotice.Equals(m_UnionNoticeField.text))
        {
            UILobby.Current.CurrentPopup().GoBack();
            return;
        }

        // The baseline is updated before the request is sent, not in the success callback.
        m_UnionNotice = m_UnionNoticeField.text;
        SendChangeUnionNotice(m_UnionNotice,
            () =>
            {
                UILobby.Current.CurrentPopup().GoBack();
            });
    }

    /// <summary>
    /// On response it calls RefreshPlayerUnionInfo(0), the same call MyUnionHomeUI.OnEnable makes
    /// for the player's own union; onSuccess goes to Send as a separate argument.
    /// </summary>
    private GameAsyncCallback SendChangeUnionNotice(string notice, Delegates.VoidCallback onSuccess = null)
    {
        var request = new HttpRequestChangeUnionNotice();
        request.unionNotice = notice;
        return GameHttpManager.Inst.Send<HttpResponseChangeUnionNotice>(request, response =>
        {
            LocalPlayerDatabase.RefreshPlayerUnionInfo(0);
            Debugger.Log("ChangeUnionNotice Success");
        }, onSuccess);
    }
}

public class CreateUnionSystemUI : UIEventListener
{
    public UITabPage m_TabPage;

    public override void OnEnterUI(int param)
    {
        // Always opens on the first tab.
        m_TabPage.SetSelectedTabIndex(0);
    }
}

/// <summary>
/// Union creation form. The icon index stays "0" until the picker returns one, and m_NeedDiamonds
/// is the diamond balance required to submit.
/// </summary>
public class CreateUnionUI : MonoBehaviour
{
    public Image m_UnionIcon;
    public InputField m_UnionNameField;
    public InputField m_UnionNoticeField;
    public Button m_ChangeIconBtn;
    public Button m_CreateUnionBtn;
    public UIPopup m_NeedDiamondsUI;
    public UIPopup m_ChangeUnionIconUI;
    public UIPage m_UnionUI;
    public int m_NeedDiamonds = 200;
    private string m_DefaultIconIndex = "0";

    private string m_UnionName = string.Empty;
    private string m_UnionNotice = string.Empty;
    /// <summary>
    /// Reset on each show: the name is blank and the notice is prefilled with
    /// Localization.TipsUnionNotice, which is sent as the notice if the player leaves it.
    /// </summary>
    private void OnEnable()
    {
        m_UnionNameField.text = string.Empty;
        m_UnionName = string.Empty;
        m_UnionNotice = Localization.TipsUnionNotice;
        m_UnionNoticeField.text = m_UnionNotice;
    }

    public void CheckUnionNameText()
    {
        m_UnionNameField.text = m_UnionNameField.text.Trim();
    }

    public void CheckUnionNoticeText()
    {
        m_UnionNoticeField.text =  m_UnionNoticeField.text.Trim();
    }

    public void OnChangeUnionIcon(int unionindex)
    {
        // SetNativeSize resizes the image to the new sprite, and the index is stored as a string
        // because the request's icon field takes one.
        m_UnionIcon.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + unionindex);
        m_UnionIcon.SetNativeSize();
        m_DefaultIconIndex = unionindex.ToString();
    }

    public void OnClickChangeUnionIconBtn()
    {
        // Popup is expected to make m_ChangeUnionIconUI the current popup before the next call
        // fetches it.
        UILobby.Current.Popup(m_ChangeUnionIconUI);
        UILobby.Current.CurrentPopup().GetComponent<ChangeUnionIconUI>().SetChangeButton(true);
    }

    public void OnClickCreateUnion()
    {
        HttpResponsePlayerInfo player = LocalPlayerDatabase.PlayerInfo;
        m_UnionName = m_UnionNameField.text;
        m_UnionNotice = m_UnionNoticeField.text;
        // The trimmed copy is only used for validation; the name sent later is m_UnionName as read
        // from the field.
        string validateName = m_UnionName.Trim();

        if (!GameSettings.Inst.ValidateName(validateName))
        {
            // A failed name check returns here without any message from this method.
            return;
        }
       
        // With no PlayerInfo loaded, the click does nothing.
        if (player != null)
        {
            // With m_NeedDiamonds at 200, a balance of 150 opens the diamond popup and a balance
            // of 200 passes.
            if (player.diamonds < m_NeedDiamonds)
            {
                UILobby.Current.Popup(m_NeedDiamondsUI);
                return;
            }
            else
            {
                SendCreateUnion(m_DefaultIconIndex, m_UnionName, m_UnionNotice,
                    () =>
                    {
                        // Refreshes player info (diamonds) and union info, shows the tip, leaves
                        // the create page and only then opens the union page.
                        LocalPlayerDatabase.RefreshPlayerInfo();
                        LocalPlayerDatabase.RefreshPlayerUnionInfo(0);
                        UILobby.Current.ShowTips(Localization.TipsCreateUnionSuccess);
                        UILobby.Current.CurrentPage().GoBack();
                        UILobby.Current.GoToPage(m_UnionUI);
                    });
            }
        }
    }

    /// <summary>
    /// The response handler only logs; the caller's follow-up runs through onSuccess.
    /// </summary>
    private GameAsyncCallback SendCreateUnion(string icon,string name, string notice,Delegates.VoidCallback onSuccess = null)
    {
        var request = new HttpRequestCreateUnion();
        request.icon = icon;
        request.name = name;
        request.notice = notice;
        return GameHttpManager.Inst.Send<HttpResponseCreateUnion>(request, response =>
        {
            Debugger.Log("Create Union Success");

        }
        ,onSuccess);
    }
}

/// <summary>
/// Home page for either the player's own union or another one (OtherPlayerUnionID). It rebuilds in
/// SetState whenever OnPlayerUnionInfoChanged fires, reading data from the parent
/// UnionUI.CurUnionInfo rather than from the event.
/// </summary>
public class MyUnionHomeUI : MonoBehaviour
{
    public Image m_UnionIconImage;
    public Text m_UnionNameText;
    public Text m_UnionID;
    public Text m_UnionNoticeText;
    public UIPopup m_UnionHelpUI;
    public UIPopup m_UnionSettingUI;
    public UIPopup m_UnionReviewUI;
    public UIPopup m_ChangeUnionIconUI;
    public UIPopup m_ChangeUnionNoticeUI;
    public UIPage m_UnionUIPrefab;
    public Button m_ChangeUnionIconBtn;
    public Button m_ChangeUnionNoticeBtn;
    public Button m_UnionSettingBtn;
    public Button m_UnionReviewBtn;
    public GameObject m_ReviewRedPoint;
    public Text m_UnionMembersText;
    public Text m_UnionRankText;
    public Transform m_MembersContainer;
    public ShowVipInfo m_ShowItemTemp;
    public UIStateItem m_JoinUnionBtn;
    public CommonHelpPopupUI m_CommonHelpPopupUI;

    private string m_DefaultIconIndex;
    private HttpResponsePlayerUnionInfo m_PlayerUnionInfo;

    private List<ShowVipInfo> m_MembersList = new List<ShowVipInfo>();
    private UnionJob m_CurUnionJob;
    private UnionUI m_UnionUI;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so updates arrive even while the page is
        // disabled.
        LocalPlayerDatabase.OnPlayerUnionInfoChanged += SetState;
        ModuleStatusTip.OnModuleStatusRefreshed += ModuleStatusChanged;
        m_UnionSettingBtn.gameObject.SetActive(false);
        m_UnionReviewBtn.gameObject.SetActive(false);
        m_ShowItemTemp.gameObject.SetActive(false);
        m_JoinUnionBtn.gameObject.SetActive(false);
        // SetState dereferences m_UnionUI, so this component must sit under a UnionUI.
        m_UnionUI = GetComponentInParent<UnionUI>();
    }

    private void OnEnable()
    {
        // OtherPlayerUnionID 0 means the player's own union, which is requested with id 0; any
        // other value requests that union.
        if (LocalPlayerDatabase.OtherPlayerUnionID == 0)
        {
            LocalPlayerDatabase.RefreshPlayerUnionInfo(0);
        }
        else
        {
            LocalPlayerDatabase.RefreshPlayerUnionInfo(LocalPlayerDatabase.OtherPlayerUnionID);
        }
    }

    private void Start()
    {
        // Info stays hidden until a SetState with union data fills and shows it.
        SetInfoActivie(false);
        ModuleStatusChanged();
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= SetState;
        ModuleStatusTip.OnModuleStatusRefreshed -= ModuleStatusChanged;
    }

    private void ModuleStatusChanged()
    {
        m_ReviewRedPoint.SetActive(ModuleStatusTip.Inst != null && ModuleStatusTip.Inst.GetRedPoint(ModuleType.UNION_NEW_APPLY));
    }

    private void SetState()
    {
        m_PlayerUnionInfo = m_UnionUI.CurUnionInfo;
        // Destroys the member icons of the previous build before any new ones are made.
        if (m_MembersList.Count > 0)
        {
            for (int i = 0; i < m_MembersList.Count; i++)
            {
                Destroy(m_MembersList[i].gameObject);
            }
            m_MembersList.Clear();
        }
        if (m_PlayerUnionInfo != null)
        {
            m_CurUnionJob = m_PlayerUnionInfo.curUnionJob;
            // Only Leader may change the icon; Leader and SecondLeader both get notice, setting
            // and review buttons, and none of these appear when viewing another union.
            bool isLeader = (m_CurUnionJob == UnionJob.Leader) || (m_CurUnionJob == UnionJob.SecondLeader);

            m_ChangeUnionIconBtn.gameObject.SetActive(m_UnionUI.IsMyUnion && m_CurUnionJob == UnionJob.Leader);
            m_ChangeUnionNoticeBtn.gameObject.SetActive(m_UnionUI.IsMyUnion && isLeader);
            m_UnionSettingBtn.gameObject.SetActive(m_UnionUI.IsMyUnion && isLeader);
            m_UnionReviewBtn.gameObject.SetActive(m_UnionUI.IsMyUnion && isLeader);
            // The join button shows only for another union while the player's curUnionID is 0 or
            // less.
            m_JoinUnionBtn.gameObject.SetActive(!m_UnionUI.IsMyUnion && LocalPlayerDatabase.PlayerInfo.curUnionID <= 0);
            m_JoinUnionBtn.State = m_UnionUI.GetSumbitState();
            SetUnionBasicInfo(m_PlayerUnionInfo.unionPublicinfo);
        }
    }

    private void SetInfoActivie(bool active)
    {
        m_UnionIconImage.gameObject.SetActive(active);
        m_UnionNameText.gameObject.SetActive(active);
        m_UnionID.gameObject.SetActive(active);
        m_UnionNoticeText.gameObject.SetActive(active);
    }

    private void SetUnionBasicInfo(UnionPublicInfo info)
    {
        if (info != null)
        {
            m_UnionIconImage.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + info.icon);
            m_UnionIconImage.SetNativeSize();
            m_UnionID.text = "ID:" + info.id.ToString();
            m_UnionNameText.text = info.name;
            m_UnionNoticeText.text = info.notice;
            // Shows the member count against the fixed value 50, for example "12/50".
            m_UnionMembersText.text = info.members + "/" + 50;
            // A rank of 0 or less shows the NotInRank text instead of a number.
            m_UnionRankText.text = m_PlayerUnionInfo.curUnionRank > 0 ? m_PlayerUnionInfo.curUnionRank.ToString() : Localization.NotInRank;
            

            if (info.membersInfo.Length > 0)
            {
                // Each member gets a clone of the template with role id, icon box, avatar texture
                // and profile button set; clones go into m_MembersList so the next SetState
                // removes them.
                for (int i = 0; i < info.membersInfo.Length; i++)
                {
                    UnionMemberBriefInfo playerinfo = info.membersInfo[i];
                    ShowVipInfo showposter = Instantiate(m_ShowItemTemp, m_MembersContainer, false);
                    showposter.GetComponent<ShowVipInfo>().SetRoleID(playerinfo.playerID);
                    showposter.GetComponent<ShowVipInfo>().SetIconBox(playerinfo.headBox);
                    showposter.GetComponentInChildren<RemoteTexture>(true).SetTexture(playerinfo.icon);
                    showposter.GetComponentInChildren<PlayerSpaceButton>().SetPlayerID(playerinfo.playerID);
                    showposter.gameObject.SetActive(true);
                    m_MembersList.Add(showposter);
                }
            }
            SetInfoActivie(true);
        }
    }

    public void OnClickChangeIconBtn()
    {
        UILobby.Current.Popup(m_ChangeUnionIconUI);
        UILobby.Current.CurrentPopup().GetComponent<ChangeUnionIconUI>().SetChangeButton(false);
    }

    /// <summary>
    /// The sprite changes right away, before the request's outcome is known, and no SetNativeSize
    /// is applied here.
    /// </summary>
    public void OnChangeUnionIcon(int unionindex)
    {
        m_UnionIconImage.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + unionindex);
        m_DefaultIconIndex = unionindex.ToString();

        LocalPlayerDatabase.RequestChangeUnionIcon(m_DefaultIconIndex);
    }

    public void OnClickUnionSettingBtn()
    {
        UILobby.Current.Popup(m_UnionSettingUI);
    }

    public void OnClickUninReviewBtn()
    {
        UILobby.Current.Popup(m_UnionReviewUI);
    }

    public void OnClickHelpBtn()
    {
        CommonHelpPopupUI.Show(m_CommonHelpPopupUI, 1001);
    }

    public void OnClickChangeNoticeBtn()
    {
        UILobby.Current.Popup(m_ChangeUnionNoticeUI);
        // The default text comes from LocalPlayerDatabase.PlayerUnionInfo, not from
        // m_PlayerUnionInfo.
        UILobby.Current.CurrentPopup().GetComponent<ChangeUnionNoticeUI>().SetDefaultText(LocalPlayerDatabase.PlayerUnionInfo.unionPublicinfo.notice);
    }

    public void OnClickJoinUnionBtn()
    {
        // On success the button is set to state 1, then player info is refreshed and
        // JoinUnionSuccess runs after that refresh.
        LocalPlayerDatabase.SendJoinUnion(LocalPlayerDatabase.OtherPlayerUnionID,
            () =>
            {
                UILobby.Current.ShowTips(Localization.TipsJoinUnionSuccess);
                m_JoinUnionBtn.State = 1;
                LocalPlayerDatabase.RefreshPlayerInfo(JoinUnionSuccess);
            });
    }

    public void OnClickHadSubmitBtn()
    {
        UILobby.Current.ShowTips(Localization.TipsHadSubmitUnion);
    }

    private void JoinUnionSuccess()
    {
        // If the player already has a union after the refresh, the join button is hidden and
        // UnionUI reloads its own union; otherwise the button stays in state 1.
        if (LocalPlayerDatabase.PlayerInfo.curUnionID > 0)
        {
            m_JoinUnionBtn.gameObject.SetActive(false);
            m_UnionUI.RefreshMyUnionInfo();
        }
    }
}

/// <summary>
/// Popup listing search results as UnionItem clones.
/// </summary>
public class SearchUnionResultUI : MonoBehaviour
{
    public UnionItem m_UnionItemTemp;
    public Transform m_Container;
    public GameObject m_JoinButton;

    private List<UnionItem> m_ItemList = new List<UnionItem>();

    private void Start()
    {
        m_UnionItemTemp.gameObject.SetActive(false);
    }

    public void ShowSearchReslutItem(UnionRecommendInfo[] unionIteminfo,bool canShowDetailButton = true)
    {
        // Old items are cleared first, so an empty result leaves the list empty and only shows a
        // tip.
        ClearItemList();

        if (unionIteminfo.Length == 0)
        {
            UILobby.Current.ShowTips(Localization.TipsSearchNoUnion);
            return;
        }

        for (int i = 0; i < unionIteminfo.Length; i++)
        {
            UnionItem skinItem = Instantiate(m_UnionItemTemp, m_Container, false);
            skinItem.SetInfo(unionIteminfo[i], canShowDetailButton);
            skinItem.gameObject.SetActive(true);
            m_ItemList.Add(skinItem);
        }

        // The join button is optional; it shows only when the player is not in a union, and only
        // when there were results.
        if (m_JoinButton != null)
        {
            m_JoinButton.SetActive(!LocalDataCenter.InUnion);
        }
    }

    private void ClearItemList()
    {
        if (m_ItemList.Count > 0)
        {
            for(int i = 0;i < m_ItemList.Count;i++)
            {
                Destroy(m_ItemList[i].gameObject);
            }
            m_ItemList.Clear();
        }
    }
}

/// <summary>
/// Recommended union list with a throttled refresh, a review filter and a name or ID search.
/// </summary>
public class SearchUnionUI : MonoBehaviour
{
    public UnionItem m_UnionItemTemp;
    public Transform m_Content;
    public GameObject m_NoUnionTips;
    public Button m_ChangeItemBtn;
    public Image m_BG;
    public Toggle m_ShowNoReviewBtn;
    public InputField m_SearchUnionName;
    public UIPopup m_UnionSearchResultUI;

    /// <summary>
    /// m_ShowNeedReview is 0 or 1 and is sent with each refresh; m_LastRefreshTime starts at 0, so
    /// the first refresh always passes the throttle.
    /// </summary>
    private int m_ShowNeedReview;
    private int m_LastRefreshTime;
    public int m_RefreshInterval = 2;

    private List<UnionItem> m_ItemList = new List<UnionItem>();
    private void Awake()
    {
        m_UnionItemTemp.gameObject.SetActive(false);
        m_NoUnionTips.SetActive(false);
        LocalPlayerDatabase.OnUnionRecommendItemListChanged += UpdateContent;
    }

    private void OnEnable()
    {
        // A nonzero server interval replaces the current one; a zero keeps whatever value
        // m_RefreshInterval already has.
        m_RefreshInterval = (LocalPlayerDatabase.Settings.queryUnionListInterval == 0) ? m_RefreshInterval : LocalPlayerDatabase.Settings.queryUnionListInterval;
        TryRefreshUnionItemList();
    }


    private void OnDestroy()
    {
        LocalPlayerDatabase.OnUnionRecommendItemListChanged -= UpdateContent;
    }

    private void TryRefreshUnionItemList()
    {
        // Strict comparison: with an interval of 2 and a last refresh at 100, a refresh at 102 is
        // skipped and one at 103 is sent. The time is recorded only in the callback passed to
        // RefreshUnionRecommendList.
        if (UtcTimeStamp.Now - m_LastRefreshTime > m_RefreshInterval)
        {
            LocalPlayerDatabase.RefreshUnionRecommendList(m_ShowNeedReview,
            () =>
            {
                m_LastRefreshTime = UtcTimeStamp.Now;
            });
        }

    }
    /// <summary>
    /// Runs on OnUnionRecommendItemListChanged and rebuilds the whole list from
    /// LocalPlayerDatabase.UnionItemList.
    /// </summary>
    private void UpdateContent()
    {
        ClearItemList();

        var unionitemInfo = LocalPlayerDatabase.UnionItemList.unionItemList;
        m_NoUnionTips.SetActive(unionitemInfo == null || unionitemInfo.Length <= 0);
        
        if (unionitemInfo != null)
        {
            for (int i = 0; i < unionitemInfo.Length; i++)
            {
                UnionItem info = Instantiate(m_UnionItemTemp, m_Content, false);
                info.GetComponent<UnionItem>().SetInfo(unionitemInfo[i],true);
                info.gameObject.SetActive(true);
                m_ItemList.Add(info);
            }
            // The background is updated only when the array is non-null; a null list leaves it as
            // it was.
            m_BG.gameObject.SetActive(unionitemInfo.Length > 0 ? true:false);
        }
    }

    private void ClearItemList()
    {
        if (m_ItemList.Count > 0)
        {
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                Destroy(m_ItemList[i].gameObject);
            }
            m_ItemList.Clear();
        }
    }

    public void OnChangeItemClicked()
    {
        TryRefreshUnionItemList();
    }

    public void OnReviewBtnChanged()
    {
        // Turning the toggle on refreshes at once (throttle permitting); turning it off only
        // changes the flag used by the next refresh.
        m_ShowNeedReview = (m_ShowNoReviewBtn.isOn) ? 1 : 0;

        if (m_ShowNeedReview == 1)
        {
            TryRefreshUnionItemList();
        }
    }

    public void OnClickSearch()
    {
        string validateName = m_SearchUnionName.text.Trim();
        // Input that is empty after trimming shows a tip and sends nothing.
        if (m_SearchUnionName.text == null || validateName == string.Empty)
        {
            UILobby.Current.ShowTips(Localization.TipsCreateUnionNoName);
            return;
        }

        LocalPlayerDatabase.SendSearchUnion(SearchType.NameAndID, validateName, OnSearchUnionResult);
    }

    private void OnSearchUnionResult(HttpResponseSearchUnion msg)
    {
        UnionRecommendInfo[] unionIteminfo = msg.searchUnionInfo;

        UILobby.Current.Popup(m_UnionSearchResultUI);
        // Result items keep their detail buttons, since canShowDetailButton defaults to true.
        UILobby.Current.CurrentPopup().GetComponent<SearchUnionResultUI>().ShowSearchReslutItem(unionIteminfo);
    }
}

/// <summary>
/// Shared union row; each part is null-checked so a prefab may leave out the icon, name or button.
/// </summary>
public class UnionBaseItem : MonoBehaviour
{
    public Image m_UnionIcon;
    public Text m_UnionName;
    public UnionDetailButton m_Button;

    public void SetInfo(UnionBaseInfo info)
    {
        SetInfo(info.unionID, info.name, info.icon);
    }

    public void SetInfo(int unionID,string name,string icon)
    {
        if (m_UnionIcon != null)
        {
            m_UnionIcon.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + icon);
        }

        if (m_UnionName != null)
        {
            m_UnionName.text = name;
        }

        if (m_Button != null)
        {
            m_Button.SetInfo(unionID);
        }
    }
}

/// <summary>
/// Tip item; confirming refreshes player info, leaves the page if a UnionUI is current, then
/// destroys this tip.
/// </summary>
public class UnionBeQuitTipsItem : MonoBehaviour
{
    public void OnClickCancel()
    {
        Destroy(gameObject);
    }

    public void OnClickConfirm()
    {
        LocalPlayerDatabase.RefreshPlayerInfo();

        if (UILobby.Current.CurrentPage() != null && UILobby.Current.CurrentPage().GetComponent<UnionUI>() != null)
        {
            UnionUI unionUI = UILobby.Current.CurrentPage().GetComponent<UnionUI>();

            if (unionUI != null)
            {
                unionUI.gameObject.GetComponent<UIPage>().GoBack();
            }
        }

        OnClickCancel();
    }
}

public class UnionButton : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one Inst holds.
    /// </summary>
    public static UnionButton Inst;
    public GameObject m_PieceRedPoint;
    public GameObject m_ApplyRedPoint;

    public Button m_Button;
    private HttpResponsePlayerInfo m_Player;

    private void Awake()
    {
        Inst = this;
    }

    private void Start()
    {
        m_PieceRedPoint.SetActive(false);
        // Listeners are cleared first, so OnClick is the button's only handler.
        m_Button.onClick.RemoveAllListeners();
        m_Button.onClick.AddListener(OnClick);
        LocalPlayerDatabase.OnPlayerInfoChanged += SetButtonState;
        ModuleStatusTip.OnModuleStatusRefreshed += ModuleStatusChanged;
        ModuleStatusChanged();
        SetButtonState();
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= SetButtonState;
        ModuleStatusTip.OnModuleStatusRefreshed -= ModuleStatusChanged;
    }

    private void ModuleStatusChanged()
    {
        // The piece red point is updated only once Time.realtimeSinceStartup passes 200 seconds;
        // before that it keeps the off state set in Start.
        if (Time.realtimeSinceStartup > 200f)
        {
            m_PieceRedPoint.SetActive(LocalDataCenter.CheckUnionPieceRedPoint());
        }
        m_ApplyRedPoint.SetActive(ModuleStatusTip.Inst != null && ModuleStatusTip.Inst.GetRedPoint(ModuleType.UNION_NEW_APPLY));
    }

    private void SetButtonState()
    {
        // OnClick reads this cached PlayerInfo, which is renewed each time OnPlayerInfoChanged
        // fires and once in Start.
        m_Player = LocalPlayerDatabase.PlayerInfo;
    }

    public void OnClick()
    {
        // A curUnionID of 0 opens the create screen; any other value opens the union module.
        if (m_Player.curUnionID == 0)
        {
            JumpModuleManager.Inst.JumpModule(OpenModuleType.CreateUnionSystem);
        }
        else
        {
            JumpModuleManager.Inst.JumpModule(OpenModuleType.Union);
        }
    }
}

/// <summary>
/// Wish confirmation popup; the count appended to the name comes from the quality.
/// </summary>
public class UnionConfirmWishUI : MonoBehaviour
{
    public Image m_PieceIcon;
    public Text m_SkinNameText;
    public Image m_SkinFrame;
    public GameObject m_Double;
    private string m_SkinNum;
    private Delegates.VoidCallback OnConfirmCallBack;

    public void SetInfo(Sprite skinIcon, Sprite frame, string skinName, int quality, Delegates.VoidCallback onConfirm = null,bool isDouble = false)
    {
        m_PieceIcon.sprite = skinIcon;
        m_SkinFrame.sprite = frame;
        OnConfirmCallBack = onConfirm;
        int skinNum = 0;

        // Quality 0 and 2 give 30, quality 3 gives 20, and any other quality gives 0.
        switch (quality)
        {
            case 0:
                skinNum = 30;
                break;
            case 2:
                skinNum = 30;
                break;
            case 3:
                skinNum = 20;
                break;
            default:
                skinNum = 0;
                break;
            }

        if (isDouble)
        {
            // Doubling applies after the lookup, so quality 3 with isDouble gives "x40".
            skinNum = skinNum * 2;
        }
        m_Double.SetActive(isDouble);
        m_SkinNum = "x" + skinNum.ToString();
        m_SkinNameText.text = skinName + m_SkinNum;
    }



    public void OnClickWishBtn()
    {
        // The popup is closed first, then UnionWishPieceUI is found under the lobby and runs the
        // wish; the stored callback, if any, runs from its completion.
        UILobby.Current.GoBack();
        UnionWishPieceUI unionWishPieceUI = UILobby.Current.GetComponentInChildren<UnionWishPieceUI>();
        unionWishPieceUI.OnClickWishPieceBtn(() =>
        {
            if (OnConfirmCallBack != null)
            {
                OnConfirmCallBack();
            }
        });
    }
}

/// <summary>
/// Opens a union's search result from its id, reusing the search result popup.
/// </summary>
[RequireComponent(typeof(Button))]
public class UnionDetailButton : MonoBehaviour
{
    public UIPopup m_UnionSearchResultUI;
    private int m_UnionID;
    public bool m_EnableDetail = true;

    private void Awake()
    {
        // Hooked in Awake; SetInfo must run before a click or the id stays 0.
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void SetInfo(int unionID)
    {
        m_UnionID = unionID;
    }

    private void OnClick()
    {
        // Searches with the union id as text and type 1, and passes m_EnableDetail on as
        // canShowDetailButton.
        var request = new HttpRequestSearchUnion {
            searchUnion = m_UnionID.ToString(),
            type = 1,
        };

        GameHttpManager.Inst.Send<HttpResponseSearchUnion>(request, response =>
        {
            UnionRecommendInfo[] unionIteminfo = response.searchUnionInfo;

            UILobby.Current.Popup(m_UnionSearchResultUI);
            UILobby.Current.CurrentPopup().GetComponent<SearchUnionResultUI>().ShowSearchReslutItem(unionIteminfo,m_EnableDetail);
        });
    }
}
