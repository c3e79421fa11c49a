using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The lobby's page stack as the game joins it: UILobby pops and goes back through its UIPopup/UIPage
// stack, entering and exiting the panels' UIEventListeners.
[Collection("UILobby.Current")]
public class UiClassesTests
{
	/// <summary>
	/// Each test builds its own lobby. The tests share UILobby.Current, so their common collection
	/// keeps them from running in parallel.
	/// </summary>
	internal static void MakeLobby()
	{
		var lobby = new GameObject("UILobby");
		lobby.AddComponent<UITweenManager>();
		lobby.AddComponent<UILobby>();
	}

	// UI objects, as in a prefab: a RectTransform each.
	internal static GameObject UIObject(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go;
	}

	/// <summary>
	/// Parenting with worldPositionStays false keeps the child's local values as made rather than
	/// adjusting them to the parent.
	/// </summary>
	internal static T Child<T>(GameObject parent, string name) where T : Component
	{
		var go = UIObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void PopupIsEnteredThroughTheLobbyAndExitedOnGoBack()
	{
		MakeLobby();
		// A popup "prefab" holding the lucky-dex panel: its tab page opens on tab 1, and entering the
		// panel (LuckyDexUI.OnEnterUI) turns it to tab 0.
		var prefab = UIObject("LuckyDexPopup");
		// Kept inactive, as a prefab is, so the panel wakes only when the lobby pops it.
		prefab.SetActive(false);
		prefab.AddComponent<UIPopup>();
		var dex = prefab.AddComponent<LuckyDexUI>();
		var tabs = prefab.AddComponent<UITabPage>();
		tabs.OnTabChanged = new UnityEvent();
		tabs.m_Buttons = new List<UITabButton> { Child<UITabButton>(prefab, "Tab0"), Child<UITabButton>(prefab, "Tab1") };
		// Opening on tab 1 lets the assert below see OnEnterUI turn it to 0. With a default of 0,
		// the check would pass even if entering did nothing.
		tabs.m_DefaultTabIndex = 1;
		dex.m_UITabPage = tabs;

		UILobby.Current.Popup(prefab.GetComponent<UIPopup>());

		UIPopup shown = UILobby.Current.CurrentPopup();
		Assert.NotNull(shown);
		Assert.True(shown.gameObject.activeSelf);
		Assert.Equal(0, shown.GetComponent<UITabPage>().GetSelectedTabIndex());

		bool exited = false;
		// The callback runs once, on the close that GoBack makes.
		shown.OnCloseOnce = delegate { exited = true; };
		shown.GoBack();

		Assert.True(exited);
		Assert.False(shown.gameObject.activeSelf);
		Assert.Null(UILobby.Current.CurrentPopup());
	}

	// A page made anew for each visit (not reusable) under a popup: going home gives it back to its pool once, so
	// the next two visits of it are two instances.
	[Fact]
	public void PageUnderAPopupGoesBackToItsPoolOnceOnGoHome()
	{
		MakeLobby();
		var page = UIObject("OwnSpacePage");
		page.SetActive(false);
		// A page that is not reusable is made anew for each visit, so two later visits give two
		// instances.
		page.AddComponent<UIPage>().m_Reusable = false;
		var other = UIObject("RanksPage");
		other.SetActive(false);
		other.AddComponent<UIPage>();
		var popup = UIObject("DetailPopup");
		popup.SetActive(false);
		popup.AddComponent<UIPopup>();

		UILobby.Current.GoToPage(page.GetComponent<UIPage>());
		UILobby.Current.Popup(popup.GetComponent<UIPopup>());
		UILobby.Current.GoHome();

		UILobby.Current.GoToPage(page.GetComponent<UIPage>());
		UIPage first = UILobby.Current.CurrentPage();
		UILobby.Current.GoToPage(other.GetComponent<UIPage>());
		UILobby.Current.GoToPage(page.GetComponent<UIPage>());
		// The second visit gives a new instance, so going home returned the first one to its pool.
		Assert.NotSame(first, UILobby.Current.CurrentPage());
	}
}
