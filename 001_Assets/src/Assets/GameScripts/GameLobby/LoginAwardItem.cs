/*
 * One day cell in the login award strip. It holds two copies of the icon, description, title and
 * received mark: m_Go for the normal view and m_Go2 for the highlighted view. ShowData fills both
 * copies from the drop table and picks backgrounds by item type. IsCurrNow switches views,
 * reorders siblings and sets the received marks from LoginAwardInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginAwardItem: MonoBehaviour {

	public Image m_Icon;
	public Image m_IconBg;
	public Text m_ItemDescribe;
	public Text m_ItemTitle;
	public Image m_IsReceiveIcon;

	public Image m_Icon2;
	public Image m_IconBg2;
	public Text m_ItemDescribe2;
	public Text m_ItemTitle2;
	public Image m_IsReceiveIcon2;

	public GameObject m_Go;
	public GameObject m_Go2;
	public GameObject m_Eff;
	public GameObject m_GoBg;
	public GameObject m_GoBg2;

	/// <summary>
	/// The descriptions match; only the titles differ between the two views.
	/// </summary>
	public void ShowData(int itemId, string ItemDescribeStr, string ItemTitleStr, string ItemTitleStr2){
		DropItem info = LocalResources.DropItemTable.Get (itemId);
		m_Icon.sprite = SpriteSource.Inst.FindSprite(info.Icon);
		m_ItemDescribe.text = ItemDescribeStr;
		m_ItemTitle.text = ItemTitleStr;

		m_Icon2.sprite = SpriteSource.Inst.FindSprite(info.Icon);
		m_ItemDescribe2.text = ItemDescribeStr;
		m_ItemTitle2.text = ItemTitleStr2;


		if (info.Type == DropItemType.Decoration) {
			m_GoBg.SetActive (false);
			m_GoBg2.SetActive (true);
			m_Eff.SetActive (true);
		} else if (info.Type == DropItemType.HangWidget) {
			m_GoBg.SetActive (false);
			m_GoBg2.SetActive (false);
			m_Eff.SetActive (true);
		} else {
			m_GoBg.SetActive (true);
			m_Eff.SetActive (false);
		}
	}

	/// <summary>
	/// index is 1-based, matching loginCount. The current cell moves to the end of its siblings so
	/// it draws on top.
	/// </summary>
	public void IsCurrNow(bool isTure, int index){
		m_Go.SetActive (!isTure);
		m_Go2.SetActive (isTure);
		if (isTure) {
			this.gameObject.transform.SetSiblingIndex (LocalResources.LoginAwardTable.Count);
		} else {
			this.gameObject.transform.SetSiblingIndex (index);
		}

		// For loginCount 3, days 1 and 2 show received, and day 3 shows received only when
		// isReceive is true.
		if (index < LocalPlayerDatabase.LoginAwardInfo.loginCount) {
			m_IsReceiveIcon.gameObject.SetActive (true);
			m_IsReceiveIcon2.gameObject.SetActive (true);
		} else if (index == LocalPlayerDatabase.LoginAwardInfo.loginCount && LocalPlayerDatabase.LoginAwardInfo.isReceive) {
			m_IsReceiveIcon.gameObject.SetActive (true);
			m_IsReceiveIcon2.gameObject.SetActive (true);
		} else {
			m_IsReceiveIcon.gameObject.SetActive (false);
			m_IsReceiveIcon2.gameObject.SetActive (false);
		}
	}

}
