/*
 * One entry in the match top-rank list. It shows the name, the icon loaded from a URL and a
 * one-based rank, and points its player-space button at the role. VIP info and head frame are set
 * only when the name text has a ShowVipInfo component.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchTopRankItem : MonoBehaviour
{

    public UIRankText    m_RankNum;
    public Text          m_AccountName;
    public RemoteTexture m_Icon;

    public PlayerSpaceButton m_PlayerSpaceButton;

    public void SetInfo(int rank, uint roleID, GameMessages.MatchTopRankInfo info)
    {
        m_AccountName.text = info.accountName;
        m_Icon.SetTexture(info.iconURL);
        // rank is a zero-based list index, so index 0 shows "1".
        m_RankNum.text = (rank + 1).ToString();
        m_PlayerSpaceButton.SetPlayerID(roleID);

        if (m_AccountName.GetComponent<ShowVipInfo>() != null) {
            m_AccountName.GetComponent<ShowVipInfo>().UpdateVipInfo(roleID,null);
            m_AccountName.GetComponent<ShowVipInfo>().SetIconBox(info.currentHeadBox);
        }
    }
}
