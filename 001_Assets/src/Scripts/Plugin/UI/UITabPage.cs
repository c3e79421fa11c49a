using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITabPage : MonoBehaviour
{
	public List<UITabButton> m_Buttons;

	public int m_DefaultTabIndex;

	private UITabButton m_SelectedButton;

	private int m_SelectedIndex = -1;

	public UnityEvent OnTabChanged;

	private void Awake()
	{
		for (int i = 0; i < this.m_Buttons.Count; i++)
		{
			this.m_Buttons[i].Initialize(this);
		}
	}

	private void OnEnable()
	{
		this.UpdateSelectionState();
	}

	public void UpdateSelectionState()
	{
		bool flag = this.m_Buttons.Count > 0;
		if (flag)
		{
			this.m_SelectedIndex = this.FindActiveTabIndex(this.m_SelectedIndex);
			bool flag2 = this.m_SelectedIndex != -1;
			if (flag2)
			{
				this.m_SelectedButton = this.m_Buttons[this.m_SelectedIndex];
			}
			else
			{
				this.m_SelectedButton = null;
			}
			bool flag3 = this.m_SelectedButton == null;
			if (flag3)
			{
				this.m_SelectedButton = this.m_Buttons[this.m_DefaultTabIndex];
				this.m_SelectedIndex = this.m_DefaultTabIndex;
				this.OnTabChanged.Invoke();
			}
			bool flag4 = UILobby.Current != null;
			if (flag4)
			{
				UILobby.Current.TweenManager.PushDisableTweening(true);
			}
			for (int i = 0; i < this.m_Buttons.Count; i++)
			{
				UITabButton uITabButton = this.m_Buttons[i];
				bool flag5 = this.m_SelectedButton != uITabButton;
				if (flag5)
				{
					uITabButton.Select(false);
				}
			}
			this.m_SelectedButton.Select(true);
			bool flag6 = UILobby.Current != null;
			if (flag6)
			{
				UILobby.Current.TweenManager.PopDisableTweening();
			}
		}
	}

	private void DoTabSelect()
	{
		for (int i = 0; i < this.m_Buttons.Count; i++)
		{
			UITabButton uITabButton = this.m_Buttons[i];
			bool flag = this.m_SelectedButton != uITabButton;
			if (flag)
			{
				uITabButton.Select(false);
			}
		}
		this.m_SelectedButton.Select(true);
		this.OnTabChanged.Invoke();
	}

	private int FindActiveTabIndex(int idx)
	{
		while (idx >= 0 && idx < this.m_Buttons.Count && !this.m_Buttons[idx].gameObject.activeSelf)
		{
			idx++;
		}
		bool flag = idx >= 0 && idx < this.m_Buttons.Count;
		int result;
		if (flag)
		{
			result = idx;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	public void AddTab(UITabButton button)
	{
		button.Initialize(this);
		bool flag = button.m_TabContent != null;
		if (flag)
		{
			button.m_TabContent.gameObject.SetActive(false);
		}
		this.m_Buttons.Add(button);
	}

	public void OnTabButtonClicked(UITabButton button)
	{
		bool flag = this.m_SelectedButton != button;
		if (flag)
		{
			this.m_SelectedButton = button;
			this.m_SelectedIndex = this.m_Buttons.IndexOf(button);
			this.DoTabSelect();
		}
	}

	public void SetSelectedTabIndex(int idx)
	{
		idx = this.FindActiveTabIndex(idx);
		bool flag = this.m_SelectedIndex != idx;
		if (flag)
		{
			this.m_SelectedIndex = idx;
			this.UpdateSelectionState();
			this.OnTabChanged.Invoke();
		}
	}

	public int GetSelectedTabIndex()
	{
		return this.m_SelectedIndex;
	}

	public void Reset()
	{
		this.m_SelectedIndex = -1;
	}

	public void HideSelected()
	{
		this.m_SelectedButton.Select(false);
		this.Reset();
	}
}
