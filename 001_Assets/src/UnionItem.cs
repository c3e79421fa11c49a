/*
 * Shows one recommended union as a list entry. SetInfo fills the icon, name, grade, member count,
 * notice and one avatar per listed member, and stores the union ID and application state. The join
 * button sends a join request for that ID; if the refreshed player info then shows a current
 * union, the lobby goes home and opens the union page. The detail button passes the ID and
 * application state to the UnionUI on m_UnionUI before navigating there.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class UnionItem : MonoBehaviour
{
    public Image m_UnionIcon;
    public Text m_UnionName;
    public Image m_UnionGradeIcon;
    public Text m_MemberNum;
    public Text m_UnionNotice;
    public UIStateItem m_JoinUnionBtn;
    public GameObject m_DetailButton;
    public ShowVipInfo m_ShowItemTemp;
    public Transform m_MemberList;
    /// <summary>
    /// Expected to carry a UnionUI component, which OnClickUnionDetailBtn reads with GetComponent.
    /// </summary>
    public UIPage m_UnionUI;

    private int m_UnionID;
    private int m_SubmitState; //军团申请状态 [0=未申请, 1=审核中, 2=审核通过]
    private List<ShowVipInfo> m_MembersObjList = new List<ShowVipInfo>();

    private void Awake()
    {
        // The member template is optional in Awake, but SetInfo still instantiates from it
        // whenever members are listed.
        if(m_ShowItemTemp != null)
        {
            m_ShowItemTemp.gameObject.SetActive(false);
        }
    }
    public void SetUnionIconAndName(string icon, string name)
    {
        m_UnionIcon.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + icon);
        m_UnionName.text = name;
        
    }
        
    public void SetInfo(UnionRecommendInfo info, bool canShowDetailButton=true)
    {
        // Avatars from a previous call are destroyed rather than pooled, so each SetInfo starts
        // from an empty member list, even when info is null.
        ClearMembersList();
        if (info != null)
        {
            // The join button is hidden whenever the local player already belongs to a union.
            m_JoinUnionBtn.gameObject.SetActive(!LocalDataCenter.InUnion);
            SetUnionIconAndName(info.unionInfo.icon, info.unionInfo.name);
            m_UnionIcon.SetNativeSize();
            // The capacity shown is always 50, whatever the union's member count is.
            m_MemberNum.text = info.unionInfo.members + "/50";
            m_UnionNotice.text = info.unionInfo.notice;
            m_UnionGradeIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.UnionTable.Find(info.unionInfo.grade).Icon);
            m_UnionGradeIcon.SetNativeSize();           
            m_UnionID = info.unionInfo.id;
            if(info.unionInfo.membersInfo!=null && info.unionInfo.membersInfo.Length>0)
            {
                foreach (var members in info.unionInfo.membersInfo)
                {
                    var vipInfo = Instantiate(m_ShowItemTemp, m_MemberList, false);
                    vipInfo.GetComponent<ShowVipInfo>().SetRoleID(members.playerID);
                    vipInfo.GetComponent<ShowVipInfo>().SetIconBox(members.headBox);
                    vipInfo.GetComponentInChildren<RemoteTexture>(true).SetTexture(members.icon, null);
                    PlayerSpaceButton playerSpaceBtn = vipInfo.GetComponentInChildren<PlayerSpaceButton>();
                    playerSpaceBtn.SetPlayerID(members.playerID);
                    if (InUnionMatchRoomUI)
                        playerSpaceBtn.m_PlayerPublicType = OpenPlayerPublicType.SendFlower;
                    vipInfo.gameObject.SetActive(true);                                    
                    m_MembersObjList.Add(vipInfo);
                }
            }
            // The same hadSubmit value sets the button's visual state and m_SubmitState, which is
            // later passed to the detail page.
            m_JoinUnionBtn.State = info.hadSubmit;
            m_SubmitState = info.hadSubmit;
            if(m_DetailButton != null)
            {
                m_DetailButton.SetActive(!InUnionMatchRoomUI && canShowDetailButton);
            }
        }
    }

    private void ClearMembersList()
    {
        if (m_MembersObjList.Count > 0)
        {         
            for (int i = 0; i < m_MembersObjList.Count; i++)
            {
                Destroy(m_MembersObjList[i].gameObject);
            }
            m_MembersObjList.Clear();
        }
    }
         
    public void OnClickJoinUnionBtn()
    {
        LocalPlayerDatabase.SendJoinUnion(m_UnionID, () =>
        {
            UILobby.Current.ShowTips(string.Format(Localization.TipsPassJoinUnion, m_UnionName.text));
            // State 1 is set as soon as the join request succeeds, before the player info refresh.
            m_JoinUnionBtn.State = 1;

            LocalPlayerDatabase.RefreshPlayerInfo(() =>
            {
                JoinUnionSuccess();
            });
        });
    }

    public void OnClickHadSubmitBtn()
    {
        UILobby.Current.ShowTips(Localization.TipsHadSubmitUnion);
    }

    private void JoinUnionSuccess()
    {
        // The page changes only if the refreshed info shows a current union. Otherwise the item
        // stays on its page with the button in state 1.
        if (LocalPlayerDatabase.PlayerInfo.curUnionID > 0)
        {
            UILobby.Current.GoHome();
            UILobby.Current.GoToPage(m_UnionUI);
        }
    }

    public void OnClickUnionDetailBtn()
    {
        m_UnionUI.GetComponent<UnionUI>().SetOtherPlayerUnionInfo(m_UnionID, m_SubmitState);
        UILobby.Current.GoToPage(m_UnionUI);
    }

    private bool InUnionMatchRoomUI
    {
        get
        {
            UIPage curPage = UILobby.Current.CurrentPage();
            return false;
        }
    }
}
