/*
 * Fills one row of a fate list from position `index` in the fate-details response's parallel
 * arrays (types, players, roleIDs, praisedTimes); FatePage clones these rows and calls SetInfo on
 * each.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
public class FateItem : MonoBehaviour
{
    public UIStateItem m_Title;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public Text m_Region;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public FollowStateItem m_FollowStatus;
    public Text m_PraisedTime;
    public PlayerSpaceButton m_PlayerSpaceButton;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInfo(GameMessages.HttpResponseFateDetails msg, int index)
    {
        // The entry's type value, cast to int, selects the title state.
        m_Title.State = (int)msg.types[index];
        GameMessages.PlayerPublicInfo publicInfo = msg.players[index];
        m_FollowStatus.SetFollowInfo(msg.roleIDs[index], publicInfo.name, false);
        m_AccountName.text = publicInfo.name;
        m_Icon.SetTexture(publicInfo.icon);
        m_Grade.SetGrade(publicInfo.grade);
        m_Sex.State = publicInfo.sex;
        m_PraisedTime.text = msg.praisedTimes[index].ToString();
        m_PlayerSpaceButton.SetPlayerID(msg.roleIDs[index], -1, publicInfo);

        if (m_Region != null)
        {
            // Region is optional; when present it is filled from the player's IP and area.
            RemoteIPRegion.SetRegionText(m_Region, publicInfo.ip, publicInfo.area);
        }
    }
}
