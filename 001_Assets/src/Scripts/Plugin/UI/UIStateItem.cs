/*
 * Activates the list item at the state index, deactivates the rest, and caches the SpriteRenderer
 * looked up on the active item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStateItem : MonoBehaviour
{
	public List<GameObject> m_Items;

	private int m_State;

	private bool m_Initialized;

	private Dictionary<GameObject, SpriteRenderer> m_SrDic = new Dictionary<GameObject, SpriteRenderer>();

	public int State
	{
		get
		{
			return this.m_State;
		}
		set
		{
			// The first assignment always runs, even for value 0, so the items start in a known
			// state; later assignments of the current value do nothing.
			if (!this.m_Initialized || this.m_State != value)
			{
				for (int i = 0; i < this.m_Items.Count; i++)
				{
					if (this.m_Items[i] != null)
					{
						this.m_Items[i].SetActive(false);
					}
				}
				// The upper bound is Count, not Count - 1: with 3 items, 5 clamps to 3 and every
				// item stays hidden.
				value = Mathf.Clamp(value, 0, this.m_Items.Count);
				if (this.m_Items.Count > value && this.m_Items[value] != null)
				{
					this.m_Items[value].SetActive(true);
				}
				this.m_State = value;
				this.m_Initialized = true;
			}
		}
	}

	public Text ActiveText
	{
		get
		{
			return this.m_Items[this.m_State].GetComponent<Text>();
		}
	}

	public GameObject ActiveObject
	{
		get
		{
			return this.m_Items[this.m_State];
		}
	}

	public SpriteRenderer ActiveSpriteRenderer
	{
		get
		{
			if (!this.m_SrDic.ContainsKey(this.m_Items[this.m_State]))
			{
				this.m_SrDic.Add(this.m_Items[this.m_State], this.m_Items[this.m_State].GetComponent<SpriteRenderer>());
			}
			return this.m_SrDic[this.m_Items[this.m_State]];
		}
	}

	public void ToggleState()
	{
		this.State = (this.State + 1) % this.m_Items.Count;
	}
}
