/*
 * Fills one row of a fans list from a fans-details response, reading the same index i from its
 * parallel arrays (roleID, publicInfos, flowers, gameMode, status, newState). SetInfo stores the
 * row's role ID, and UpdateFriendFlag reads it whenever the follow list changes; Start subscribes
 * that handler and OnDestroy removes it. The static m_StaticTips remembers the last tips panel any
 * row toggled, so ShowTips can close another row's panel before toggling its own. Several widgets
 * are null-checked, so the same script works on row prefabs that lack them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FansItem : MonoBehaviour
{
    /// <summary>
    /// Shared by every FansItem; holds the tips object that ShowTips toggled most recently, so
    /// opening one row's tips hides the row opened before it.
    /// </summary>
    public static GameObject m_StaticTips;
    public BlueDiamondIcon m_BlueVipIcon;
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public UIStateItem m_ButtonStatus;
    public Text m_StateText;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public GameObject m_FriendFlag;
    public FollowStateItem m_FollowStatus;
    public GameObject m_Tips;
    public PlayerSpaceButton m_PlayerSpaceButton;
    public GameObject m_NewStatus;
    public Text m_FlowerNum;
    public Text m_AreaText;
    public Image m_AreaImg;
    /// <summary>
    /// Role ID of this row's player, set by SetInfo and used by the friend flag and the witness
    /// button.
    /// </summary>
    private UInt32 m_ID;
    /// <summary>
    /// Position of this row within the current page, used to index
    /// GameRuntimeMP.NewFansNotificationState.
    /// </summary>
    private int m_IdxInPage;

    // Use this for initialization
    void Start()
    {
        // Tips start hidden; only ShowTips turns them on.
        m_Tips.SetActive(false);
        LocalPlayerDatabase.OnFollowListChanged += UpdateFriendFlag;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnFollowListChanged -= UpdateFriendFlag;
    }

    public void SetInfo(GameMessages.HttpResponseFansDetails msg, int i, int idxInPage, GameMessages.FollowType followType)
    {
        // Every array in msg is read at index i, so they must be parallel and at least i+1 long;
        // only newState is length-checked below.
        m_ID = msg.roleID[i];
        GameMessages.PlayerPublicInfo publicInfo = msg.publicInfos[i];
        m_FollowStatus.SetFollowInfo(m_ID, publicInfo.name, false);
        m_AccountName.text = publicInfo.name;
        // The local player's own row uses the locally held icon instead of the one in the
        // response.
        m_Icon.SetTexture(m_ID == LocalPlayerDatabase.LoginInfo.roleID ? 
            LocalPlayerDatabase.PlayerInfo.publicInfo.icon : publicInfo.icon);
        m_Grade.SetGrade(publicInfo.grade);
        m_Sex.State = publicInfo.sex;
        m_PlayerSpaceButton.SetPlayerID(m_ID, idxInPage);
        m_IdxInPage = idxInPage;

        m_FlowerNum.text = StringUtility.FormatAmount(msg.flowers[i]);

        if (m_ButtonStatus != null)
        {
            // gameMode is shifted by one to pick the button state, e.g. gameMode 0 selects state
            // 1.
            m_ButtonStatus.State = msg.gameMode[i] + 1;
            m_StateText.text = msg.status[i];
        }

        if (m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(m_ID);
        }
        if (m_ShowVipInfo != null)
        {
            m_ShowVipInfo.UpdateVipInfo(m_ID, publicInfo);
            m_ShowVipInfo.SetIconBox(publicInfo.curHeadBox);
        }
        // A ShowVipInfo sitting on the name Text itself is updated as well, separately from
        // m_ShowVipInfo.
        if (m_AccountName.GetComponent<ShowVipInfo>() != null)
        {
            m_AccountName.GetComponent<ShowVipInfo>().UpdateVipInfo(m_ID, publicInfo);
            m_AccountName.GetComponent<ShowVipInfo>().SetIconBox(publicInfo.curHeadBox);
        }
        UpdateFriendFlag();
        // newState may be null or shorter than the other arrays; e.g. with length 3 and i = 5 the
        // new marker is hidden.
        if (msg.newState != null && msg.newState.Length > i)
        {
            m_NewStatus.SetActive(msg.newState[i] != 0);
        }
        else
        {
            m_NewStatus.SetActive(false);
        }
        if (m_AreaText != null)
        {
            m_AreaText.text = publicInfo.area;
            // Called after the area text is set, since the country icon is shown from that text.
            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
        }
    }

    void UpdateFriendFlag()
    {
        if (m_FriendFlag != null)
        {
            m_FriendFlag.gameObject.SetActive(LocalPlayerDatabase.IsInFriendList(m_ID));
        }
    }

    void UpdateNewStaus()
    {
        if (m_NewStatus != null)
        {
            bool[] newFansNotificationState = GameRuntimeMP.NewFansNotificationState;
            // True only when the array exists, is long enough for m_IdxInPage and holds true at
            // that index; otherwise the marker is hidden.
            bool flag = (newFansNotificationState != null && newFansNotificationState.Length > m_IdxInPage)
                        && newFansNotificationState[m_IdxInPage];
            m_NewStatus.SetActive(flag);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickWitness()
    {
        // Joins this row's player's game as a witness.
        EnterMainGame.Inst.StartGame((uint)m_ID, GameMessages.JoinType.JOIN_WITNESS);
    }

    public void ShowTips()
    {
        // A different row's open tips are closed first; when the same row is clicked again, the
        // toggle below closes its own tips.
        if (m_StaticTips != null && m_StaticTips != m_Tips)
        {
            m_StaticTips.SetActive(false);
        }

        m_Tips.SetActive(!m_Tips.activeSelf);
        m_StaticTips = m_Tips;
    }
}
