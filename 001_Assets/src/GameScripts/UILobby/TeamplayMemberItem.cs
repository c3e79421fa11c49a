/*
 * Shows one seat of the team room: SetInfo fills or empties it and picks which buttons appear, and
 * the kick and exit buttons raise public events for the room to handle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class TeamplayMemberItem : MonoBehaviour
{
    private enum Occupation
    {
        Vacant,
        Occupied
    }
    public PlayerSpaceButton m_PlayerSapceButton;
    public HeadItem m_HeadItem;

    public Button m_KickButton;
    public Button m_ExitButton;
    public UnityEngine.GameObject m_Leader;
    [SerializeField]
    private UIStateItem m_State;

    public GameMessages.PlayerPublicInfo m_PublicInfo;
    public uint m_RoleID;
    public PlayerEvent kickoutClicked;
    public UnityEvent exitClicked;
    private UIStateItem m_HeadItemState;

    /// <summary>
    /// The head state is fetched here, so SetInfo needs the item enabled first.
    /// </summary>
    void OnEnable()
    {
        m_KickButton.onClick.AddListener(OnKickClicked);
        m_ExitButton.onClick.AddListener(OnExitClicked);
        m_HeadItemState = m_HeadItem.GetComponent<UIStateItem>();
    }

    void OnDisable()
    {
        m_KickButton.onClick.RemoveListener(OnKickClicked);
        m_ExitButton.onClick.RemoveListener(OnExitClicked);
        m_HeadItemState.State = (int)Occupation.Vacant;
        m_HeadItemState = null;
    }

    /// <summary>
    /// roleID 0 or null info only marks the seat vacant. The head state is the inverse of
    /// summarizingState, so the default Occupied leaves it Vacant. Kick shows only to the leader on
    /// others' seats; exit only on the local player's own seat when not leader.
    /// </summary>
    public void SetInfo(uint leaderRoleID, uint roleID, GameMessages.PlayerPublicInfo info, int summarizingState = (int)Occupation.Occupied)
    {
        if (roleID == 0 || info == null)
        {
            m_State.State = (int)Occupation.Vacant;
            return;
        }

        m_PublicInfo = info;
        m_RoleID = roleID;
        m_State.State = (int)Occupation.Occupied;
        m_HeadItemState.State = summarizingState == (int)Occupation.Vacant ? (int)Occupation.Occupied : (int)Occupation.Vacant;

        m_HeadItem.SetInfo(roleID, info);
        m_KickButton.gameObject.SetActive(leaderRoleID == LocalPlayerDatabase.LoginInfo.roleID && leaderRoleID != roleID);
        m_ExitButton.gameObject.SetActive(leaderRoleID != LocalPlayerDatabase.LoginInfo.roleID && LocalPlayerDatabase.LoginInfo.roleID == roleID);
        m_Leader.SetActive(leaderRoleID == roleID);
        m_PlayerSapceButton.SetPlayerID(m_RoleID);
    }

    void OnKickClicked()
    {
        kickoutClicked.Invoke(m_RoleID);
    }

    void OnExitClicked()
    {
        exitClicked.Invoke();
    }
}
