/*
 * Shows a flower-rank panel that toggles between a collapsed mini rank of the top m_MiniRankNum
 * players and an expanded view with week and total rank tabs. Whether the panel is expanded is
 * read from the LayoutElement's preferred height rather than a flag, and TogglePanel tweens that
 * height. UseOtherPlayerInfo resets the panel to collapsed and marks it dirty, so Update then
 * requests the mini rank. A selection in either full rank is forwarded through
 * OnFlowerRankChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class MySpaceFlower : MonoBehaviour
{
	public MySpaceFlowerMiniRankItem m_MiniRankItemTemplate;
	public Transform m_MiniRankContainer;
	public FlowerRankUI m_WeekRank;
	public FlowerRankUI m_TotalRank;
	public UITabPage m_TabPage;
	public GameObject m_Ranks;
	public UIToggleButton m_FlowerToggle;

	public Delegates.VoidCallback OnFlowerRankChanged;

	public GameObject m_SkinPreview;

	private bool m_Dirty = false;
	private uint m_OtherPlayerID = 0;

	private LayoutElement m_LayoutElement;

	public float m_HideHeight = 100;
	public float m_ShowHeight = 845;
	public float m_TweenDuration = 0.3f;

	public int m_MiniRankNum = 6;

	private List<MySpaceFlowerMiniRankItem> m_MiniRankItems = new List<MySpaceFlowerMiniRankItem>();

	void Awake()
	{
		m_LayoutElement = GetComponent<LayoutElement>();
		m_MiniRankItemTemplate.gameObject.SetActive(false);
		m_WeekRank.OnFlowerRankSelected = InvokeFlowerRankChanged;
		m_TotalRank.OnFlowerRankSelected = InvokeFlowerRankChanged;
	}

	private void InvokeFlowerRankChanged()
	{
		if (OnFlowerRankChanged != null)
		{
			OnFlowerRankChanged();
		}
	}

	void OnEnable()
	{
		// The skin preview is visible only while the panel is collapsed.
		m_SkinPreview.SetActive(!IsShow);
	}

	public void MarkDirty()
	{
		m_Dirty = true;
		m_WeekRank.MarkDirty();
		m_TotalRank.MarkDirty();
	}

	void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			m_Dirty = false;
		}
	}

	void SetDefaultState()
	{
		m_Ranks.SetActive(false);
		m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
		m_FlowerToggle.Toggle(false, true, true);

		if (m_LayoutElement == null)
		{
			m_LayoutElement = GetComponent<LayoutElement>();
		}

		m_LayoutElement.preferredHeight = m_HideHeight;
	}

	private void UpdateContent()
	{
		if (!IsShow)
		{
			RequestMiniFlowerRank();
		}
	}

	private void RequestMiniFlowerRank()
	{
		GameMessages.HttpRequestFlowerDetails msg = new GameMessages.HttpRequestFlowerDetails();
		// Requests the other player's ranking, or the local role's when no other player is set.
		msg.requestRoleID = m_OtherPlayerID != 0 ? m_OtherPlayerID : LocalPlayerDatabase.LoginInfo.roleID;
		// Asks for ranks 1 through m_MiniRankNum, six by default.
		msg.startID = 1;
		msg.endID = m_MiniRankNum;
		GameHttpManager.Inst.Send<GameMessages.HttpResponseFlowerDetails>(msg, UpdateMiniFlowerRank);
	}

	private void UpdateMiniFlowerRank(GameMessages.HttpResponseFlowerDetails msg)
	{
		ClearMiniFlowerItems();
		for (int i = 0; i < msg.publicInfo.Length; i++)
		{
			MySpaceFlowerMiniRankItem dup = Instantiate<MySpaceFlowerMiniRankItem>(m_MiniRankItemTemplate);
			dup.SetInfo(msg.publicInfo[i],msg.roleID[i]);
			dup.gameObject.SetActive(true);
			dup.gameObject.transform.SetParent(m_MiniRankContainer, false);
			m_MiniRankItems.Add(dup);
		}
	}

	private void ClearMiniFlowerItems()
	{
		for (int i = 0; i < m_MiniRankItems.Count; i++)
		{
			Destroy(m_MiniRankItems[i].gameObject);
		}

		m_MiniRankItems.Clear();
	}

	private bool IsShow
	{
		get
		{
			// The 1-unit margin absorbs float error at the collapsed height. Any height above
			// m_HideHeight + 1, including mid-tween, counts as shown.
			return m_LayoutElement.preferredHeight > m_HideHeight + 1;
		}
	}

	public void TogglePanel()
	{
		var newShow = !IsShow;

		if (newShow)
		{
			m_Ranks.SetActive(true);
			m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
			// Expanding removes the mini rank rows. Collapsing requests them again.
			ClearMiniFlowerItems();
			m_SkinPreview.SetActive(false);
		}
		else
		{
			RequestMiniFlowerRank();
		}

		var end = newShow ? m_ShowHeight : m_HideHeight;

		DOTween.To(
			() => m_LayoutElement.preferredHeight,
			(v) => m_LayoutElement.preferredHeight = v,
			end,
			m_TweenDuration).OnComplete(() => {
				// The full ranks are hidden only after the shrink tween finishes, so they stay
				// visible while the panel closes.
				if (!newShow)
				{
					m_SkinPreview.SetActive(true);
					m_Ranks.SetActive(false);
				}
			});
	}

	public void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
	{
		m_OtherPlayerID = id;
		m_WeekRank.UseOtherPlayerInfo(id, info);
		m_TotalRank.UseOtherPlayerInfo(id, info);
		SetDefaultState();
		MarkDirty();
	}
}
