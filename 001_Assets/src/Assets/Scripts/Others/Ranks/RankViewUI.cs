/*
 * Rank list that pages entries from the server over HTTP and builds one row per entry by cloning a
 * template. Once entered, Update checks the scroll position each frame. Near the bottom it
 * requests the next m_PullCount ranks, and the response reaches OnHttpRanks, which fills rows
 * through SetItemInfo and SetItemRoleID. Unless m_LastIsNotSelf is set, the last entry of every
 * response is the local player and goes to the separate self row. ClearItems bumps a request
 * serial so that late responses are dropped, while m_Pulling and m_PullAll gate further requests.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMessages;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class RankViewUI : UIEventListener
{
	/// <summary>
	/// Controls row backgrounds by 1-based row number. With HideOnEven the background shows only on
	/// odd rows, and with HideOnOdd only on even rows.
	/// </summary>
	public enum HideBackgroundType
	{
		None,
		HideOnOdd,
		HideOnEven,
	}

	/// <summary>
	/// Widget references that SetItemInfo fills. m_OtherItem points into the shared row template
	/// and m_SelfItem into the self row.
	/// </summary>
	[Serializable]
	public class ItemParams
	{
		public UIRankText     m_Rank;
		public RemoteTexture	m_Icon;
		public UIStateImage		m_Sex;
		public Text				m_Account;
		public PlayerSpaceButton m_PlayerSpaceButton;
		public GameObject		m_Param1;
		public GameObject		m_Param2;
		public BlueDiamondIcon	m_BlueVipIcon;  //VIP图标
		public Image		m_Background;
		public ShowVipInfo  m_VipInfo;
		public FlowerButton	m_FlowerButton;
	}

	//排行榜的类型
    public RankType m_RankType;
	//lay
	public Transform m_Content;
	//每次拉取条目数量
	public int m_TopRank = 3;
	public int m_PullCount = 10;
	//拉取阈值
	public float m_PullThreshold = 1f;

	public GameObject m_OtherItemTemplate;
	public ItemParams m_OtherItem;

	//本人item
	public GameObject m_SelfItemObject;
	public ItemParams m_SelfItem;

	public GameObject m_SelfNotInRankParam1;

	public Sprite m_RankBackgroundTop;

	public Sprite m_RankBackgroundNormal;

	/// <summary>
	/// An alpha above zero turns on name coloring: the local player gets this color and everyone
	/// else gets the template's original color.
	/// </summary>
	public Color m_SelfNameDefaultColor;

	public HideBackgroundType m_HideBackgroundType;

	/// <summary>
	/// When false, each response's last headInfo is the local player and is not added as a list
	/// row.
	/// </summary>
	public bool   m_LastIsNotSelf;

	//列表操作
	private RectTransform m_ContentRect;
	//列表视图
	private RectTransform m_ViewRect;
	//条目列表（不算本人item）
	private List<RectTransform> m_Items = new List<RectTransform>();
	//是否是拉取排行榜中
	private bool m_Pulling;
	//是否全部拉取
	private bool m_PullAll;
	//是否进入排行榜中
	private bool m_Entered;
	//请求序号
	private int m_RequestSerial;

	private Color m_OtherNameDefaultColor;

	// Use this for initialization
	void Awake () 
	{
		InitializeComponents();
		// The template stays hidden and serves only as the source that ShowInfo clones.
		m_OtherItemTemplate.SetActive(false);
		if (m_SelfItemObject != null) 
		{
			m_SelfItemObject.SetActive(false);
		}
		// The other players' color is captured only when coloring is enabled, before SetItemInfo
		// overwrites the template's color.
		if (m_SelfNameDefaultColor.a > 0) 
		{
			m_OtherNameDefaultColor = m_OtherItem.m_Account.color;
		}
	}

	void Update()
	{
		if (m_Entered && !m_Pulling && !m_PullAll) 
		{
			// Example: content height 2000, view height 500, threshold 1. The pull starts once y
			// exceeds 1000, which is when less than one view height of content remains below the
			// view.
			if (m_ContentRect.anchoredPosition.y > m_ContentRect.rect.height - m_ViewRect.rect.height*(1+m_PullThreshold)) 
			{
				// Indices are 0-based, so with 10 rows already shown this requests ranks 10
				// through 19.
				RequestRanks(m_Items.Count  , m_Items.Count + m_PullCount - 1);
			}
		}
	}
	//遍历所有条目，根据是否在视图中显示该条目
	public void OnListVauleChange()
	{
		float BH = m_ViewRect.rect.height;
		for (int i = 0; i < m_Items.Count; i++) 
		{
			float point1 = m_Items[i].offsetMin.y + m_ContentRect.anchoredPosition.y;
			float point2 = m_Items[i].offsetMax.y + m_ContentRect.anchoredPosition.y;
			// A row stays active while its vertical span, shifted by the scroll offset, overlaps
			// the band from -BH to 0. Rows wholly outside that band are hidden.
			bool active = !(point1 > 0 || point2 < -BH);
			ActiveItem(m_Items[i].gameObject,active);
		}
	}
	//显示或隐藏相关的条目
	void ActiveItem(GameObject go, bool active)
	{
		// Only the first child is toggled, so a hidden row keeps its RectTransform and its place
		// in the layout.
		GameObject target = go.transform.GetChild(0).gameObject;
		if (target.activeSelf != active) 
		{
			target.SetActive(active);
		}
	}

	//拉取数据
	private void RequestRanks(int startID,int endID)
	{
		HttpRequestRanks httpMsg = new HttpRequestRanks();
		httpMsg.rankType = (int)m_RankType;
		httpMsg.startID  = startID;
		httpMsg.endID	 = endID;
		// m_Pulling is set before sending so that Update does not start a second request. ShowInfo
		// clears it.
		m_Pulling = true;
		int serial = m_RequestSerial;
		// The serial is captured at send time. The callback is ignored if this component was
		// destroyed or if ClearItems bumped the serial in the meantime.
		GameHttpManager.Inst.Send<HttpResponseRanks>(httpMsg, msg => { if (this != null && serial == m_RequestSerial) OnHttpRanks(msg); }, null, null, true);
	}
		

	private void InitializeComponents()
	{
		if (m_ContentRect == null)
		{
			m_ContentRect = m_Content.GetComponent<RectTransform>();
		}
		if (m_ViewRect == null)
		{
			m_ViewRect = m_Content.parent.GetComponent<RectTransform>();
		}
	}

	private void MarkEntered()
	{
		m_Entered = true;
	}

	//进入UI
	public override void OnEnterUI(int param = 0)
	{
		// Pulling is allowed only 0.2 s after entry. Invoke finds MarkEntered by name, so renaming
		// that method breaks this call.
		base.Invoke("MarkEntered", 0.2f);
	}

	//退出UI
	public override void OnExitUI()
	{
		ClearItems();
		m_Entered = false;
	}

	//重置排行榜
	public void Reset()
	{
		//清除
		ClearItems();
		
		// Unlike OnEnterUI, Reset enables pulling at once, so the next Update refetches from rank
		// 0.
		MarkEntered();
		
	}

	//清除条目
	public void ClearItems()
	{
		// Bumping the serial makes every in-flight response's callback a no-op.
		m_RequestSerial++;
		//是否全部拉取
		m_PullAll = false;
		m_Pulling = false;
		//视图置底
		if (m_ContentRect != null)
		{
			// Resetting the offset to zero lets Update's threshold check start again from the
			// beginning of the list.
			m_ContentRect.anchoredPosition = Vector2.zero;
		}
		//清除键值对
		for (int i = 0; i < m_Items.Count; i++) 
		{
			GameObject.Destroy(m_Items[i].gameObject);
		}
		m_Items.Clear();
	}

	//当排行榜数据返回的时候
	private void OnHttpRanks(GameMessages.HttpResponseRanks msg)
	{
		// ShowInfo, which also clears m_Pulling, runs only when roleID is non-empty.
		if (msg.roleID.Length > 0) 
		{
			ShowInfo(msg);
		}

		//判断是否已经全部拉取
		int count = msg.headInfos.Length;
		//是否有本地玩家自己的信息
		int actuallyCount = m_LastIsNotSelf ? count : count - 1 ;

		if (actuallyCount < m_PullCount) 
		{
			m_PullAll = true;
		}
	}

	//显示排行榜信息
	private void ShowInfo(GameMessages.HttpResponseRanks msg)
	{
		int count = msg.headInfos.Length;
		int len = m_LastIsNotSelf ? count : count - 1 ;

		for (int i = 0; i < len ; i++) 
		{
			// The template's own widgets are filled first and the clone below copies them.
			// m_Items.Count still holds the old count here, which SetItemInfo uses for rank and
			// background.
			SetItemInfo(m_OtherItem,msg,i);

			GameObject go = GameObject.Instantiate(m_OtherItemTemplate) as GameObject;
			go.SetActive(true);
			go.transform.SetParent(m_Content,false);
			m_Items.Add(go.GetComponent<RectTransform>());

			// VIP data is applied to the clone's RankItem after cloning, because ItemParams for
			// the template carries no such per-row step.
			SetItemRoleID(go,msg,i);
		}

		//服务端排得无论自己MVP不MVP都会发来自身信息
		if (!m_LastIsNotSelf  && m_SelfItemObject != null && count > 0) 
		{
			m_SelfItemObject.SetActive(true);
			SetItemInfo(m_SelfItem,msg,count - 1); 
		}

		m_Pulling = false;
		Debugger.Log(base.name + ":OnHttpRanks");

	}

	//设置item用户ID
	void SetItemRoleID(GameObject go,GameMessages.HttpResponseRanks msg,int i)
	{
		RankItem rankitem = go.GetComponent<RankItem>();
		if (rankitem.m_BlueVipIcon != null) 
		{
			rankitem.m_BlueVipIcon.SetRoleID(msg.roleID[i]);
		}
		//设置vip信息
		if (rankitem.m_VipInfo != null) 
		{
			if (m_SelfNameDefaultColor.a > 0) 
			{
				rankitem.m_VipInfo.m_DefaultColor = (msg.roleID[i] == LocalPlayerDatabase.LoginInfo.roleID)?m_SelfNameDefaultColor:m_OtherNameDefaultColor;
			}
			rankitem.m_VipInfo.UpdateVipInfo(msg.roleID[i], LocalPlayerDatabase.IsVip(msg.headInfos[i]));
			rankitem.m_VipInfo.SetIconBox(msg.headInfos[i].curHeadBox);
		}
	}
	//设置item信息
	void SetItemInfo(ItemParams item,GameMessages.HttpResponseRanks msg,int i)
	{
		GameMessages.HeadInfo headinfo = msg.headInfos[i];

		//参数部分
		switch(m_RankType)
		{
			case RankType.CHAMPING_DAY_RANK:
			case RankType.KILL_DAY_RANK:
			case RankType.CHAMPING_WEEK_RANK:
			case RankType.KILL_WEEK_RANK:
			case RankType.FANS_DAY_RANK:
			case RankType.FANS_WEEK_RANK:
			case RankType.FLOWER_DAY_RANK:
			case RankType.FLOWER_WEEK_RANK:
			{
				//战绩
				item.m_Param1.GetComponent<Text>().text = msg.param1[i].ToString();
				//胜率
				item.m_Param2.GetComponent<Text>().text = msg.param2[i].ToString();
				break;
			}
			case RankType.CHAMPING_ALL_RANK:
			case RankType.LENGTH_DAY_RANK:
			case RankType.LENGTH_ALL_RANK:
			case RankType.KILL_ALL_RANK:
			case RankType.LENGTH_WEEK_RANK:
			case RankType.GRADE_CUP_RANK:
			case RankType.FANS_ALL_RANK:
			case RankType.FLOWER_ALL_RANK:
			case RankType.MATCH_DAY_RANK:
			case RankType.MATCH_ALL_RANK:
			{
				//战绩
				item.m_Param1.GetComponent<Text>().text = msg.param1[i].ToString();
				break;
			}
			//爆炸财神榜、爆炸豪牙榜
			case RankType.JACKPOT_BEAN_RANK:
			case RankType.JACKPOT_WIN_RANK:
			{
				//财富
				item.m_Param1.GetComponent<Text>().text = StringUtility.FormatAmount(msg.param1[i]);
				//标签 具体赠送多少龙牙
				item.m_Param2.GetComponent<JackpotGiveItem>().SetInfo(msg.roleID[i], headinfo.name, (int)msg.param2[i]);
				break;
			}
			//段位、最后段位，新加匹配赛名人堂，历史段位最高段位
			case RankType.GRADE_LAST_RANK:
			case RankType.MATCH_FAMOUS_RANK:
			case RankType.GRADE_HIS_BEST_RANK:
			case RankType.GRADE_RANK:
			{
				//显示段位图标

				item.m_Param1.GetComponent<GradeItem>().SetGrade((int)(msg.param1[i]));
				break;
			}
			case RankType.FLOWER_STATE_RANK:
			{
				item.m_Param1.GetComponent<Text>().text = StringUtility.FormatAmount(msg.param1[i]);
				// param2 is subtracted from UtcTimeStamp.Now, so it is treated as a past timestamp
				// and the row shows the time elapsed since then.
				item.m_Param2.GetComponent<Text>().text = UITimeText.GetFormatTimeShort(UtcTimeStamp.Now - (int)msg.param2[i], true);
				break;
			}
		
		}

		//当前条目是最后一条，即自身排名信息
		if (!m_LastIsNotSelf && i == msg.headInfos.Length - 1) 
		{
			// A selfRank of 0 means the player is not ranked.
			int rank = msg.selfRank;

			if (item.m_Rank != null)
			{
				//显示排名
				if (rank == 0)
				{
					item.m_Rank.text = Localization.NotInRank;
				}
				else
				{
					item.m_Rank.text = rank.ToString();
				}
			}
			
			// 排行榜里根本找不到你 名字
			if (m_SelfNotInRankParam1 != null)
			{
				// When unranked, the not-in-rank object replaces param1.
				m_SelfNotInRankParam1.SetActive(rank == 0);
				item.m_Param1.gameObject.SetActive(rank != 0);
			}

			//设置vip信息
			if (m_SelfItem.m_BlueVipIcon != null) 
			{
				m_SelfItem.m_BlueVipIcon.SetRoleID(LocalPlayerDatabase.LoginInfo.roleID);
			}
			if (m_SelfItem.m_VipInfo != null) 
			{
				// The self row takes its VIP data from the local player's public info, not from
				// the response.
				m_SelfItem.m_VipInfo.UpdateVipInfo(LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.PlayerInfo.publicInfo);
				m_SelfItem.m_VipInfo.SetIconBox(LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox);
			}

		}
		//普通条目
		else
		{
			if (item.m_Rank != null)
			{
				// The rank number comes from the row count, so with 12 rows already added this one
				// shows "13".
				item.m_Rank.text = (m_Items.Count + 1).ToString();
			}
		}

		if (m_HideBackgroundType != HideBackgroundType.None && item.m_Background != null)
		{
			// is_odd refers to the 1-based row number: with 4 rows already added, the new row is
			// 5, which is odd.
			bool is_odd = ((m_Items.Count + 1) % 2 > 0);
			item.m_Background.gameObject.SetActive(m_HideBackgroundType == HideBackgroundType.HideOnEven ? !is_odd : is_odd);
		}

		if (item.m_Background != null && m_RankBackgroundNormal != null && m_RankBackgroundTop != null)
		{
			// With m_TopRank 3, rows added while m_Items.Count is 0, 1 or 2 get the top sprite.
			// The self row is judged by the list's current count.
			item.m_Background.sprite = (m_Items.Count < m_TopRank ? m_RankBackgroundTop : m_RankBackgroundNormal);
		}
		else if (item.m_Background != null && item.m_Background.GetComponent<UIStateImage>() != null)
		{
			// When either sprite is missing, a UIStateImage on the background marks the local
			// player with state 1.
			item.m_Background.GetComponent<UIStateImage>().State = (msg.roleID[i] == LocalPlayerDatabase.LoginInfo.roleID ? 1 : 0);
		}

		if (item.m_Account != null)
		{
			item.m_Account.text = headinfo.name;
			if (m_SelfNameDefaultColor.a > 0) 
			{
				item.m_Account.color = (msg.roleID[i] == LocalPlayerDatabase.LoginInfo.roleID)? m_SelfNameDefaultColor : m_OtherNameDefaultColor;
			}
		}
		if (item.m_Sex != null)
		{
			item.m_Sex.State = headinfo.sex;
		}
		if (item.m_Icon != null)
		{
			// The local player's row uses the locally stored icon instead of the one in the
			// response.
			string target = (msg.roleID[i] == LocalPlayerDatabase.LoginInfo.roleID)?LocalPlayerDatabase.PlayerInfo.publicInfo.icon:headinfo.icon;
			item.m_Icon.gameObject.GetComponent<RemoteTexture>().SetTexture(target);
		}
		
		//玩家全息牌
		if (item.m_PlayerSpaceButton != null)
		{
			item.m_PlayerSpaceButton.SetPlayerID(msg.roleID[i],-1);
		}

		if (item.m_FlowerButton != null)
		{
			item.m_FlowerButton.SetFlowerInfo(msg.roleID[i], headinfo.name, false);
		}
	}
	
	
}
