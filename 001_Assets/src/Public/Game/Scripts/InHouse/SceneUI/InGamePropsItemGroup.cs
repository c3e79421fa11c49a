/*
 * Keeps the prop items shown above one snake and reuses ended items through a queue. Add refreshes
 * an item of the same prop type or takes one from the pool, instantiating from the prefab only
 * when the pool is empty; Update moves ended items back to the pool each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGamePropsItemGroup : MonoBehaviour
{
	public RectTransform rectTransform
	{
		get
		{
			return (RectTransform)transform;
		}
	}

	public InGamePropsItem m_PropsItemPrefab;

	List<InGamePropsItem> m_ActiveItems = new List<InGamePropsItem>(10);

	Queue<InGamePropsItem> m_Pool = new Queue<InGamePropsItem>();

	public List<InGamePropsItem> activeItems
	{
		get { return m_ActiveItems; }
	}
	void Awake()
	{
		// The prefab is deactivated so new instances start hidden until Display activates them.
		m_PropsItemPrefab.gameObject.SetActive(false);
	}

	void Update()
	{
		if (m_ActiveItems.Count > 0)
		{
			// i advances only when nothing is removed, since RemoveAt shifts the next item into
			// slot i.
			for (int i = 0; i < m_ActiveItems.Count; )
			{
				if (m_ActiveItems[i].isEnded)
				{
					m_Pool.Enqueue(m_ActiveItems[i]);
					m_ActiveItems[i].Reset();
					m_ActiveItems.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
		}
	}

	public void Add(int id, float endTime, float startTime, bool showTip, uint slitherID)
	{
		var config = LocalResources.FlyBeanTypeConfigTable.Find(id);
		// Matching on TypeId means a second prop of the same type restarts the existing item
		// instead of adding another.
		int activeIndex = m_ActiveItems.FindIndex(x => x.info.config.TypeId == config.TypeId);
		if (activeIndex >= 0)
		{
			m_ActiveItems[activeIndex].SetInfo(config, endTime, startTime, showTip, slitherID);
			m_ActiveItems[activeIndex].Display();
		}
		else
		{
			InGamePropsItem newItem = null;

			if (m_Pool.Count > 0)
			{
				newItem = m_Pool.Dequeue();
				newItem.SetInfo(config, endTime, startTime, showTip, slitherID);
			}
			else
			{
				newItem = m_PropsItemPrefab.Create(config, endTime, startTime, showTip, slitherID);
				newItem.transform.SetParent(transform);
			}

			newItem.Display();
			m_ActiveItems.Add(newItem);
		}
	}

	public bool Has(int typeId)
	{
		return m_ActiveItems.Exists(x => x.info.config.Id == typeId);
	}

	public void Reset()
	{
		for (int i = 0; i < m_ActiveItems.Count; ++i)
		{
			m_ActiveItems[i].Reset();
			m_Pool.Enqueue(m_ActiveItems[i]);
		}
		m_ActiveItems.Clear();
	}
}

public static class InGamePropsItemGroupExtensions
{
	public static InGamePropsItemGroup Create(this InGamePropsItemGroup prefab, Transform parent)
	{
		var retVal = Object.Instantiate(prefab);
		retVal.transform.SetParent(parent, false);
		return retVal;
	}

	/// <summary>
	/// Parks the group under the pool root and returns all its items to its own pool, so they are
	/// reused when the group is taken again.
	/// </summary>
	public static void Recycle(this InGamePropsItemGroup group, Transform root)
	{
		group.transform.SetParent(root, false);
		group.Reset();
	}
}
