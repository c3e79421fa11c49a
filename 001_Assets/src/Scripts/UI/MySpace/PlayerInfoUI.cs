/*
 * Profile header that shows one player's public info with a lazy refresh. OnEnable, local
 * player-info change events and UseOtherPlayerInfo only set a dirty flag, and the next Update
 * redraws once. With no stored player, id 0 or the logged-in id, it falls back to the local
 * player's data. Every widget field is optional and skipped when unassigned.
 */
using UnityEngine;

/// <summary>
/// UI => 显示用户信息
/// </summary>>
public class PlayerInfoUI : MonoBehaviour {
	#region member
	public UnityEngine.UI.Text m_AccountRoleID;

	public UnityEngine.UI.Text m_AccountName;

	public RemoteTexture m_AccountIcon;

	public GradeItem m_Grade;

	public UnityEngine.UI.Text m_SexText;

	public UIStateImage m_SexImage;

	public UnityEngine.UI.Text m_AgeText;

	public UnityEngine.UI.Text m_RegionText;

	public ExpBar m_ExpBar;

	public BlueDiamondIcon m_BlueVipIcon;

	public bool m_HideExpBarOnGrade;

	public UnityEngine.UI.Text m_LevelTxt;

	public UnityEngine.UI.Text m_AreaText;

	public UnityEngine.UI.Image m_AreaImg;
	
		/// <summary>
		/// Set by MarkDirty and cleared by Update before redrawing, so several changes within one
		/// frame cause a single redraw.
		/// </summary>
		bool m_Dirty;
		uint m_OtherPlayerID;
	GameMessages.PlayerPublicInfo m_OtherInfo;
		#endregion
	#region unity callback


	void MarkDirty()
	{
			m_Dirty = true;	
	}

	
	void Update()
	{
		if(m_Dirty)
		{
			m_Dirty = false;
			UpdateContent();
		}
	}
	
	void OnEnable()
	{		
		MarkDirty();	
		// Subscribed only while enabled and removed in OnDisable, so a disabled header stops
		// reacting to local info changes.
		LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
	}
	
	void OnDisable()
	{
		LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
	}
		#endregion

	/// <summary>
	/// Updates the content. 头像点击相关
	/// </summary>
	void UpdateContent()
		{

				// The fallback also overwrites the stored id, so id 0 turns into the logged-in
				// role id for the ID text and VIP lookups.
				if (m_OtherInfo == null || m_OtherPlayerID == 0 || m_OtherPlayerID == LocalPlayerDatabase.LoginInfo.roleID) {
						m_OtherInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
						m_OtherPlayerID = LocalPlayerDatabase.LoginInfo.roleID;
				}
                    
                GameMessages.PlayerPublicInfo info = m_OtherInfo;
				
				if (m_AccountName != null) {
						m_AccountName.text = info.name;
						// Name and icon can each carry a VIP display; both get the same id, info
						// and head box.
						ShowVipInfo vipInfo = m_AccountName.GetComponent<ShowVipInfo>();
						if(vipInfo != null) {
							vipInfo.UpdateVipInfo(m_OtherPlayerID, info);
							vipInfo.SetIconBox(info.curHeadBox);
						}
				}
				
				if (m_AccountRoleID != null) {
						m_AccountRoleID.text = "ID:" + m_OtherPlayerID.ToString();	
				}

				if (m_AccountIcon != null) {
						m_AccountIcon.SetTexture (info.icon, null);
						ShowVipInfo vipInfo = m_AccountIcon.GetComponent<ShowVipInfo>();
						if(vipInfo != null) {
							vipInfo.UpdateVipInfo(m_OtherPlayerID, info);
							vipInfo.SetIconBox(info.curHeadBox);
						}
				}

				if (m_Grade != null) {
						m_Grade.SetGrade (info.grade);
				}
				// 性别，年龄，地区
				if (m_SexText != null) {
						// sex 0 shows the male text and any other value female; the image state
						// takes the raw value.
						m_SexText.text = info.sex == 0 ? Localization.Male : Localization.Female;
				}
				if(m_SexImage != null)
				{
						m_SexImage.State = info.sex;
				}
				if (m_AgeText != null) {
                        m_AgeText.text = string.Format(Localization.AgeFormat,info.age);
				}
				if (m_RegionText != null) {
						RemoteIPRegion.SetRegionText(m_RegionText,info.ip,info.area);
				}
				if (m_ExpBar != null) {						
						// With m_HideExpBarOnGrade set, any grade of 0 or more hides the bar, so
						// only a negative grade such as -1 shows it.
						if(m_HideExpBarOnGrade && info.grade >= 0)
						{
								m_ExpBar.gameObject.SetActive(false);
						}
						else
						{
								m_ExpBar.gameObject.SetActive(true);
								m_ExpBar.SetLevelInfo(info.levelInfo);
						}
				}
				if(m_LevelTxt != null)
				{
						m_LevelTxt.text = info.levelInfo.level.ToString();
				}
				if(m_BlueVipIcon != null)
				{
						m_BlueVipIcon.SetRoleID(m_OtherPlayerID);
				}
				if(m_AreaText != null)
				{
					m_AreaText.text = info.area;
					HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg, true);
				}
		}

	public void UseOtherPlayerInfo(GameMessages.PlayerPublicInfo info, uint roleId)
	{
		m_OtherPlayerID = roleId;
		m_OtherInfo = info;
		// Only stores the player and marks dirty; the widgets change on the next Update.
		MarkDirty ();
	}
}
