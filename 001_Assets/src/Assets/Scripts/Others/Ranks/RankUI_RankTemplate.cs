/*
 * Fills one RankTemplate row from a CommonDataCollection that uses the same keys
 * RankPageViewUI.ShowInfo stores: top-level rank, roleID, param1-3 and area, plus a nested
 * headInfo with name, icon, sex, vipExpireTime and curHeadBox. The template's rank type picks
 * which param objects are written and through which component. Every other widget is optional and
 * is skipped when unassigned. The local player's icon comes from the local database instead of the
 * row data.
 */
using DG.Tweening;
using LightUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新排行榜界面模板
/// </summary>
public class RankUI_RankTemplate
{
	public RankTemplate m_ItemTemplate;

	public void Bind(CommonDataCollection args)
	{
		// headInfo is a nested collection. Name, sex, icon, vipExpireTime and curHeadBox are read
		// from it, and everything else is read from args.
		CommonDataCollection dataCollection = (CommonDataCollection)args["headInfo"];
		
		switch (m_ItemTemplate.m_RankType)
		{
			case GameMessages.RankType.GRADE_RANK:
				m_ItemTemplate.m_Param1.GetComponent<GradeItem>().SetGrade((int)args["param1"]);
				break;
			// param1 is a signed rank change. For these two types param2 is shown as a percentage,
			// so 45 becomes "45%".
			case GameMessages.RankType.MVP_RANK:
			case GameMessages.RankType.MESS_RANK:
				m_ItemTemplate.m_Param1.GetComponent<RankingStateUI>().SetRankingChange((int)args["param1"]);
				m_ItemTemplate.m_Param2.GetComponent<Text>().text = args["param2"].ToString() + "%";
				m_ItemTemplate.m_Param3.GetComponent<Text>().text = args["param3"].ToString();
				break;
			case GameMessages.RankType.KILL_RANK:
				m_ItemTemplate.m_Param1.GetComponent<RankingStateUI>().SetRankingChange((int)args["param1"]);
				m_ItemTemplate.m_Param2.GetComponent<Text>().text = args["param2"].ToString();
				m_ItemTemplate.m_Param3.GetComponent<Text>().text = args["param3"].ToString();
				break;
			// UNION_RANK writes no params, and rank types not listed here also leave the param
			// objects untouched.
			case GameMessages.RankType.UNION_RANK:
				break;
			case GameMessages.RankType.SKIN_RANK:
			case GameMessages.RankType.SEND_GIFT_RANK:
			case GameMessages.RankType.RECEIVE_GIFT_RANK:
			case GameMessages.RankType.FLOWER_RANK:
			case GameMessages.RankType.FANS_RANK:
				m_ItemTemplate.m_Param1.GetComponent<Text>().text = args["param1"].ToString();
				break;
		}
		
		// roleID is stored boxed as a long, so it is unboxed to long first and then narrowed to
		// uint. Casting the boxed value straight to uint would throw InvalidCastException.
		bool isSelf = (uint)(long)args["roleID"] == LocalPlayerDatabase.LoginInfo.roleID;
		
		if (m_ItemTemplate.m_Rank != null)
		{
			m_ItemTemplate.m_Rank.SetRunkNum((int)args["rank"]);
		}

		if (m_ItemTemplate.m_Account != null)
		{
			m_ItemTemplate.m_Account.text = dataCollection["name"].ToString();
		}

		if (m_ItemTemplate.m_Sex != null)
		{
			m_ItemTemplate.m_Sex.State = (int)dataCollection["sex"];
		}

		if (m_ItemTemplate.m_Icon != null)
		{
			// The local player's row shows the icon from local data, not the icon carried in the
			// row.
			string target = isSelf ? LocalPlayerDatabase.PlayerInfo.publicInfo.icon : dataCollection["icon"].ToString();
			m_ItemTemplate.m_Icon.gameObject.GetComponent<RemoteTexture>().SetTexture(target);
		}

		if (m_ItemTemplate.m_PlayerSpaceButton != null)
		{
			m_ItemTemplate.m_PlayerSpaceButton.SetPlayerID((uint)(long)args["roleID"], -1);
		}

		if (m_ItemTemplate.m_BlueVipIcon != null)
		{
			m_ItemTemplate.m_BlueVipIcon.SetRoleID((uint)(long)args["roleID"]);
		}

		if (m_ItemTemplate.m_VipInfo != null)
		{
			// A HeadInfo with only vipExpireTime set is built so that LocalPlayerDatabase.IsVip
			// can judge this row.
			GameMessages.HeadInfo headInfo = new GameMessages.HeadInfo();
			headInfo.vipExpireTime = (int)dataCollection["vipExpireTime"];
			m_ItemTemplate.m_VipInfo.UpdateVipInfo((uint)(long)args["roleID"], LocalPlayerDatabase.IsVip(headInfo));
			m_ItemTemplate.m_VipInfo.SetIconBox((int)dataCollection["curHeadBox"]);
		}
		if (m_ItemTemplate.m_PlayerSpaceButton != null)
		{
			m_ItemTemplate.m_PlayerSpaceButton.SetPlayerID((uint)(long)args["roleID"], -1);
		}
		if (m_ItemTemplate.m_AreaText != null)
		{
			// ShowCountryIcon runs after the area text is set and gets the area image as its
			// second argument.
			m_ItemTemplate.m_AreaText.text = (string)args["area"];
			HeadIcons.Inst.ShowCountryIcon(m_ItemTemplate.m_AreaText, m_ItemTemplate.m_AreaImg);
		}
	}

}
