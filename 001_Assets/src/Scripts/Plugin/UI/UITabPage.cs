/*
 * Keeps one of a group of tab buttons selected. Buttons report clicks through OnTabButtonClicked,
 * which switches tabs with animation and raises OnTabChanged. UpdateSelectionState runs on enable
 * or after SetSelectedTabIndex. It resolves the stored index to an active button, falls back to
 * the default tab, and applies all the states with tweening suspended.
 */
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

	/// <summary>
	/// -1 means no tab has been chosen yet; UpdateSelectionState then falls back to
	/// m_DefaultTabIndex.
	/// </summary>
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
		if (this.m_Buttons.Count > 0)
		{
			this.m_SelectedIndex = this.FindActiveTabIndex(this.m_SelectedIndex);
			if (this.m_SelectedIndex != -1)
			{
				this.m_SelectedButton = this.m_Buttons[this.m_SelectedIndex];
			}
			else
			{
				this.m_SelectedButton = null;
			}
			if (this.m_SelectedButton == null)
			{
				this.m_SelectedButton = this.m_Buttons[this.m_DefaultTabIndex];
				this.m_SelectedIndex = this.m_DefaultTabIndex;
				this.OnTabChanged.Invoke();
			}
			// Suspending tweening makes each Select below finish its fades at once, so the page
			// appears in its final state without animating.
			if (UILobby.Current != null)
			{
				UILobby.Current.TweenManager.PushDisableTweening(true);
			}
			for (int i = 0; i < this.m_Buttons.Count; i++)
			{
				UITabButton uITabButton = this.m_Buttons[i];
				if (this.m_SelectedButton != uITabButton)
				{
					uITabButton.Select(false);
				}
			}
			this.m_SelectedButton.Select(true);
			if (UILobby.Current != null)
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
			if (this.m_SelectedButton != uITabButton)
			{
				uITabButton.Select(false);
			}
		}
		this.m_SelectedButton.Select(true);
		this.OnTabChanged.Invoke();
	}

	/// <summary>
	/// Skips forward over inactive buttons: with buttons 1 and 2 inactive, index 1 becomes 3. If no
	/// active button follows, or idx is -1, the result is -1.
	/// </summary>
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
		// The content starts hidden, and the new button is not selected until a later selection
		// update or click.
		if (button.m_TabContent != null)
		{
			button.m_TabContent.gameObject.SetActive(false);
		}
		this.m_Buttons.Add(button);
	}

	public void OnTabButtonClicked(UITabButton button)
	{
		if (this.m_SelectedButton != button)
		{
			this.m_SelectedButton = button;
			this.m_SelectedIndex = this.m_Buttons.IndexOf(button);
			this.DoTabSelect();
		}
	}

	public void SetSelectedTabIndex(int idx)
	{
		idx = this.FindActiveTabIndex(idx);
		if (this.m_SelectedIndex != idx)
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
