/*
 * Inspector-wired widgets for one row of the newer rank list. RankUI_RankTemplate.Bind reads
 * m_RankType to decide what the three param objects hold, then fills the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTemplate : MonoBehaviour {

	public GameMessages.RankType m_RankType;
	public RunkNumText  m_Rank;
	public RemoteTexture m_Icon;
	public UIStateImage m_Sex;
	public Text         m_Account;
	public PlayerSpaceButton m_PlayerSpaceButton;
	public BlueDiamondIcon m_BlueVipIcon;  //VIP图标
	public ShowVipInfo  m_VipInfo;
	//参数部分 ：名称说明
	public GameObject m_Param1;
	public GameObject m_Param2;
	public GameObject m_Param3;
	//地区属性
	public Text        m_AreaText;
	public Image       m_AreaImg;
}
