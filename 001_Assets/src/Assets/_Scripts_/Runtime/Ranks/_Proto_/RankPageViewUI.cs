/*
 * Paged rank list backed by a UIDataScrollView. Near the end of the scroll, Update requests the
 * next block of ranks over HTTP, and each response becomes CommonDataCollection rows that are
 * appended to the view. The final entry of every response is taken as the local player's own row.
 * m_MsgInfos caches rows by position, and its count drives both the next request range and the
 * rank numbers. Changing the tab type or param, leaving the UI or calling ClearItems empties the
 * cache and bumps a request serial, so older responses are ignored.
 */
using System.Collections.Generic;
using GameMessages;
using LightUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行版组
/// </summary>
public class RankPageViewUI : UIEventListener
{
	/// <summary>
	/// 排行榜类型
	/// </summary>
	public RankType m_RankType;

	/// <summary>
	/// 排行榜scroll
	/// </summary>
	public UIDataScrollView m_UIDataScrollView;

	/// <summary>
	/// 每次拉取条目数量
	/// </summary>
	public int m_PullCount = 18;

	/// <summary>
	/// 拉取阈值-拉取触发
	/// </summary>
	public float m_PullThreshold = 1f;

	/// <summary>
	/// 本人item
	/// </summary>
	public UIDataBinder m_SeftItem;

	/// <summary>
	/// 列表内容容器
	/// </summary>
	public Transform m_Content;

	/// <summary>
	/// 下拉框
	/// </summary>
	public Dropdown m_Dropdown;

	/// <summary>
	/// 本地排名数据
	/// </summary>
	private CommonDataCollection m_SeftArgs;

	/// <summary>
	/// 列表操作
	/// </summary>
	private RectTransform m_ContentRect;

	/// <summary>
	/// 列表视图
	/// </summary>
	private RectTransform m_ViewRect;
	
	/// <summary>
	/// 是否是拉取排行榜中
	/// </summary>
	private bool m_Pulling;

	/// <summary>
	/// 是否全部拉取
	/// </summary>
	private bool m_PullAll;

	/// <summary>
	/// 是否进入排行榜中
	/// </summary>
	private bool m_Entered;

	/// <summary>
	/// 排行榜类型
	/// </summary>
	private int m_TabType;
	
	/// <summary>
	/// 排行榜数据
	/// </summary>
	private Dictionary<int, CommonDataCollection> m_MsgInfos = new Dictionary<int, CommonDataCollection>();


	public Text m_LocalRankText;
	//是否更新中
	private bool m_Updated = true;
	/// <summary>
	/// Sent as the request's param field. OnChangeParam sets it.
	/// </summary>
	private string m_Param = string.Empty;
	//请求序号
	private int m_RequestSerial;



	void Awake()
	{
		InitializeComponents();
	}

	/// <summary>
	/// 初始化组建
	/// </summary>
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
	
	

	// Use this for initialization
	void Start ()
	{
		InitView();
	}
	
	void InitView()
	{
		
	}
	
	

	void Update()
	{
		if (m_Entered && !m_Pulling && !m_PullAll && m_Updated)
		{
			// Same threshold as the older list. With view height 500 and threshold 1, a pull
			// starts once less than one view height of content remains below the view.
			if (m_ContentRect.anchoredPosition.y > m_ContentRect.rect.height - m_ViewRect.rect.height * (1 + m_PullThreshold))
			{
				// Keys are 0-based positions, so with 18 cached rows this requests 18 through 35.
				RequestRanks(m_MsgInfos.Count, m_MsgInfos.Count + m_PullCount - 1);
			}
		}
	}

	/// <summary>
	/// 标记
	/// </summary>
	private void MarkEntered()
	{
		m_Entered = true;
	}
	
	/// <summary>
	/// 进入UI
	/// </summary>
	public override void OnEnterUI(int param = 0)
	{
		// Pulling is allowed only 0.2 s after entry. Invoke finds MarkEntered by name.
		base.Invoke("MarkEntered", 0.2f);
	}

	/// <summary>
	/// 退出UI
	/// </summary>
	public override void OnExitUI()
	{
		ClearItems();
		m_Entered = false;
	}
	
	/// <summary>
	/// 请求排行榜数据
	/// </summary>
	/// <param name="startID">请求开始数据ID段</param>
	/// <param name="endID">请求截至数据ID段</param>
	private void RequestRanks(int startID,int endID)
	{
		HttpRequestNewRanks httpMsg = new HttpRequestNewRanks();

		if (m_RankType == RankType.UNION_RANK || m_RankType == RankType.UNION_MATCH_RANK ) 
		{
			// Union ranks send HttpRequestUnionRanks, but the response is still handled as
			// HttpResponseNewRanks.
			httpMsg = new HttpRequestUnionRanks();
		}
		httpMsg.rankType = (int)m_RankType;
		httpMsg.tabType = m_TabType;
		httpMsg.param = m_Param;
		httpMsg.startID = startID;
		httpMsg.endID = endID;
		m_Pulling = true;
		int serial = m_RequestSerial;
		// A callback arriving after this component is destroyed or after the serial changes is
		// dropped.
		GameHttpManager.Inst.Send<HttpResponseNewRanks>(httpMsg, msg => { if (this != null && serial == m_RequestSerial) OnHttpRanks(msg); }, null, null, true);
	}

	private void OnHttpRanks(HttpResponseNewRanks msg)
	{
		//排行版数据不为空的话显示数据
		if (msg.infos.Length > 0)
		{
			ShowInfo(msg);
		}
		
		//判断是否已经全部拉取
		int count = msg.infos.Length;
		// The last entry is always the self row. With m_PullCount 18, 19 infos give 18 new rows
		// and pulling continues, while 10 infos give 9 and pulling stops.
		int actuallyCount = count - 1;
		
		if (actuallyCount < m_PullCount)
		{
			m_PullAll = true;
		}
	}

	private void ShowInfo(HttpResponseNewRanks msg)
	{
		m_Pulling = false;
		// len excludes the final entry, which is the local player's.
		int len = msg.infos.Length-1;

		CommonDataCollection infos = new CommonDataCollection();
		//储存info
		for (int i = 0; i < len; i++)
		{
			RankMsgInfo info = msg.infos[i];
			// The rank is read before each Add, so it rises per entry: with 18 rows cached, the
			// first new row is rank 19.
			infos[i]["rank"] = m_MsgInfos.Count + 1;				//ID rank == 位置 + 1
			// Stored boxed as a long, which is why RankUI_RankTemplate.Bind unboxes through (long)
			// before narrowing to uint.
			infos[i]["roleID"] = (long)info.roleID;
			infos[i]["param1"] = info.param1;
			infos[i]["param2"] = info.param2;
			infos[i]["param3"] = info.param3;
			infos[i]["area"] = info.headInfo.area;
			infos[i]["headInfo"]["roleID"] = (long)info.headInfo.roleID;
			infos[i]["headInfo"]["name"] = info.headInfo.name;
			infos[i]["headInfo"]["icon"] = info.headInfo.icon;
			infos[i]["headInfo"]["sex"] = info.headInfo.sex;
			infos[i]["headInfo"]["vipExpireTime"] = info.headInfo.vipExpireTime;
			infos[i]["headInfo"]["curHeadBox"] = info.headInfo.curHeadBox;
			
			// Keys are consecutive positions from 0, so Count always equals the next startID.
			m_MsgInfos.Add(m_MsgInfos.Count, (CommonDataCollection)infos[i]);
		}

		//服务端排得无论自己MVP不MVP都会发来自身信息
		RankMsgInfo selfInfo = msg.infos[len];

		m_SeftArgs = new CommonDataCollection();
		// The self row's rank comes from selfRank, not from its position in the response.
		m_SeftArgs["rank"] = msg.selfRank;
		m_SeftArgs["roleID"] = (long)selfInfo.roleID;
		m_SeftArgs["param1"] = selfInfo.param1;
		m_SeftArgs["param2"] = selfInfo.param2;
		m_SeftArgs["param3"] = selfInfo.param3;
		m_SeftArgs["area"] = selfInfo.headInfo.area;
		m_SeftArgs["headInfo"]["roleID"] = (long)selfInfo.headInfo.roleID;
		m_SeftArgs["headInfo"]["name"] = selfInfo.headInfo.name;
		m_SeftArgs["headInfo"]["icon"] = selfInfo.headInfo.icon;
		m_SeftArgs["headInfo"]["sex"] = selfInfo.headInfo.sex;
		m_SeftArgs["headInfo"]["vipExpireTime"] = selfInfo.headInfo.vipExpireTime;
		m_SeftArgs["headInfo"]["curHeadBox"] = selfInfo.headInfo.curHeadBox;

		//防止排化变化太大，减慢动画
		m_Updated = false;

		//添加条目
		m_UIDataScrollView.AddItems(infos.Array);
		if (m_SeftItem != null)
		{
			m_SeftItem.Args = m_SeftArgs;
		}
		Invoke("UpdateChangeState",0.1f);
	}

	void UpdateChangeState()
	{
		m_Updated = true;
	}

	/// <summary>
	/// 清除条目
	/// </summary>
	public void ClearItems()
	{
		m_RequestSerial++;
		//是否全部拉取
		m_PullAll = false;
		m_Pulling = false;
		//初始化数据
		m_MsgInfos = new Dictionary<int, CommonDataCollection>();

		m_UIDataScrollView.ClearItems();
		// ClearItems also resets HasReachedEnd, which ResetRankView leaves as it is.
		m_UIDataScrollView.HasReachedEnd = false;

		//视图置底
		if (m_ContentRect != null)
		{
			m_ContentRect.anchoredPosition = Vector2.zero;
		}
	}
	
	public void OnChangeTabType(int tabType)
	{
		m_TabType = tabType;
		// m_Entered stays set, so Update refetches from rank 0 with the new tab type.
		ResetRankView();
	}

	public void OnChangeParam(string param)
	{
		m_Param = param;
		ResetRankView();
	}
	
	
	/// <summary>
	/// 重置排行榜视图
	/// </summary>
	private void ResetRankView()
	{
		// Same reset as ClearItems except that HasReachedEnd is not touched. It is used when the
		// tab type or param changes while the view stays open.
		m_RequestSerial++;
		//是否全部拉取
		m_PullAll = false;
		m_Pulling = false;
		//初始化数据
		m_MsgInfos = new Dictionary<int, CommonDataCollection>();

		m_UIDataScrollView.ClearItems();

		//视图置底
		if (m_ContentRect != null)
		{
			m_ContentRect.anchoredPosition = Vector2.zero;
		}
	}

	public void OnChangeRankProvince()
	{
	}
	
}
