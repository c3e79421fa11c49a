// The lobby scene's settings popup and the account pages it leads to, its Esc key (GameShortcutKey)
// and its module button (ModuleButton): what the scene and the prefabs hold beside the game's
// components. tests/Game.Tests/AccountTests.cs and LobbyTests.cs use these same recipes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A prefab button's persistent onClick calling a method of the panel it sits in (the engine copies no
		// persistent listeners on Instantiate).
		public class ClickSendsUp : MonoBehaviour
		{
			public string m_Method;

			void Awake()
			{
				// This differs from a persistent call bound to one object: SendMessageUpwards
				// reaches every component with a method of that name, on this object and on each
				// parent above it.
				GetComponent<Button>().onClick.AddListener(delegate { SendMessageUpwards(m_Method); });
			}
		}

		// A prefab button's persistent onClick opening another prefab: a page (GoToPage) or a popup (Popup).
		public class ClickOpensPrefab : MonoBehaviour
		{
			public MonoBehaviour m_Open;

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate
				{
					if (m_Open is UIPage) UILobby.Current.GoToPage((UIPage)m_Open);
					else UILobby.Current.Popup((UIPopup)m_Open);
				});
			}
		}

		static partial void SettingsParts(GameLobbyUI lobby)
		{
			UIPopup settings = SettingsPrefab();
			GameObject home = lobby.GetComponent<UILobby>().m_Home.gameObject;
			GameObject button = Child(home, "SettingsButton", typeof(Button));
			button.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.Popup(settings); });
			lobby.gameObject.AddComponent<GameShortcutKey>().m_SettingsUI = settings;
			// The lobby's login-award button names its module; JumpModuleManager opens it.
			Child(home, "LoginAwardButton", typeof(Button), typeof(ModuleButton)).GetComponent<ModuleButton>().m_ModuleType = GameMessages.OpenModuleType.LoginAward;
		}

		// A hidden prefab root (its children built while it is hidden, as a prefab's are).
		static GameObject HiddenRoot(string name, params System.Type[] components)
		{
			GameObject go = UI(name);
			go.SetActive(false);
			foreach (System.Type t in components) go.AddComponent(t);
			return go;
		}

		static GameObject WordedButton(GameObject parent, string name, string words)
		{
			GameObject go = Child(parent, name, typeof(Button));
			if (words != null) Child(go, "Text", typeof(Text)).GetComponent<Text>().text = words;
			return go;
		}

		static void CallsOnClick(GameObject button, string method)
		{
			button.AddComponent<ClickSendsUp>().m_Method = method;
		}

		static void OpensOnClick(GameObject button, MonoBehaviour prefab)
		{
			button.AddComponent<ClickOpensPrefab>().m_Open = prefab;
		}

		// The settings popup: the Facebook login/logout button, the account and account-safety buttons, the
		// testing-phase tourist id, and the advice form's button.
		public static UIPopup SettingsPrefab()
		{
			GameObject popup = HiddenRoot("SettingsUI", typeof(UIPopup));
			FacebookButton(popup);
			AccountManageUI account = AccountManagePrefab();
			OpensOnClick(WordedButton(popup, "AccountButton", "Account"), account.GetComponent<UIPage>());
			AccountSafeButton(popup, account);
			TestingPhase(popup);
			OpensOnClick(WordedButton(popup, "AdviceButton", "Advice"), AdvicePrefab());
			return popup.GetComponent<UIPopup>();
		}

		// Its two words are its two buttons: log in while logged out, log out while logged in.
		public static FacebookLoginButton FacebookButton(GameObject parent)
		{
			FacebookLoginButton facebook = Child(parent, "FacebookLoginButton", typeof(FacebookLoginButton)).GetComponent<FacebookLoginButton>();
			facebook.m_LoginTxt.text = "Facebook login";
			facebook.m_LoginTxt.gameObject.AddComponent<Button>();
			CallsOnClick(facebook.m_LoginTxt.gameObject, "OnFacebookLogin");
			facebook.m_LoginOutTxt.text = "Facebook logout";
			facebook.m_LoginOutTxt.gameObject.AddComponent<Button>();
			CallsOnClick(facebook.m_LoginOutTxt.gameObject, "OnFacebookLogout");
			return facebook;
		}

		public static AccountSafeBtn AccountSafeButton(GameObject parent, AccountManageUI account)
		{
			GameObject button = WordedButton(parent, "AccountSafeBtn", "Account safety");
			AccountSafeBtn safe = button.AddComponent<AccountSafeBtn>();
			safe.m_preAccountManager = account;
			CallsOnClick(button, "OnClickAccountSafeBtn");
			return safe;
		}

		// The account page: tab 0 the account (its change-password button), tab 1 the account's safety.
		public static AccountManageUI AccountManagePrefab()
		{
			GameObject page = HiddenRoot("AccountManageUI", typeof(UIPage), typeof(AccountManageUI));
			AccountManageUI account = page.GetComponent<AccountManageUI>();
			account.m_TabPage.OnTabChanged = new UnityEngine.Events.UnityEvent();
			account.m_TabPage.m_Buttons = new List<UITabButton>();
			foreach (string tab in new string[] { "Account", "Safety" })
			{
				UITabButton button = Child(page, "Tab" + tab, typeof(UITabButton)).GetComponent<UITabButton>();
				Child(button.gameObject, "Text", typeof(Text)).GetComponent<Text>().text = tab;
				button.m_TabContent = Child(page, tab);
				account.m_TabPage.m_Buttons.Add(button);
			}
			OpensOnClick(WordedButton(account.m_TabPage.m_Buttons[0].m_TabContent, "ChangePasswordButton", "Change password"), ChangePasswordPrefab());
			return account;
		}

		public static UIPopup ChangePasswordPrefab()
		{
			GameObject popup = HiddenRoot("ChangePasswordUI", typeof(UIPopup), typeof(ChangePasswordUI));
			ChangePasswordUI ui = popup.GetComponent<ChangePasswordUI>();
			CallsOnClick(ui.m_AuthCodeButton.gameObject, "OnPhoneAuthCodelicked");
			CallsOnClick(WordedButton(popup, "ConfirmButton", "Confirm"), "OnConfirmClicked");
			return popup.GetComponent<UIPopup>();
		}

		public static UIPopup AdvicePrefab()
		{
			GameObject popup = HiddenRoot("AdviceUI", typeof(UIPopup), typeof(AdviceUI));
			CallsOnClick(popup.GetComponent<AdviceUI>().m_AdviceButton.gameObject, "SubmitAdvice");
			return popup.GetComponent<UIPopup>();
		}

		// The testing phase's tourist id: change it, copy the device id, or go back to the device's own.
		public static TestingPhasePanel TestingPhase(GameObject parent)
		{
			TestingPhasePanel panel = Child(parent, "TestingPhasePanel", typeof(TestingPhasePanel)).GetComponent<TestingPhasePanel>();
			panel.m_LoadingScene = Loading;
			CallsOnClick(WordedButton(panel.gameObject, "ChangeButton", "Change"), "OnChangeTouristID");
			CallsOnClick(WordedButton(panel.gameObject, "CopyButton", "Copy"), "Copy");
			CallsOnClick(WordedButton(panel.gameObject, "ReductionButton", "Reset"), "Reduction");
			return panel;
		}
	}
}
