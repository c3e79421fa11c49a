using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Logging in and the account: the loading scene's update and login ways (LoadingUI on the game server stand-in,
// the player's scene set-up), the offline way and its encouraged login, the account settings' buttons in the
// lobby, and the local notifications a login registers. Answers with items come from a --data folder.
[Collection("UILobby.Current")]
public class AccountTests : IDisposable
{
	/// <summary>
	/// A folder of its own per test instance, so answer files never leak between tests; Dispose
	/// deletes it with everything in it.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "account-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Read once at construction, so Dispose can put back the static timeout that StartProgram and
	/// StartLobby raise to 600.
	/// </summary>
	readonly float m_HttpTimeout = GameHttpManager.m_Timeout;
	string m_Url;
	string m_UpdateUrl;
	/// <summary>
	/// Goes up each time the Loading scene is built, so a reload shows as a second start (2 after
	/// the first cancel).
	/// </summary>
	int m_LoadingStarts;

	public AccountTests()
	{
		Directory.CreateDirectory(m_Data);
		// the stored guide flags, one per row of GuideTable, as the player's --data folder gives them
		Answer("HttpResponseGetStorage.json", "{\"errorCode\":0,\"values\":[\"1\",\"1\",\"1\",\"1\"]}");
		PlayerLoopHost.Reset();
		PlayerPrefs.DeleteAll();
		// Bundles downloaded by an earlier test would still be on disk, and the update test could
		// then read its bundle's bytes without any download.
		string bundles = Path.Combine(Application.persistentDataPath, "AssetBundles");
		if (Directory.Exists(bundles))
		{
			Directory.Delete(bundles, true);
		}
		// Runs after PlayerPrefs are cleared, so the test begins like a first start on a clean
		// device.
		NewStart();
	}

	public void Dispose()
	{
		GameServer.Server.Stop();
		PlayerLoopHost.Reset();
		PlayerPrefs.DeleteAll();
		NewStart();
		// Restores the static timeout, which outlives this instance and would otherwise stay at
		// 600 for later tests.
		GameHttpManager.m_Timeout = m_HttpTimeout;
		Directory.Delete(m_Data, true);
	}

	// What a new start of the program begins without: the game's static state (PlayerPrefs stay).
	// Tests that log in begin with it too: an earlier test may have left the game offline (IsCloseNetWork).
	internal static void NewStart()
	{
		// The field is private, so it is reached by reflection. If it is renamed, GetField gives
		// null and this line throws NullReferenceException.
		typeof(OfflineManager).GetField("m_Inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(LocalPlayerDatabase).GetField("m_GuideValues", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameMessageRoute.Inst = null;
		GameHttpManager.Inst = null;
		ConfirmCtrl.Inst = null;
		LocalPlayerDatabase.LoginInfo = null;
		LocalPlayerDatabase.PlayerInfo = null;
		LocalPlayerDatabase.Settings = null;
		LocalPlayerDatabase.FbLogined = false;
	}

	void Answer(string file, string text)
	{
		File.WriteAllText(Path.Combine(m_Data, file), text);
	}

	static void RunUntil(Func<bool> done)
	{
		// The limit is 20 s of wall time, not game time. Each round adds 0.05 s of game time, so a
		// wait of many game seconds still fits.
		DateTime end = DateTime.UtcNow.AddSeconds(20);
		while (!done())
		{
			// Fails with "timed out" instead of hanging when the condition never comes true.
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(0.05f);
			Thread.Sleep(1);
		}
	}

	static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	// ---- the loading scene, as the player builds it ----

	void StartProgram()
	{
		// Scenes must be registered before LoadScene. Guide builds nothing, so reaching it only
		// changes the active scene's name.
		PlayerLoopHost.RegisterScene("Loading", BuildLoading);
		PlayerLoopHost.RegisterScene("Lobby", delegate
		{
			var lobby = new GameObject("UILobby");
			lobby.AddComponent<UITweenManager>();
			TipWithText(lobby.AddComponent<UILobby>());
		});
		PlayerLoopHost.RegisterScene("Guide", delegate { });
		// Dispose restores this static timeout.
		GameHttpManager.m_Timeout = 600f;
		PlayerLoopHost.LoadScene("Loading");
	}

	void BuildLoading()
	{
		m_LoadingStarts++;
		GameObject root = new GameObject("LoadingUI", typeof(RectTransform));
		TipWithText(root.AddComponent<UILobby>());
		// m_UpdateUrl stays null unless the test sets it, and only the update test does.
		root.AddComponent<AssetBundleUpdater>().m_UpdateURL = m_UpdateUrl;
		LoadingUI loading = root.AddComponent<LoadingUI>();
		loading.m_LoadingScene = "Loading";
		loading.m_LobbyScene = "Lobby";
		// Both URLs read m_Url at build time, so a test that changes m_Url before a reload sends
		// that reload to the new address.
		loading.m_ReleaseURL = m_Url;
		loading.m_AndroidDevelopURL = m_Url;
		loading.m_GuideId1 = 1;
		loading.m_GuideId2 = 3;

		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().m_ReloginScene = "Loading";
		new GameObject("GameNetManager").AddComponent<GameNetManager>();
		new GameObject("ConfirmCtrl").AddComponent<ConfirmCtrl>();
		MakeSettings();
	}

	static void MakeSettings()
	{
		GameSettings settings = new GameObject("GameSettings").AddComponent<GameSettings>();
		// GetFields() returns only public fields. Each DynamicTextAsset field gets the Resources
		// table named by its name minus the first two characters: a field m_Foo loads
		// "Tables/Foo".
		foreach (FieldInfo f in typeof(GameSettings).GetFields())
		{
			if (f.FieldType == typeof(DynamicTextAsset))
			{
				DynamicTextAsset table = new DynamicTextAsset();
				// A one-character field name makes Substring(2) throw ArgumentOutOfRangeException.
				// A two-character name loads "Tables/".
				table.m_Initial = Resources.Load<TextAsset>("Tables/" + f.Name.Substring(2));
				f.SetValue(settings, table);
			}
		}
	}

	// The tips box's item, as its prefab has it: a Text to show the tip.
	static void TipWithText(UILobby lobby)
	{
		// The tip template needs a Text child, because Tips() reads the tips box's Text
		// components.
		GameObject tip = UiClassesTests.UIObject("Tip");
		UiClassesTests.Child<Text>(tip, "Text");
		lobby.m_TipsBox.m_TipsItemTemplate = tip;
	}

	static UIMessageBox Box()
	{
		UIPopup popup = UILobby.Current != null ? UILobby.Current.CurrentPopup() : null;
		// Gives null when there is no lobby or popup, or when the popup is inactive. It also gives
		// null when the popup has no UIMessageBox.
		return popup != null && popup.gameObject.activeInHierarchy ? popup.GetComponent<UIMessageBox>() : null;
	}

	// ---- the lobby, logged in, for the account settings ----

	void StartLobby()
	{
		m_Url = GameServer.Server.Start(0, m_Data);
		// The logged-in state is set up directly, with no login request. Every field the settings
		// popup reads must be filled here.
		LocalPlayerDatabase.LoginInfo = new HttpResponseLogin();
		LocalPlayerDatabase.LoginInfo.roleID = 7;
		LocalPlayerDatabase.LoginInfo.accountName = "tester";
		LocalPlayerDatabase.PlayerInfo = new HttpResponsePlayerInfo();
		LocalPlayerDatabase.PlayerInfo.publicInfo = new PlayerPublicInfo();
		LocalPlayerDatabase.PlayerInfo.publicInfo.name = "tester";
		// OfflineManager.Inst here is the instance created after NewStart cleared the old one, so
		// a test that left the game offline has no effect.
		OfflineManager.Inst.IsOffline = false;
		UiClassesTests.MakeLobby();
		MakeSettings();
		GameSettings.Inst.ReLoadLocalResources();
		TipWithText(UILobby.Current);
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = m_Url;
		GameHttpManager.m_Timeout = 600f;
		// The same URL is used as both the route's name and its one server.
		GameMessageRoute.Initialize("<route name=\"" + m_Url + "\"><server url=\"" + m_Url + "\" ip=\"127.0.0.1\" /></route>");
	}

	static List<string> Tips()
	{
		var tips = new List<string>();
		// The false argument leaves out inactive Text objects, so only tips on show are listed.
		foreach (Text text in UILobby.Current.m_TipsBox.GetComponentsInChildren<Text>(false))
		{
			tips.Add(text.text);
		}
		return tips;
	}

	// The player's settings popup (its lobby's settings button pops it up), shown in this lobby.
	static GameObject Settings()
	{
		// Each call pops up a new settings popup. A test that calls it twice closes the first one
		// with GoBack.
		UILobby.Current.Popup(UnityPlayer.Scenes.SettingsPrefab());
		return UILobby.Current.CurrentPopup().gameObject;
	}

	// Clicks the active button of that name under root, as the player's click does.
	static void Click(GameObject root, string name)
	{
		// Includes root itself and only active objects. The first match by name is clicked, and
		// the click must report success.
		foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
		{
			if (t.name == name)
			{
				Assert.True(UIInput.Click(t.gameObject), name);
				return;
			}
		}
		Assert.Fail("no active " + name);
	}

	// 0. Update on loading: a new bundle in the stand-in's list is confirmed by its size, downloaded with
	// progress, and the login goes on; the next start, with nothing new, goes straight on; a cancel reloads.
	[Fact]
	public void UpdateOnLoadingConfirmsDownloadsAndGoesOnAndACancelReloads()
	{
		// The size 1048576 is 1024 × 1024 bytes, which is the 1f the confirm message is formatted
		// with.
		Answer("assetbundles.txt", "bundle ui.bundle 1048576 h1\n");
		Answer("ui.bundle", "bundle bytes");
		m_Url = GameServer.Server.Start(0, m_Data);
		m_UpdateUrl = m_Url;
		// Set before NewStart and kept through it, as a previous run would leave it. NewStart
		// keeps PlayerPrefs.
		OfflineManager.Inst.SetLocalLoginState();
		NewStart();
		StartProgram();

		RunUntil(() => Box() != null);
		Assert.Equal(string.Format(Localization.MsgBoxDownloadConfirm, 1f), Box().m_Message.text);
		// Refusing the download rebuilds the Loading scene. After one step the scene has been
		// built twice.
		UIInput.Click(Box().m_ButtonNo.gameObject);
		PlayerLoopHost.Step(0.05f);
		Assert.Equal(2, m_LoadingStarts);

		RunUntil(() => Box() != null);
		// Looked up after the reload, so this is the second start's LoadingUI and not the
		// destroyed first one.
		LoadingUI loading = UnityEngine.Object.FindObjectOfType<LoadingUI>();
		UIInput.Click(Box().m_ButtonYes.gameObject);
		RunUntil(() => loading.m_DownloadProgress.gameObject.activeSelf);
		Assert.Equal(Localization.DownloadComplete, loading.m_DownloadProgress.text);
		Assert.Equal("bundle bytes", File.ReadAllText(Path.Combine(Application.persistentDataPath, "AssetBundles", "ui.bundle")));
		RunUntil(() => Scene() == "Lobby");
		Assert.False(OfflineManager.Inst.IsOffline);

		PlayerLoopHost.LoadScene("Loading");
		// Waits for either outcome. The assert then shows the second start reached the lobby
		// without raising a confirm box.
		RunUntil(() => Scene() == "Lobby" || Box() != null);
		Assert.Equal("Lobby", Scene());
	}

	// 1. Log in: a tourist login is kept (PlayerPrefs); the next start logs in again with it, as the same role.
	[Fact]
	public void TouristLoginIsKeptAndTheNextStartLogsInAgainWithIt()
	{
		m_Url = GameServer.Server.Start(0, m_Data);
		OfflineManager.Inst.IsHistoryLogined = true; // in memory only, as OffLineLoginUI.LoginFromTourist sets it
		StartProgram();
		RunUntil(() => Scene() == "Lobby");
		// Kept so the second start can be compared with it.
		uint role = LocalPlayerDatabase.LoginInfo.roleID;
		Assert.False(OfflineManager.Inst.IsOffline);

		// Reset plus NewStart stand for a new start of the program. PlayerPrefs, where the tourist
		// login is kept, survive them.
		PlayerLoopHost.Reset();
		NewStart();
		StartProgram();
		RunUntil(() => Scene() == "Lobby");
		Assert.False(OfflineManager.Inst.IsOffline);
		Assert.False(OfflineManager.Inst.LastLoginIsFB);
		Assert.Equal(role, LocalPlayerDatabase.LoginInfo.roleID);
	}

	// 1. The Facebook way: the last login was Facebook's, but the sign-in stand-in is never signed in, so
	// LoadingUI falls back to the offline way (the kept data) rather than logging in as a tourist.
	[Fact]
	public void LastFacebookLoginFallsBackOfflineWhenNotSignedIn()
	{
		m_Url = GameServer.Server.Start(0, m_Data);
		// All three states are set before NewStart, the way a previous run would leave them.
		OfflineManager.Inst.SetLocalLoginState();
		OfflineManager.Inst.SetLastLoginFBstate(true);
		OfflineManager.Inst.SetNewPlayerGuideInfo();
		NewStart();
		StartProgram();
		RunUntil(() => Scene() == "Lobby");
		Assert.True(OfflineManager.Inst.IsOffline);
		Assert.Equal("Guest", LocalPlayerDatabase.PlayerInfo.publicInfo.name);
	}

	// 2. Offline: with the server unreachable the game reaches the lobby offline; the encouraged login's
	// button (OffLineLoginUI, shown for ConfirmType.OffLineLogin) tries again and logs in once it answers.
	[Fact]
	public void UnreachableServerGoesOfflineToTheLobbyAndTheLoginButtonTriesAgain()
	{
		string server = GameServer.Server.Start(0, m_Data);
		// Port 0 lets the system pick a free loopback port. The listener is stopped at once, so
		// m_Url names a port with nothing listening on it.
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		m_Url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		OfflineManager.Inst.SetNewPlayerGuideInfo();
		NewStart();
		StartProgram();
		RunUntil(() => Scene() == "Lobby");
		Assert.True(OfflineManager.Inst.IsOffline);
		Assert.Equal("Guest", LocalPlayerDatabase.PlayerInfo.publicInfo.name);

		// Built inactive, the way a prefab sits until ConfirmCtrl shows it.
		GameObject prefab = UiClassesTests.UIObject("OffLineLoginUI");
		prefab.SetActive(false);
		prefab.AddComponent<UIPopup>();
		prefab.AddComponent<OffLineLoginUI>();
		ConfirmCtrl.Inst.m_OffLineLogin_UI = prefab.GetComponent<UIPopup>();
		ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
		OffLineLoginUI login = UILobby.Current.CurrentPopup().GetComponent<OffLineLoginUI>();

		// Must be switched before the login, because the rebuilt Loading scene takes its URLs from
		// m_Url.
		m_Url = server;
		login.LoginFromTourist();
		// Two starts means the first offline start plus the reload the login button caused.
		RunUntil(() => m_LoadingStarts == 2 && Scene() == "Lobby");
		Assert.False(OfflineManager.Inst.IsOffline);
		Assert.NotEqual("Guest", LocalPlayerDatabase.PlayerInfo.publicInfo.name);
	}

	// 3. The settings' Facebook button: its login is cancelled by the sign-in stand-in (nothing changes); once
	// logged in by Facebook, its logout drops the Facebook state and logs in again through the loading scene.
	[Fact]
	public void FacebookButtonLoginIsCancelledAndLogoutLogsInAgain()
	{
		StartLobby();
		// Replaces the real Loading scene with a counter, so a relogin is only counted and builds
		// nothing.
		PlayerLoopHost.RegisterScene("Loading", delegate { m_LoadingStarts++; });
		GameHttpManager.Inst.m_ReloginScene = "Loading";
		OfflineManager.Inst.SetLastLoginFBstate(true);
		GameObject settings = Settings();

		Click(settings, "m_LoginTxt");
		PlayerLoopHost.Step(0.05f);
		// A cancelled login leads to no reload and leaves the Facebook state alone.
		Assert.Equal(0, m_LoadingStarts);
		Assert.True(OfflineManager.Inst.LastLoginIsFB);

		UILobby.Current.GoBack();
		// Set before the popup is reopened, since the popup picks login or logout when it is
		// built.
		LocalPlayerDatabase.FbLogined = true;
		settings = Settings();
		Assert.False(settings.transform.Find("FacebookLoginButton/m_LoginTxt").gameObject.activeSelf);
		Click(settings, "m_LoginOutTxt");
		PlayerLoopHost.Step(0.05f);
		Assert.Equal(1, m_LoadingStarts);
		Assert.False(OfflineManager.Inst.LastLoginIsFB);
		Assert.True(OfflineManager.Inst.IsHistoryLogined);
	}

	// 3. Change password (settings → account → change password): the phone's auth code is asked for, a short
	// password or a code of the wrong length is refused, then the new password is sent and the popup closes.
	[Fact]
	public void ChangePasswordSendsTheAuthCodeRefusesBadFieldsThenChangesIt()
	{
		StartLobby();
		LocalPlayerDatabase.PlayerInfo.phone = "13800000000";
		Click(Settings(), "AccountButton");
		Click(UILobby.Current.CurrentPage().gameObject, "ChangePasswordButton");
		GameObject popup = UILobby.Current.CurrentPopup().gameObject;
		ChangePasswordUI ui = popup.GetComponent<ChangePasswordUI>();

		Click(popup, "m_AuthCodeButton");
		RunUntil(() => Tips().Contains(Localization.TipsPhoneAuthCodeSent));
		// The auth-code button stays disabled after sending, which blocks a second request.
		Assert.False(ui.m_AuthCodeButton.interactable);

		// The empty password is refused even with a 4-digit code. A 2-digit code is refused even
		// with a valid password.
		UIInput.Type(ui.m_NewPassword.gameObject, "");
		UIInput.Type(ui.m_PhoneAuthCode.gameObject, "1234");
		Click(popup, "ConfirmButton");
		Assert.Contains(Localization.TipsInvalidPassword, Tips());
		UIInput.Type(ui.m_NewPassword.gameObject, "secret1");
		UIInput.Type(ui.m_PhoneAuthCode.gameObject, "12");
		Click(popup, "ConfirmButton");
		Assert.Contains(Localization.TipsInvalidPhoneAuthCode, Tips());

		UIInput.Type(ui.m_PhoneAuthCode.gameObject, "1234");
		Click(popup, "ConfirmButton");
		RunUntil(() => Tips().Contains(Localization.TipsPasswordChanged));
		Assert.Null(UILobby.Current.CurrentPopup());
	}

	// 3. The settings' account-safety button: shown when the settings say so, it goes to the account page's
	// safety tab.
	[Fact]
	public void AccountSafeButtonOpensTheAccountSafetyTab()
	{
		StartLobby();
		LocalPlayerDatabase.Settings = new HttpResponseSettings();
		LocalPlayerDatabase.Settings.isShowAccountSafeBtn = true;
		GameObject settings = Settings();
		Assert.True(settings.transform.Find("AccountSafeBtn").gameObject.activeSelf);

		Click(settings, "AccountSafeBtn");
		PlayerLoopHost.Step(0.05f);
		AccountManageUI shown = UILobby.Current.CurrentPage().GetComponent<AccountManageUI>();
		Assert.NotNull(shown);
		Assert.Equal(1, shown.m_TabPage.GetSelectedTabIndex());
	}

	// 3. The settings' testing-phase panel: an empty tourist id is refused; another id is kept and the game
	// reloads to log in with it.
	[Fact]
	public void TestingPhasePanelKeepsTheTouristIdAndReloads()
	{
		StartLobby();
		PlayerLoopHost.RegisterScene(UnityPlayer.Scenes.Loading, delegate { m_LoadingStarts++; });
		GameObject settings = Settings();
		TestingPhasePanel panel = settings.GetComponentInChildren<TestingPhasePanel>();

		// A single space is refused the same as empty input.
		UIInput.Type(panel.m_InputField.gameObject, " ");
		Click(settings, "ChangeButton");
		Assert.Contains(Localization.InvalidInputTips, Tips());

		UIInput.Type(panel.m_InputField.gameObject, "tester-2");
		Click(settings, "ChangeButton");
		PlayerLoopHost.Advance(1f, 0.05f);
		Assert.Equal(1, m_LoadingStarts);
		Assert.Equal("tester-2", PlayerPrefs.GetString("TestingPhase"));
		Assert.Equal("tester-2", LocalPlayerDatabase.TestingPhaseTouristID);
	}

	// 3. The advice form (settings → advice): an empty advice is refused; an advice is sent, the field cleared,
	// a tip shown and the form closed.
	[Fact]
	public void AdviceIsSentAndAnEmptyOneRefused()
	{
		StartLobby();
		Click(Settings(), "AdviceButton");
		AdviceUI advice = UILobby.Current.CurrentPopup().GetComponent<AdviceUI>();

		// An advice of spaces only is refused as empty.
		UIInput.Type(advice.m_Advice.gameObject, "  ");
		Click(advice.gameObject, "m_AdviceButton");
		Assert.Contains(Localization.TipsAdviceEmpty, Tips());

		UIInput.Type(advice.m_Advice.gameObject, "more snakes");
		Click(advice.gameObject, "m_AdviceButton");
		RunUntil(() => Tips().Contains(Localization.TipsAdviceSent));
		Assert.Equal(string.Empty, advice.m_Advice.text);
		// A prefix check, since an instantiated object's name may carry "(Clone)". The settings
		// popup is on top again once the form closes.
		Assert.StartsWith("SettingsUI", UILobby.Current.CurrentPopup().name);
	}

	// 3. Reset sex and age, and rename: each request's answer (from --data) reaches the player's info.
	[Fact]
	public void ResetSexAgeAndRenameShowTheAnswers()
	{
		Answer("HttpResponseResetSexAge.json", "{\"errorCode\":0,\"sex\":2,\"age\":23}");
		Answer("HttpResponseResetAccountName.json", "{\"errorCode\":0,\"newAccountName\":\"newname\"}");
		Answer("HttpResponseChangeAccountNameInfo.json", "{\"errorCode\":0,\"freeCount\":1}");
		StartLobby();

		bool done = false;
		LocalPlayerDatabase.ChangeSexAndAge(2, 23, () => done = true);
		RunUntil(() => done);
		Assert.Equal(2, LocalPlayerDatabase.PlayerInfo.publicInfo.sex);
		Assert.Equal(23, LocalPlayerDatabase.PlayerInfo.publicInfo.age);

		ChangeAccountNameButton.SetOldPlayer();
		ChangeAccountNameButton button = UiClassesTests.Child<ChangeAccountNameButton>(UILobby.Current.gameObject, "ChangeAccountNameButton");
		// Turned off first, so the wait below shows that Show itself turned the red point on (the
		// answer's freeCount is 1).
		button.m_RedPoint.SetActive(false);
		button.Show();
		RunUntil(() => button.m_RedPoint.activeSelf);

		done = false;
		LocalPlayerDatabase.ChangeAccountName("newname", () => done = true);
		RunUntil(() => done);
		Assert.Equal("newname", LocalPlayerDatabase.PlayerInfo.publicInfo.name);
		Assert.Equal("newname", LocalPlayerDatabase.LoginInfo.accountName);
	}

	// 4. Local notifications: a login hands the settings' notifications to the device (logged by its stand-in).
	[Fact]
	public void LoginRegistersTheSettingsNotifications()
	{
		Answer("HttpResponseSettings.json", "{\"errorCode\":0,\"notifications\":[{\"id\":5,\"time\":\"2099.1.1 10:00::00\",\"repeatInteval\":0,\"title\":\"Snake\",\"message\":\"Come back\"}]}");
		m_Url = GameServer.Server.Start(0, m_Data);
		OfflineManager.Inst.SetLocalLoginState();
		NewStart();
		TextWriter console = Console.Out;
		var log = new StringWriter();
		// Console output is captured to read the notification log. The finally puts the old writer
		// back even when the wait times out.
		Console.SetOut(log);
		try
		{
			StartProgram();
			RunUntil(() => Scene() == "Lobby");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("LocalNotification 5 in ", log.ToString());
		Assert.Contains("Snake - Come back", log.ToString());
	}
}
