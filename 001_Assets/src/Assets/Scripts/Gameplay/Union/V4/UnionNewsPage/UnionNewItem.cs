/*
 * Fills one union news row from a UnionNew message. Name, sex, icon and player ids go into
 * whichever widgets the prefab has, the time is formatted as month-day hour:minute, and SetNews
 * picks the text by news type. Flower and space buttons are hidden on the local player's own news.
 * m_playerName is set before SetNews because several texts insert it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnionNewItem: MonoBehaviour {
    public ShowVipInfo m_ShowVipInfo;
    public Text        m_AccountName;
    public RemoteTexture        m_Icon;
    public UIStateImage m_Sex;
    public PlayerSpaceButton m_PlayerSpaceButton;
    public FlowerButton m_FlowerButton;  //点赞花
    public GameObject m_SpaceBtn;  //玩家的详细信息页面
    public PlayerSpaceButton m_CheckBtn;  //玩家的瞄一眼信息页面
    public Text m_News;
    public string[] m_GetSkinType;  //获得皮肤1普通 2稀有 3限定
    public Text m_NewsTime;
    public AudioUI m_AudioBtn;
    private string m_playerName;
    private string m_playerNewGrade;
    public void SetInfo(GameMessages.UnionNew msg) {
        if ( m_AccountName != null )
            m_AccountName.text = msg.playerInfo.name;
        if ( m_Sex != null )
            m_Sex.State = msg.playerInfo.sex;
        if ( m_Icon != null ) 
            m_Icon.SetTexture(msg.playerInfo.icon, null);
        if( m_PlayerSpaceButton!= null)
            m_PlayerSpaceButton.SetPlayerID(msg.playerInfo.roleID);
        // SetNews reads this for types 2, 3 and 6.
        m_playerName = msg.playerInfo.name; 
        if (m_NewsTime !=null)
            m_NewsTime.text = ShowTimeFormat(UtcTimeStamp.GetDate(msg.time, -18000));
        if(m_ShowVipInfo != null)
        {
        }
        SetNews(msg);
        if (m_FlowerButton != null)
        {
            // The flower button gets the player id even on rows where it is hidden.
            m_FlowerButton.gameObject.SetActive((msg.playerInfo.roleID == LocalPlayerDatabase.LoginInfo.roleID) ? false : true);
            m_FlowerButton.SetFlowerInfo(msg.playerInfo.roleID, msg.playerInfo.name);
        }
        if (m_SpaceBtn != null)
        {
            m_SpaceBtn.gameObject.SetActive((msg.playerInfo.roleID == LocalPlayerDatabase.LoginInfo.roleID) ? false : true);
        }
        if(m_CheckBtn!= null)
        {
            m_CheckBtn.SetPlayerID(msg.playerInfo.roleID);
        }
    }

    void SetNews(GameMessages.UnionNew newsInfo)
    {
        // Types 1 and 4 use fixed text, 2 and 3 insert the player name, 5 the grade name, 6 the
        // name, the skin-type label and the skin name; any other type leaves m_News as it was.
        switch (newsInfo.type)
        {
            case 1:
                m_News.text = Localization.UnionNewsJoinUnion;
                break;
            case 2:
                m_News.text = string.Format(Localization.UnionNewsQuitUnion, m_playerName);
                break;
            case 3:
                m_News.text = string.Format(Localization.UnionNewsChagneElder, m_playerName); 
                break;
            case 4:
                m_News.text = Localization.UnionNewsPerNewPhoto;
                break;
            case 5:
                // Two lookups: param1 maps to a grade id through GradeMappingTable, then
                // GradeTable gives its name.
                m_playerNewGrade = LocalResources.GradeTable.Find(LocalResources.GradeMappingTable.Find(newsInfo.param1).GradeId).Name;
                m_News.text = string.Format(Localization.UnionNewsPerNewGrade, m_playerNewGrade);
                break;
            case 6:
                string _playerNewSkinName = LocalResources.SkinTable.Find(newsInfo.param1).Name;
                // param2 is 1-based, so 1 picks m_GetSkinType[0]; values outside 1 to the array
                // length throw IndexOutOfRangeException.
                m_News.text = string.Format(Localization.UnionNewsPerGotNewSkin, m_playerName, m_GetSkinType[newsInfo.param2 - 1], _playerNewSkinName);
                break;
            case 9:
                break;
            case 10:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            default:
                break;
        }
        
    }
    string ShowTimeFormat (System.DateTime dt)
    {
        string _lanString;
        // March 5 at 09:07 comes out as 3-5 09:07.
        return _lanString = dt.ToString("M-d HH:mm"); 
    }
}
