using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The union (clan) jobs from the player's lobby: the lobby's UnionButton opens the union system page through
// JumpModuleManager (search, recommendations, join, create) or the union's own page (home, members, notice),
// against the game server stand-in answering from a --data folder.
[Collection("UILobby.Current")]
public class UnionTests : IDisposable
{
	/// <summary>
	/// xUnit disposes the class after each test. Resetting the loop and stopping the server keeps
	/// the next test from inheriting frames, objects or a running server.
	/// </summary>
	public void Dispose()
	{
		PlayerLoopHost.Reset();
		GameServer.Server.Stop();
	}

	// The data folder the stand-in answers from (read at each request).
	internal static string DataDir;

	// How many requests the stand-in had taken before the boot (its log spans the test run).
	static int s_Booted;

	// The requests the stand-in took since the boot.
	internal static string[] ReceivedSinceBoot()
	{
		// The server's log spans the whole test run, so requests from earlier tests are skipped by
		// count.
		return GameServer.ReceivedMessages.All.Skip(s_Booted).ToArray();
	}

	// The player booted to its lobby (logged in at boot, as a device that logged in before) against a stand-in
	// answering from the player's own data and the given files (name, json, ...); returns the server's URL.
	internal static string Boot(params string[] files)
	{
		// A fresh folder for each boot, so no test reads another's answers.
		string dir = DataDir = Path.Combine(Path.GetTempPath(), "uniontests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		// The shipped data files are copied first; the given files are written after them and
		// replace any file of the same name.
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
			File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
		// Files come as name/json pairs; a trailing name with no json is ignored.
		for (int i = 0; i + 1 < files.Length; i += 2)
			File.WriteAllText(Path.Combine(dir, files[i] + ".json"), files[i + 1]);
		// Counted before the server starts, so every request of this boot falls after the mark.
		s_Booted = GameServer.ReceivedMessages.All.Count;
		string server = GameServer.Server.Start(0, dir);
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		OfflineManager.Inst.IsHistoryLogined = true;
		OfflineManager.Inst.LastLoginIsFB = false;
		UnityPlayer.Scenes.Register(server);
		PlayerLoopHost.LoadScene(UnityPlayer.Scenes.Intro);
		// The account name "Tourist" on screen marks the lobby as reached after the boot's login.
		Until("m_AccountName \"Tourist\"");
		return server;
	}

	// Runs the player's commands, then frames until the screen shows the given words; returns the screen.
	internal static string Until(string words, params string[] commands)
	{
		foreach (string command in commands)
		{
			UnityPlayer.Commands.Run(command);
			// One frame after each command lets it take effect before the next command runs.
			PlayerLoopHost.Step(1f / 30f);
		}
		Stopwatch clock = Stopwatch.StartNew();
		string screen = UnityPlayer.Commands.Show();
		while (!screen.Contains(words))
		{
			// Waits up to 20 seconds of wall time; on failure the message carries the last screen.
			Assert.True(clock.ElapsedMilliseconds < 20000, "not shown: " + words + "\n" + screen);
			// The short sleep gives the server's thread time to answer between frames.
			Thread.Sleep(5);
			PlayerLoopHost.Step(1f / 30f);
			screen = UnityPlayer.Commands.Show();
		}
		return screen;
	}

	// Whether the stand-in took a request of that class whose JSON holds the words.
	static bool Received(string request, string words)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Polls for up to 5 seconds and returns false rather than failing, so the caller's own
		// assert reports the request.
		while (clock.ElapsedMilliseconds < 5000)
		{
			// The space after the class name keeps a longer class name with the same prefix from
			// matching.
			if (ReceivedSinceBoot().Any(m => m.StartsWith(request + " ") && m.Contains(words))) return true;
			Thread.Sleep(5);
			PlayerLoopHost.Step(1f / 30f);
		}
		return false;
	}

	// The player booted in union 3003 ("Mambas", where the player is an officer), with the given answers too, and
	// the union's own page opened from the lobby.
	static void OpenMyUnion(params string[] answers)
	{
		Boot(new[] { "HttpResponsePlayerInfo", Player(3003),
			"HttpResponsePlayerUnionInfo", "{\"unionPublicinfo\":" + Union(3003, "Mambas", "Be kind", 2) + ",\"curUnionJob\":1}" }.Concat(answers).ToArray());
		// The union's name on its home page shows that the button opened the union's own page.
		Until("MyUnionHomeUI/m_UnionNameText \"Mambas\"", "click m_UnionButton");
	}

	static string Union(int id, string name, string notice, int members)
	{
		// Every union here has grade 1, icon "1" and an empty member list; only the id, name,
		// notice and member count vary.
		return "{\"id\":" + id + ",\"name\":\"" + name + "\",\"grade\":1,\"members\":" + members + ",\"notice\":\"" + notice + "\",\"icon\":\"1\",\"membersInfo\":[]}";
	}

	// The player's own player info answer with the diamonds a union costs, in the given union.
	internal static string Player(int unionID)
	{
		string info = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "HttpResponsePlayerInfo.json"));
		// Both replacements need the shipped file's exact text, including the space after each
		// colon. If that text differs, Replace changes nothing and the player keeps the file's
		// values.
		return info.Replace("\"diamonds\": 20", "\"diamonds\": 500").Replace("\"curUnionID\": 0", "\"curUnionID\": " + unionID);
	}

	[Fact]
	public void UnionButtonListsRecommendedUnionsAndASearchedOneJoins()
	{
		Boot("HttpResponseUnionItemList", "{\"unionItemList\":[{\"unionInfo\":" + Union(3001, "Vipers", "We hunt at dusk", 12) + "}]}",
			"HttpResponseSearchUnion", "{\"searchUnionInfo\":[{\"unionInfo\":" + Union(3002, "Cobras", "Join us", 7) + "}]}");

		string screen = Until("m_UnionName \"Vipers\"", "click m_UnionButton");
		// The 12 comes from the answer; the 50 does not.
		Assert.Contains("SearchUnionUI/m_Content/UnionItem(Clone)/m_MemberNum \"12/50\"", screen);

		Until("UnionSearchResultUI(Clone)/m_Container/UnionItem(Clone)/m_UnionName \"Cobras\"", "type m_SearchUnionName Cobras", "click SearchButton");
		Until("\"Tips pass join union: Cobras\"", "click UnionSearchResultUI(Clone)/m_Container/UnionItem(Clone)/m_JoinUnionBtn");
		// "Jion" is the request class's own spelling.
		Assert.True(Received("HttpRequestJionUnion", "3002"));
	}

	[Fact]
	public void CreatingAUnionRefusesAnEmptyNameThenOpensTheUnionHome()
	{
		Boot("HttpResponsePlayerInfo", Player(0),
			"HttpResponsePlayerUnionInfo", "{\"unionPublicinfo\":" + Union(3003, "Mambas", "Be kind", 2) + ",\"curUnionJob\":1,\"curUnionRank\":4}");
		Until("m_CreateUnionBtn", "click m_UnionButton", "click CreateTab");

		// Counted on the whole log before the click, so only a request sent by the empty-name
		// click would change it.
		int creates = GameServer.ReceivedMessages.All.Count(m => m.StartsWith("HttpRequestCreateUnion "));
		Until("\"Tips invalid name\"", "click m_CreateUnionBtn");
		Assert.Null(UILobby.Current.CurrentPage().GetComponent<UnionUI>());
		// The empty name is refused before any request is sent.
		Assert.Equal(creates, GameServer.ReceivedMessages.All.Count(m => m.StartsWith("HttpRequestCreateUnion ")));

		string screen = Until("MyUnionHomeUI/m_UnionNameText \"Mambas\"", "type m_UnionNameField Pythons", "click m_CreateUnionBtn");
		Assert.Contains("\"Tips create union success\"", screen);
		Assert.Contains("MyUnionHomeUI/m_UnionNoticeText \"Be kind\"", screen);
		// The rank shown is curUnionRank from the union info answer.
		Assert.Contains("MyUnionHomeUI/m_UnionRankText \"4\"", screen);
		Assert.True(Received("HttpRequestCreateUnion", "Pythons"));
	}

	[Fact]
	public void UnionMembersTabCountsTheMembersOnlineAndTheNoticeAndIconAreChanged()
	{
		OpenMyUnion("HttpResponseUnionMembersList", "{\"onlineMembers\":1,\"unionMembersList\":[{\"player\":{\"roleID\":1000002},\"curUnionJob\":1},{\"player\":{\"roleID\":1000003},\"curUnionJob\":5}]}");

		// One member of two is online, as the answer's onlineMembers gives.
		string screen = Until("UnionMembersPage/m_MembersNum \"1/2\"", "click MembersTab");
		// Splitting on the row's admin button path gives one more piece than it has matches: two
		// members give three pieces, so two buttons.
		Assert.Equal(2, screen.Split(new[] { "m_MemberItemTemp(Clone)/m_AdminBtn" }, StringSplitOptions.None).Length - 1);

		Until("ChangeUnionNoticeUI(Clone)/m_UnionNoticeField", "click HomeTab", "click m_ChangeUnionNoticeBtn", "type m_UnionNoticeField Hello");
		// OK is clicked without waiting on screen; Received polls the log, stepping frames until
		// the request appears.
		UnityPlayer.Commands.Run("click OKButton");
		Assert.True(Received("HttpRequestChangeUnionNotice", "Hello"));

		Until("ChangeUnionIconUI(Clone)/Icon2/Toggle", "click m_ChangeUnionIconBtn");
		Until("ChangeUnionIconUI(Clone)/Icon2/Toggle [toggle on]", "click ChangeUnionIconUI(Clone)/Icon2/Toggle");
		UnityPlayer.Commands.Run("click HomeIconButton");
		// The icon is sent as the string "2", with quotes, not as a number.
		Assert.True(Received("HttpRequestChangeUnionIcon", "\"2\""));
	}

	// The union page's honour tab: its binding (UnionUI_UnionHonour) asks for the union's honours and lists one
	// row per rank answered, each showing its rank and sessions (UnionUI_UnionHonourItem).
	[Fact]
	public void UnionHonourTabShowsEachRankAndSessionsAnswered()
	{
		// This answer file bears the request's class name, not a response class.
		OpenMyUnion("HttpRequestUnionHonour", "{\"rank\":[1,3],\"session\":[5,6]}");

		// Waits for the last session shown, then checks the rows shown before it.
		string screen = Until("HonourItem(Clone)/m_Sessions \"6\"", "click HonourTab");
		foreach (string words in new[] { "m_Rank \"1\"", "m_Sessions \"5\"", "m_Rank \"3\"" })
			Assert.Contains("HonourItem(Clone)/" + words, screen);
	}

	// The piece donation tab lists the members' piece requests; donating to one sends the donation.
	[Fact]
	public void UnionDonateTabListsPieceRequestsAndADonationIsSent()
	{
		OpenMyUnion("HttpResponseUnionPieceDonateList", "{\"unionDonatePieceList\":[{\"pieceDonateId\":7,\"player\":{\"roleID\":1000003,\"name\":\"Viper\"},\"pieceID\":101,\"canDonate\":5,\"totalPieces\":10,\"getPieces\":3}]}");

		string screen = Until("m_DonateItemTemp(Clone)/m_PiecePro \"3/10\"", "click DonateTab");
		Assert.Contains("m_DonateItemTemp(Clone)/m_AccountName \"Viper\"", screen);
		UnityPlayer.Commands.Run("click m_DonateItemTemp(Clone)/m_DonateBtn/DonateButton");
		Assert.True(Received("HttpRequestUnionPieceDonate", "\"donatePieceID\":7"));
	}

	// The news tab lists the union's news, each in the words of its type.
	[Fact]
	public void UnionNewsTabShowsTheNewsInTheirTypesWords()
	{
		OpenMyUnion("HttpResponseUnionNews", "{\"unionNews\":[{\"playerInfo\":{\"roleID\":1000003,\"name\":\"Viper\"},\"type\":2,\"time\":1700000000}]}");

		// A news item of type 2 is worded with UnionNewsQuitUnion.
		string screen = Until("NewsItem2(Clone)/m_News \"" + string.Format(Localization.UnionNewsQuitUnion, "Viper") + "\"", "click NewsTab");
		Assert.Contains("NewsItem2(Clone)/m_AccountName \"Viper\"", screen);
		Assert.Contains("NewsItem2(Clone)/m_FlowerButton/Button [button]", screen);
	}
}
