/*
 * Places a group of prop items above each visible snake and keeps prop timers alive while a snake
 * has no group. Network messages either add props straight to a snake's group or store them in a
 * per-snake cache of start and end times. Each frame Update turns cached props into items once
 * their snake is shown, moves groups to follow snake heads on screen, and for snakes that vanished
 * since the last frame caches their unfinished items and recycles the group into a pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGamePropsUI : GameNetBehaviour
{
	/// <summary>
	/// Static list of snakes seen last frame; Awake clears it, and Update checks it against the
	/// scene to find snakes that are gone.
	/// </summary>
	static List<uint> m_PrevSlithersID = new List<uint>();

	[SerializeField]
	InGamePropsItemGroup m_ItemGroupPrefab;

	[SerializeField]
	RectTransform m_PoolRoot;

	[SerializeField]
	Vector2 m_Offset = new Vector2(0f, 0.5f);

	RectTransform rectTransform;

	/// <summary>
	/// Snake ID to the group currently on screen for it.
	/// </summary>
	Dictionary<uint, InGamePropsItemGroup> m_SlitherPropsItemGroupLookup;
	/// <summary>
	/// Snake ID to props cached for a snake without a group, replayed by Update when that snake is
	/// shown.
	/// </summary>
	Dictionary<uint, List<FlyBeanDevouredInfo>> m_SlitherFlyBeanDevouredLookup;

	Queue<InGamePropsItemGroup> m_Pool;

	protected override void Awake()
	{
		base.Awake();
		rectTransform = (RectTransform)transform;
		m_SlitherPropsItemGroupLookup = new Dictionary<uint, InGamePropsItemGroup>();
		m_SlitherFlyBeanDevouredLookup = new Dictionary<uint, List<FlyBeanDevouredInfo>>();
		m_Pool = new Queue<InGamePropsItemGroup>();
		m_PrevSlithersID.Clear();
	}

	void Update()
	{
		for (int i = 0; i < m_PrevSlithersID.Count; ++i)
		{
			var curID = m_PrevSlithersID[i];
			InGamePropsItemGroup group;
			if (InGameSceneMP.Inst.FindSlither(curID) == null && m_SlitherPropsItemGroupLookup.TryGetValue(curID, out group))
			{
				for (int j = 0; j < group.activeItems.Count; ++j)
				{
					var item = group.activeItems[j];
					if (!item.isEnded)
					{
						CachePropsItem(curID, item.info.config.Id, item.info.endTime, item.info.startTime);
					}
				}

				RecyclePropsItemGroup(curID);
			}
		}
		m_PrevSlithersID.Clear();

		var slithers = InGameScene.Inst.Slithers;
		for (int i = 0; i < slithers.Count; ++i)
		{
			var slither = slithers[i];
			// Snakes with an inactive head are skipped and left out of the seen list, so next
			// frame's vanish check does not look at them.
			if (!slither.Body.m_Head.gameObject.activeSelf)
				continue;

			if (m_SlitherPropsItemGroupLookup.ContainsKey(slither.ID))
			{
				var group = m_SlitherPropsItemGroupLookup[slither.ID];
				// An empty group is recycled here, since the group's own Update has already pooled
				// its items.
				if (group.activeItems.Count == 0)
				{
					RecyclePropsItemGroup(slither.ID);
				}
				else
				{
					UpdateItem(slither);
				}
			}
			else if (m_SlitherFlyBeanDevouredLookup.ContainsKey(slither.ID))
			{
				var list = m_SlitherFlyBeanDevouredLookup[slither.ID];
				for (int j = 0; j < list.Count; ++j)
				{
					var info = list[j];
					// Expired cached props are dropped; the rest are re-added without a tip, and
					// the whole cache entry is then removed.
					if (Time.realtimeSinceStartup < info.endTime)
					{
						AddToPropsItemGroup(slither.ID, info.config.Id, info.endTime, info.startTime, false);
						UpdateItem(slither);
					}
				}
				m_SlitherFlyBeanDevouredLookup.Remove(slither.ID);
			}
			m_PrevSlithersID.Add(slither.ID);
		}
	}

	void UpdateItem(Slither slither)
	{
		var group = m_SlitherPropsItemGroupLookup[slither.ID];
		// The offset is applied twice, once scaled to half the snake's width along its direction
		// and once as is: with offset (0, 0.5) and width 2 the point is 1 + 0.5 = 1.5 units above
		// the head.
		var worldPos = (Vector2)slither.Body.m_Head.position + m_Offset.normalized * slither.Width * 0.5f + m_Offset;
		var viewportPos = (Vector2)Camera.main.WorldToViewportPoint(worldPos);
		// The viewport point, 0 to 1 on each axis of the screen, is passed to MathUtility.Lerp
		// with this rect's min and max corners to give the anchored position.
		group.rectTransform.anchoredPosition = MathUtility.Lerp(rectTransform.rect.min, rectTransform.rect.max, viewportPos);
	}

	public override void OnNameSync(GameMessages.RpcNameSync msg)
	{
		for (int i = 0; i < msg.names.Length; ++i)
		{
			var nameInfo = msg.names[i];
			if (nameInfo == null || nameInfo.propsInfo == null)
				continue;
			if (nameInfo.propsInfo.Length > 0)
			{
				for (int j = 0; j < nameInfo.propsInfo.Length; ++j)
				{
					var propsInfo = nameInfo.propsInfo[j];
					var config = LocalResources.FlyBeanTypeConfigTable.Find(propsInfo.type);
					if (config != null && config.IsProps)
					{
						// Props already past their end on the server clock are skipped.
						if (UtcTimeStamp.Now >= propsInfo.endTimeStamp)
							continue;

						// Props not visible to all are kept only for the local player.
						if (!config.IsAllVisible && nameInfo.id != InGameScene.Inst.PlayerID)
							continue;

						var slither = InGameSceneMP.Inst.FindSlither(nameInfo.id);
						// A prop already shown on the snake's group is not cached again.
						if (slither != null && m_SlitherPropsItemGroupLookup.ContainsKey(nameInfo.id) &&
							m_SlitherPropsItemGroupLookup[slither.ID].Has(propsInfo.type))
							continue;

						// The server end stamp becomes local realtime: with realtime 100, 30 left
						// and duration 60, endTime is 130 and startTime 70, so the bar starts half
						// drained.
						float endTime = Time.realtimeSinceStartup + (propsInfo.endTimeStamp - UtcTimeStamp.Now);
						float startTime = endTime - propsInfo.duration;
						CachePropsItem(nameInfo.id, config.Id, endTime, startTime);
					}
				}
			}
			else if (m_SlitherFlyBeanDevouredLookup.ContainsKey(nameInfo.id))
			{
				// A sync with an empty prop list drops the snake's cached props.
				m_SlitherFlyBeanDevouredLookup.Remove(nameInfo.id);
			}
		}
	}

	public override void OnFlyBeanDevoured(GameMessages.RpcFlyBeanDevoured msg)
	{
		var config = LocalResources.FlyBeanTypeConfigTable.Find(msg.flyBeanType);
		var slither = InGameScene.Inst.FindSlither(msg.slitherID);
		if (config != null && config.IsProps)
		{
			if (!config.IsAllVisible && msg.slitherID != InGameScene.Inst.PlayerID)
				return;

			if (slither != null)
			{
				// A present snake gets the item at once, timed from now, with a tip on the local
				// player's first pickup of this type.
				AddToPropsItemGroup(slither.ID, config.Id, msg.duration);
				UpdateItem(slither);
			}
			else
			{
				float endTime = Time.realtimeSinceStartup + msg.duration;
				float startTime = Time.realtimeSinceStartup;
				CachePropsItem(msg.slitherID, config.Id, endTime, startTime);
			}
		}
	}

	public override void OnRpcKiller(GameMessages.RpcKiller msg)
	{
		InGamePropsItemGroup group;
		if (m_SlitherPropsItemGroupLookup.TryGetValue(InGameSceneMP.Inst.PlayerID, out group))
		{
			for (int i = 0; i < group.activeItems.Count; ++i)
			{
				var item = group.activeItems[i];
				if (item.info.config.Trigger == 1)
				{
					// End time 0 makes isEnded true, so the group pools the item on its next
					// Update.
					item.info.endTime = 0f;
				}
			}
		}
	}

	void CachePropsItem(uint slitherID, int typeId, float endTime, float startTime)
	{
		var info = new FlyBeanDevouredInfo();
		info.config = LocalResources.FlyBeanTypeConfigTable.Find(typeId);
		info.endTime = endTime;
		info.startTime = startTime;
		if (!m_SlitherFlyBeanDevouredLookup.ContainsKey(slitherID))
		{
			m_SlitherFlyBeanDevouredLookup.Add(slitherID, new List<FlyBeanDevouredInfo>());
		}
		m_SlitherFlyBeanDevouredLookup[slitherID].Add(info);
	}

	/// <summary>
	/// Returns true once per role and prop type for the local player, recording that call in
	/// PlayerPrefs; later calls and other snakes get false.
	/// </summary>
	bool ShownTip(uint slitherID, int typeId)
	{
		if (slitherID == InGameScene.Inst.PlayerID)
		{
			var key = LocalPlayerDatabase.LoginInfo.roleID + "_Props_" + typeId + "_TipHasShown";
			bool hasShown = PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) > 0;
			if (hasShown)
				return false;

			PlayerPrefs.SetInt(key, 1);
			return true;
		}

		return false;
	}

	void AddToPropsItemGroup(uint slitherID, int id, short duration)
	{
		float endTime = Time.realtimeSinceStartup + duration;
		float startTime = Time.realtimeSinceStartup;
		bool showTip = ShownTip(slitherID, id);
		AddToPropsItemGroup(slitherID, id, endTime, startTime, showTip);
	}

	void AddToPropsItemGroup(uint slitherID, int id, float endTime, float startTime, bool showTip)
	{
		if (!m_SlitherPropsItemGroupLookup.ContainsKey(slitherID))
		{
			CreatePropsItemGroup(slitherID);
		}
		m_SlitherPropsItemGroupLookup[slitherID].Add(id, endTime, startTime, showTip, slitherID);
	}

	void RecyclePropsItemGroup(uint slitherID)
	{
		// The snake must already have a group in the lookup; the group is pooled, parked under the
		// pool root and its items reset.
		var group = m_SlitherPropsItemGroupLookup[slitherID];
		m_Pool.Enqueue(group);
		group.Recycle(m_PoolRoot);
		m_SlitherPropsItemGroupLookup.Remove(slitherID);
	}

	InGamePropsItemGroup CreatePropsItemGroup(uint slitherID)
	{
		InGamePropsItemGroup group = null;
		if (m_Pool.Count > 0)
		{
			group = m_Pool.Dequeue();
			// Passing false keeps the group's local layout values when it is reparented.
			group.transform.SetParent(transform, false);
		}
		else
		{
			group = m_ItemGroupPrefab.Create(transform);
		}
		m_SlitherPropsItemGroupLookup.Add(slitherID, group);

		return group;
	}
}
