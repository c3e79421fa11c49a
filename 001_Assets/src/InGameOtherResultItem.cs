/*
 * Fills one player row on a result list. SetPlayerInfo writes the name, sex and head icon, plus
 * the optional follow, flower, frame, background, VIP and profile widgets, from a NameInfo.
 * SetInfo, SetMatchInfo and SetTeamInfo add the rank plus a number, a reward amount or a progress
 * bar on top of that. Optional fields are null-checked, so a prefab can leave out widgets it does
 * not show.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameOtherResultItem : MonoBehaviour
{
	public UIRankText m_Rank;

	public Text m_ItemName;

	public Text m_ParamText;

	public FollowStateItem m_FollowStatus;

	public RemoteTexture m_HeadIcon;

	public UIStateImage m_Sex;

	public UIStateImage m_Frame;

	public BlueDiamondIcon m_BlueVipIcon;

	public ShowVipInfo m_Vip_Info;

	public InGameFlowerButton m_FlowerButton;

	public GameObject m_PlayerTag;

	public InGameMedalItem m_MedalItem;

	public UIStateImage m_TeamFlag;

	public UIProgressBar m_ProgressBar;

	public bool m_ShowPercentage;

	public UIStateImage m_Bg;

	public Text m_RewardText;

	public Color m_SelfNameColor;

	public Color m_OtherNameColor;

	/// <summary>
	/// Role id of the last player written by SetPlayerInfo, reused by the VIP widgets.
	/// </summary>
	private uint m_RoleID;

	public void SetPlayerInfo(GameMessages.NameInfo nameInfo)
	{
		bool npc = nameInfo.npc;
		this.m_RoleID = nameInfo.id;
		this.m_ItemName.text = nameInfo.name;
		this.m_Sex.State = (int)nameInfo.publicInfo.sex;
		this.m_HeadIcon.SetTexture(nameInfo.publicInfo.icon, null);
		if (this.m_FollowStatus != null)
		{
			this.m_FollowStatus.SetFollowInfo(nameInfo.id, nameInfo.publicInfo.name, npc);
		}
		if (this.m_FlowerButton != null)
		{
			// In witness mode, a row whose flower button can send for free hides the button
			// instead of binding it to the player.
			if (this.m_FlowerButton.m_CanSendFlowerFree && GameRuntimeMP.WitnessMode)
			{
				this.m_FlowerButton.gameObject.SetActive(false);
			}
			else
			{
				this.m_FlowerButton.SetFlowerInfo(nameInfo.id, nameInfo.name, npc);
			}
		}
		if (this.m_Frame != null)
		{
			UIStateImage uistateImage = this.m_Frame;
			int state;
			// The frame, background and player tag all use the same test. They get state 1 (or
			// become visible) only when this row belongs to the local player, and state 0 when the
			// scene instance is missing.
			if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID == nameInfo.id)
			{
				state = 1;
			}
			else
			{
				state = 0;
			}
			uistateImage.State = state;
		}
		if (this.m_Bg != null)
		{
			UIStateImage uistateImage2 = this.m_Bg;
			int state2;
			if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID == nameInfo.id)
			{
				state2 = 1;
			}
			else
			{
				state2 = 0;
			}
			uistateImage2.State = state2;
		}
		if (this.m_PlayerTag != null)
		{
			this.m_PlayerTag.SetActive(InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID == nameInfo.id);
		}
		// NPC rows get no blue VIP icon and skip the VIP info update.
		if (!npc)
		{
			if (this.m_BlueVipIcon != null)
			{
				this.m_BlueVipIcon.SetRoleID(this.m_RoleID);
			}
		}
		else if (this.m_BlueVipIcon != null)
		{
			this.m_BlueVipIcon.gameObject.SetActive(false);
		}
		if (this.m_Vip_Info != null && !npc)
		{
			this.m_Vip_Info.UpdateVipInfo(this.m_RoleID, nameInfo.publicInfo);
			this.m_Vip_Info.SetIconBox(nameInfo.publicInfo.curHeadBox);
		}
		if (this.m_ItemName.GetComponent<ShowVipInfo>() != null)
		{
			Color defaultColor = (!(InGameSceneMP.Inst != null) || InGameSceneMP.Inst.PlayerID != nameInfo.id) ? this.m_OtherNameColor : this.m_SelfNameColor;
			// A fully transparent colour fails the alpha test, so an inspector colour with zero
			// alpha keeps the component's own default name colour.
			if (defaultColor != Color.clear && defaultColor.a != 0f)
			{
				this.m_ItemName.GetComponent<ShowVipInfo>().m_DefaultColor = defaultColor;
			}
			this.m_ItemName.GetComponent<ShowVipInfo>().UpdateVipInfo(this.m_RoleID, nameInfo.publicInfo);
			this.m_ItemName.GetComponent<ShowVipInfo>().SetIconBox(nameInfo.publicInfo.curHeadBox);
		}
		PlayerSpaceButton componentInChildren = base.gameObject.GetComponentInChildren<PlayerSpaceButton>();
		if (componentInChildren != null)
		{
			componentInChildren.SetPlayerID(this.m_RoleID, -1, nameInfo.publicInfo);
		}
	}

	public void SetInfo(uint id, int rank, float param, GameMessages.NameInfo nameInfo, byte cup = 0)
	{
		if (nameInfo != null)
		{
			this.SetPlayerInfo(nameInfo);
		}
		if (this.m_Rank != null)
		{
			this.m_Rank.text = rank.ToString();
		}
		// The value is floored for display, so 12.7 shows as "12".
		this.m_ParamText.text = Mathf.FloorToInt(param).ToString();
		if (this.m_MedalItem != null)
		{
			this.m_MedalItem.SetInfo(cup, rank, 0);
		}
		if (this.m_TeamFlag != null)
		{
			// The flag state is the team order id minus one, so id 1 selects state 0.
			this.m_TeamFlag.State = (int)(nameInfo.teamOrderID - 1);
		}
	}

	public void SetMatchInfo(uint id, int rank, float param, int beans, GameMessages.NameInfo nameInfo)
	{
		this.SetInfo(id, rank, param, nameInfo, 0);
		this.m_RewardText.text = beans.ToString();
	}

	public void SetTeamInfo(GameMessages.NameInfo nameInfo, int rank, int param, int total)
	{
		this.SetPlayerInfo(nameInfo);
		if (this.m_Rank != null)
		{
			this.m_Rank.text = rank.ToString();
		}
		if (this.m_ProgressBar != null)
		{
			// In percentage mode the label is passed empty. Otherwise it shows the raw value, such
			// as "7" for 7 out of 10.
			this.m_ProgressBar.SetProgress((float)param, (float)total, (!this.m_ShowPercentage) ? param.ToString() : string.Empty);
		}
	}
}
