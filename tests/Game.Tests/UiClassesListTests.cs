/*
 * Builds a mess award page by hand, enters it through the lobby, and checks its batching list one
 * frame later. The list should hold one row per award in the mess info response. Each row shows
 * its rounds, its box's opened state and its condition text. The box table, the mess info and the
 * condition wording are static state, set before the page is entered, so the page can read them as
 * it fills.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A list panel as the game joins it: entered through the lobby, it fills its UIBlockBatching list from a
// response's items, one instance of its item template per item.
[Collection("UILobby.Current")]
public class UiClassesListTests
{
	[Fact]
	public void AwardPageListsTheAwardsOfTheMessInfoResponse()
	{
		UiClassesTests.MakeLobby();
		LocalResources.BoxTable = new IdBasedList<BoxInfo> { new BoxInfo { Id = 7, Name = "Gold box", Icon = "box_gold" } };
		LocalPlayerDatabase.MessInfo = new HttpResponseMessInfo
		{
			awards = new[]
			{
				new MessAwardInfo { boxID = 7, currentRound = 2, totalRound = 5, awardType = 1 },
				new MessAwardInfo { boxID = 7, currentRound = 5, totalRound = 5, awardType = 2 },
			}
		};

		var prefab = UiClassesTests.UIObject("MessAwardUI");
		// Kept inactive while its components and fields are set up, so that no Unity callback on
		// them runs before the references below are assigned.
		prefab.SetActive(false);
		prefab.AddComponent<UIPage>();
		var ui = prefab.AddComponent<MessAwardUI>();
		ui.m_Batching = UiClassesTests.Child<UIBlockBatching>(prefab, "Content");
		var item = UiClassesTests.Child<BoxAwardItem>(prefab, "AwardItem");
		item.m_BoxSprite = UiClassesTests.Child<BoxSprite>(item.gameObject, "Box");
		item.m_BoxSprite.m_Image = UiClassesTests.Child<Image>(item.m_BoxSprite.gameObject, "Image");
		item.m_Slider = UiClassesTests.Child<Slider>(item.gameObject, "Slider");
		item.m_ProgressValue = UiClassesTests.Child<Text>(item.gameObject, "Progress");
		// The popup an award's "go" button jumps to, which names the award's condition.
		var messRooms = new GameObject("MessRoomsUI");
		messRooms.SetActive(false);
		item.m_MessRoomsUI = messRooms.AddComponent<UIPopup>();
		messRooms.AddComponent<MessRoomsUI>();
		Localization.MessAwardCondition = "Play {0} rounds";
		ui.m_BoxAwardItemPrefab = item;

		UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
		PlayerLoopHost.Step(1f / 30f);

		var shown = UILobby.Current.CurrentPage().GetComponent<MessAwardUI>();
		List<GameObject> rows = shown.m_Batching.m_ActiveObjects;
		// The two awards give two rows, in the awards array's order. Row 0 is round 2 of 5 and row
		// 1 is round 5 of 5, so only row 1 shows the opened box. The condition's {0} is filled
		// with 5.
		Assert.Equal(2, rows.Count);
		Assert.Equal("2 / 5", rows[0].GetComponent<BoxAwardItem>().m_ProgressValue.text);
		Assert.Equal("5 / 5", rows[1].GetComponent<BoxAwardItem>().m_ProgressValue.text);
		Assert.False(rows[0].GetComponent<BoxAwardItem>().m_BoxSprite.m_Opened.activeSelf);
		Assert.True(rows[1].GetComponent<BoxAwardItem>().m_BoxSprite.m_Opened.activeSelf);
		Assert.Equal("Play 5 rounds", rows[1].GetComponent<BoxAwardItem>().m_ConditionText.text);
		Assert.Same(shown.m_Batching.transform, rows[0].transform.parent);
	}
}
