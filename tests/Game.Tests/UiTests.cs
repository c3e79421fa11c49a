/*
 * Builds a page selector by hand and clicks its Next button through UIInput, first while the
 * button's object is inactive and then while it is active. Each time it checks the page text, the
 * change event count and the Previous button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Clicks as the player's `click NAME` sends them (UIInput.Click) on a first-commit panel: the page selector's
// buttons, wired to its handlers in its Awake.
public class UiTests
{
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void ClickingNextTurnsThePageOnlyWhileTheButtonIsActive()
	{
		PlayerLoopHost.Reset();
		var root = new GameObject("PageSelector");
		// Inactive while the text and buttons are assigned, so the handlers that Awake wires up
		// find them once the object is activated below.
		root.SetActive(false);
		var selector = root.AddComponent<UIPageSelector>();
		selector.m_CurPageText = Child<Text>(root, "PageText");
		selector.m_PrevButton = Child<Button>(root, "Prev");
		selector.m_NextButton = Child<Button>(root, "Next");
		root.SetActive(true);
		int changes = 0;
		selector.OnPageChanged.AddListener(() => changes++);
		selector.SetPageNum(1, 3);

		selector.m_NextButton.gameObject.SetActive(false);
		UIInput.Click(selector.m_NextButton.gameObject);
		Assert.Equal("1/3", selector.m_CurPageText.text);
		Assert.Equal(0, changes);

		selector.m_NextButton.gameObject.SetActive(true);
		UIInput.Click(selector.m_NextButton.gameObject);
		Assert.Equal("2/3", selector.m_CurPageText.text);
		Assert.Equal(1, changes);
		Assert.True(selector.m_PrevButton.interactable);
	}
}
