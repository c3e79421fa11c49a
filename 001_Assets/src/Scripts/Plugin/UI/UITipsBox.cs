/*
 * Shows short tip messages as a stack of clones of a template, with the newest at index 0 and
 * position 0, keeping no more than m_MaxCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITipsBox : MonoBehaviour
{
	public GameObject m_TipsItemTemplate;

	public float m_ItemOffset;

	public int m_MaxCount = 5;

	private List<GameObject> m_Items = new List<GameObject>();

	private Queue<string> m_Messages = new Queue<string>();

	private void Start()
	{
		this.m_TipsItemTemplate.SetActive(false);
	}

	private void ValidateItems()
	{
		// Drops entries whose objects were destroyed elsewhere.
		int i = 0;
		while (i < this.m_Items.Count)
		{
			if (this.m_Items[i] == null)
			{
				this.m_Items.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}
	}

	public void Show(string msg)
	{
		this.m_Messages.Enqueue(msg);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_TipsItemTemplate, base.transform, false);
		gameObject.SetActive(true);
		gameObject.GetComponentInChildren<Text>().text = msg;
		this.ValidateItems();
		// Removes the oldest items from the end until there is room: with m_MaxCount 5 and 5
		// items, one is removed, so 5 remain after the insert.
		while (this.m_Items.Count >= this.m_MaxCount)
		{
			UnityEngine.Object.Destroy(this.m_Items[this.m_Items.Count - 1]);
			this.m_Items.RemoveAt(this.m_Items.Count - 1);
		}
		this.m_Items.Insert(0, gameObject);
		for (int i = 0; i < this.m_Items.Count; i++)
		{
			RectTransform component = this.m_Items[i].GetComponent<RectTransform>();
			Vector2 anchoredPosition = component.anchoredPosition;
			// Offsets stack from the top: an offset of -40 puts the items at 0, -40 and -80.
			anchoredPosition.y = this.m_ItemOffset * i;
			component.anchoredPosition = anchoredPosition;
		}
	}
}
