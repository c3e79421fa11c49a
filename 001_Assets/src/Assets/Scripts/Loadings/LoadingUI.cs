/*
 * Drives the loading screen. An AssetBundleUpdater on the same object reports progress, download
 * size, errors and completion through callbacks wired in Awake. After the update it picks the HTTP
 * URL, waits for route setup and chooses a login path: Facebook or tourist when a history login
 * and a route instance exist, otherwise offline. Successful and offline paths end in
 * StartLoadScene, which loads the guide or lobby scene asynchronously and activates it once the
 * bar reaches 99%. Progress calls only raise m_ProgressTarget, and Update eases the visible bar
 * toward it. Update errors and rejected prompts go through Reload.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using LightUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour
{
	public Text m_DownloadProgress;

	public Text m_OverallProgress;

	public LoadingSlither m_LoadingSlither;

	public float m_MaxTime = 5f;

	public float m_CompleteWaitTime = 0.5f;

	public Image m_ProgressBar;

	public GameObject m_ProgressTab;

	/// <summary>
	/// The bar advances by this many units per second, with each frame's delta capped at 0.05 s. At
	/// 0.1 it climbs about 10% per second, so reaching 0.99 takes roughly 9.9 s at frame rates of
	/// 20 fps or more.
	/// </summary>
	public float m_ProgressInterplation = 0.1f;

	public UIPopup m_AccountLoginUI;

	public int m_GuideId1;

	public int m_GuideId2;

	public string m_LoadingScene;

	public string m_LobbyScene;

	public string m_ReleaseURL;

	public string m_AndroidDevelopURL;

	public string m_IOSDevelopURL;

	public float m_WaitSDKLoginTime = 5f;

	private float m_StartSDKLoginTime;

	private bool m_SDKLoginStarted;

	private int m_IsNewPlayer;

	private AssetBundleUpdater m_Updater;

	private float m_StartTime;

	/// <summary>
	/// Starts at 0, so update progress reported before any value in (0, 1] scales to nothing. After
	/// that it stays 0.99, which keeps the update stage below a full bar.
	/// </summary>
	private float m_UpdateScale;

	/// <summary>
	/// This is the animated value shown on the bar. It only moves upward in Update, and
	/// UpdateProgressBar and StartLoadScene reset it directly.
	/// </summary>
	private float m_ProgressCurrent;

	/// <summary>
	/// This is the goal the bar eases toward. SetProgress only raises it, and stage resets set it
	/// directly.
	/// </summary>
	private float m_ProgressTarget;

	/// <summary>
	/// 1 / 1048576, so 5242880 bytes becomes 5 MB.
	/// </summary>
	private const float BytesToMB = 9.536743E-07f;

	/// <summary>
	/// Prefix of the overall progress text. Update appends " NN%)", which closes the parenthesis
	/// each prefix opens.
	/// </summary>
	private string info;

	/// <summary>
	/// UpdateProgressBar first stores a start time here, and a successful login replaces it with
	/// the elapsed seconds.
	/// </summary>
	private float loginTimeConsuming;

	/// <summary>
	/// Static so it survives the scene reload done in Reload. Successful and offline paths reset it
	/// to 0.
	/// </summary>
	private static int errorReloadCount;

	private void Awake()
	{
		AndroidSDKAdapter.Instance.Initialize();
		PermissionListener.Instance.Initialize();
		// The AssetBundleUpdater must sit on the same GameObject; otherwise GetComponent returns
		// null and the callback assignments throw.
		m_Updater = GetComponent<AssetBundleUpdater>();
		m_Updater.OnError = OnUpdateError;
		m_Updater.OnProgress = OnUpdateProgress;
		m_Updater.OnComplete = OnUpdateComplete;
		m_Updater.OnDownloadConfirm = OnDownloadConfirm;
		m_Updater.OnDownloadProgress = OnDownloadProgress;
	}

	private void Start()
	{
		GameSettings.Inst.ReLoadLocalResources();
		m_DownloadProgress.gameObject.SetActive(false);
		m_StartTime = Time.time;
		StatisticsReport.Inst.LossStat("LoadingUI");
		LocalPlayerDatabase.TrackEvent("lyym3n");
	}

	private void OnDownloadConfirm(int size)
	{
		// size is in bytes and is shown in MB. Cancel goes to Reload and counts toward its limit.
		string content = string.Format(Localization.MsgBoxDownloadConfirm, size * BytesToMB);
		UILobby.Current.ShowMessageBoxYesNo(content, Localization.MsgBoxOK, Localization.MsgBoxCancel, Localization.MsgBoxTitle, delegate
		{
			m_Updater.ConfirmDownload();
		}, Reload);
	}

	private void OnDownloadProgress(int downloadSize, int totalSize)
	{
		m_StartTime = Time.time;
		if (!m_DownloadProgress.gameObject.activeSelf)
		{
			m_DownloadProgress.gameObject.SetActive(value: true);
		}
		// When the whole download has arrived, the text switches to the completion message and
		// fades out over 0.5 s after a 1 s delay.
		if (downloadSize == totalSize)
		{
			m_DownloadProgress.text = Localization.DownloadComplete;
			m_DownloadProgress.DOFade(0f, 0.5f).SetDelay(1f);
		}
		else
		{
			m_DownloadProgress.text = string.Format(Localization.DownloadProgressFormat, downloadSize * BytesToMB, totalSize * BytesToMB);
		}
	}

	private void OnUpdateError(string err)
	{
		// The error text in err is not shown; the player gets a generic network message, and OK
		// triggers Reload.
		string content = string.Format(Localization.MsgBoxHttpError, Localization.ErrorNetwork);
		UILobby.Current.ShowMessageBoxOK(content, Localization.MsgBoxOK, Localization.MsgBoxTitle, Reload);
	}

	private void OnUpdateProgress(float progress)
	{
		// Example: a first report of 0.5 sets the scale to 0.99 and the target to 0.495. A report
		// of 0 or above 1 leaves the scale as it was.
		if (progress > 0f && progress <= 1f)
		{
			m_UpdateScale = 0.99f;
		}
		info = "1/3 (Initialization config";
		SetProgress(progress * m_UpdateScale);
	}

	private void OnUpdateComplete()
	{
		LocalPlayerDatabase.TrackEvent("9erjar");
		if (m_Updater.IsReleaseEnvironment)
		{
			// The release URL is used in a release environment and the Android develop URL
			// otherwise. A non-empty OverrideServer replaces either one.
			GameHttpManager.Inst.URL = m_ReleaseURL;
		}
		else
		{
			GameHttpManager.Inst.URL = m_AndroidDevelopURL;
		}
		if (!string.IsNullOrEmpty(m_Updater.OverrideServer))
		{
			GameHttpManager.Inst.URL = m_Updater.OverrideServer;
		}
		Debug.Log("Using URL:" + GameHttpManager.Inst.URL);
		// Login starts only after route setup and after the bar has caught up to 99%.
		StartCoroutine(WaitProgress(StartLogin));
	}

	private IEnumerator StartLoadScene()
	{
		bool loadGuide = false;
		if (OfflineManager.Inst.IsOffline)
		{
			// The guide is chosen only when offline and neither guide is complete.
			loadGuide = (!OfflineManager.Inst.IsGuide1Complete && !OfflineManager.Inst.IsGuide2Complete);
		}
		GameRuntimeMP.GuideID = (loadGuide ? m_GuideId2 : 0);
		GameRuntimeMP.LoadFromLoading = !loadGuide;
		GameRuntimeMP.SceneInitialize = null;
		GameRuntimeMP.Reset(false);
		if (loadGuide)
		{
			// The PlayerPrefs key includes the device ID, so the guide scene plays at most once
			// per key. The first run sets the marker and reports the event.
			if (PlayerPrefs.GetInt("newGuide" + VirtualUniqueDeviceID.ID) > 0)
			{
				loadGuide = false;
			}
			else
			{
				LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 100.ToString(), Application.identifier);
				PlayerPrefs.SetInt("newGuide" + VirtualUniqueDeviceID.ID, 1);
				PlayerPrefs.Save();
			}
		}
		else if (m_IsNewPlayer == 0)
		{
			PlayerPrefs.SetInt("IsNewPlayer" + VirtualUniqueDeviceID.ID, 1);
			PlayerPrefs.Save();
		}
		LocalPlayerDatabase.loadSceneTimeConsuming = Time.time;
		// The chained assignment zeroes the bar, its target and its current value for stage 3.
		m_ProgressBar.fillAmount = (m_ProgressTarget = (m_ProgressCurrent = 0f));
		info = "3/3 (Initialization scene";
		LocalPlayerDatabase.TrackEvent("43zisk");
		AsyncOperation operation = SceneManager.LoadSceneAsync(loadGuide ? LocalResources.GuideTable.Get(GameRuntimeMP.GuideID).SceneName : m_LobbyScene);
		// With activation held back, Unity stops the load's progress at 0.9, which is why the loop
		// below exits there.
		operation.allowSceneActivation = false;
		while (!operation.isDone && operation.progress < 0.9f)
		{
			SetProgress(operation.progress);
			yield return Yielders.EndOfFrame;
		}
		// After the scene is ready, the target moves to 0.99, and the scene is activated only once
		// the animated bar reaches it.
		m_ProgressTarget = 0.99f;
		while (m_ProgressBar.fillAmount < 0.99f)
		{
			yield return Yielders.EndOfFrame;
		}
		operation.allowSceneActivation = true;
		LocalPlayerDatabase.TrackEvent("dambjl");
	}

	private void TryPreloadData()
	{
		if (!GamePreloadManager.Inst.DisablePreload)
		{
			GamePreloadManager.Inst.Preload<GameMessages.HttpResponseNotice>(new GameMessages.HttpRequestNotice(), 30f);
			GamePreloadManager.Inst.Preload<GameMessages.HttpResponseFollowList>(new GameMessages.HttpRequestFollowList(), 30f);
			GamePreloadManager.Inst.Preload<GameMessages.HttpResponseBoxList>(new GameMessages.HttpRequestBoxList(), 30f);
		}
	}

	private void SetProgress(float p)
	{
		// Taking the max keeps the bar from moving back: a target of 0.6 followed by a report of
		// 0.4 stays at 0.6.
		m_ProgressTarget = Mathf.Max(m_ProgressTarget, p);
	}

	private void Update()
	{
		// The bar and text advance only while m_Updater.Break is false, and the waits on
		// fillAmount depend on this.
		if (!m_Updater.Break)
		{
			if (m_ProgressTarget > m_ProgressCurrent)
			{
				// The step can overshoot the target by up to one frame's increment, which is at
				// most 0.05 × rate.
				m_ProgressCurrent += Mathf.Min(Time.deltaTime, 0.05f) * m_ProgressInterplation;
			}
			if (m_ProgressCurrent >= m_ProgressBar.fillAmount)
			{
				m_ProgressBar.fillAmount = m_ProgressCurrent;
				// The percentage is capped at 99, so a current value of 0.995 still shows 99%.
				m_OverallProgress.text = string.Format(info + " {0}%)", Mathf.Min((int)(m_ProgressCurrent * 100f), 99));
			}
		}
	}

	private IEnumerator WaitProgress(Delegates.VoidCallback onComplete)
	{
		yield return GameHttpManager.Inst.InitializeRoute(true);
		if (OfflineManager.Inst.IsHistoryLogined && GameMessageRoute.Inst != null)
		{
			// This is the same condition StartLogin uses for online login. Those paths get an
			// extra 1.6 s pause.
			yield return new WaitForSeconds(1.6f);
		}
		while (m_ProgressBar.fillAmount < 0.99f)
		{
			yield return Yielders.EndOfFrame;
		}
		onComplete();
	}

	private void StartLogin()
	{
		if (LocalPlayerDatabase.TestingPhase)
		{
			LocalPlayerDatabase.TestingPhaseTouristID = PlayerPrefs.GetString("TestingPhase", VirtualUniqueDeviceID.ID);
		}
		// Online login requires a history login and an existing route instance. Both Facebook init
		// callbacks continue to OnFacebookInitComplete.
		if (OfflineManager.Inst.IsHistoryLogined && GameMessageRoute.Inst != null)
		{
			if (!FB.IsInitialized)
			{
				FB.Init(OnFacebookInitComplete, delegate(bool isGameShown)
				{
					Debug.Log("Facebook init hideUnity " + isGameShown);
					OnFacebookInitComplete();
				});
			}
			else
			{
				OnFacebookInitComplete();
			}
		}
		else if (OfflineManager.Inst.PlayerChoiceLogin)
		{
			UILobby.Current.ShowMessageBoxYesNo(Localization.ErrorNetwork, Localization.OffLine, Localization.MsgBoxReLogin, Localization.MsgBoxTitle, delegate
			{
				LocalPlayerDatabase.TrackEvent("fex66g");
				errorReloadCount = 0;
				OnOfflineLogin();
			}, GameHttpManager.Inst.OnRelogin);
		}
		else
		{
			OnOfflineLogin();
		}
	}

	private void OnFacebookInitComplete()
	{
		Debug.Log("OnFacebookInitComplete");
		// An existing Facebook token logs in with it. A previous Facebook login without a token
		// goes offline, and anything else becomes a tourist login.
		if (AccessToken.CurrentAccessToken != null)
		{
			Debug.Log("OnFacebookInitComplete : true");
			LoginAsFB(AccessToken.CurrentAccessToken.UserId);
		}
		else if (OfflineManager.Inst.LastLoginIsFB)
		{
			OnOfflineLogin();
		}
		else
		{
			OnTouristLogin();
		}
	}

	public void OnOfflineLogin()
	{
		// The HTTP login is recorded as failed before the scene load starts.
		LocalPlayerDatabase.OnHttpLoginFailure();
		StartCoroutine(StartLoadScene());
	}

	public void OnTouristLogin()
	{
		m_ProgressTab.SetActive(value: true);
		LoginAsTourist();
	}

	public void OnFacebookLogin()
	{
		m_ProgressTab.SetActive(value: true);
		FB.LogInWithReadPermissions(new List<string>
		{
			"public_profile",
			"email",
			"user_friends"
		}, HandleResult);
	}

	private void GetServerPath(string openId, GameMessages.PlatformID pfID, Delegates.VoidCallback onSuccess)
	{
		// In the testing phase the server lookup is skipped and the default route is kept.
		if (LocalPlayerDatabase.TestingPhase)
		{
			onSuccess();
			return;
		}
		LocalPlayerDatabase.GetServerPath(openId, pfID, delegate(string server)
		{
			// BaseUrl is replaced only when a route exists and the server string is non-empty. A
			// lookup failure goes to LoginFail.
			if (GameMessageRoute.Inst != null && server != string.Empty)
			{
				GameMessageRoute.Inst.BaseUrl = server;
			}
			onSuccess();
		}, LoginFail, false);
	}

	private void LoginAsFB(string fbUseID)
	{
		GetServerPath(fbUseID, GameMessages.PlatformID.FaceBook, delegate
		{
			LocalPlayerDatabase.TrackEvent("riu2lr");
			// Starts stage 2: the bar is reset and aims for 99% while the server login runs, and
			// the timing starts here.
			UpdateProgressBar("2/3 (Connect server ");
			Debug.Log("LoginAsFB");
			LocalPlayerDatabase.FacebookLogin(fbUseID, delegate
			{
				loginTimeConsuming = Time.time - loginTimeConsuming;
				// After login, PrepareGameInfo runs only once the route is ready and the bar has
				// reached 99%.
				StartCoroutine(WaitProgress(PrepareGameInfo));
			}, LoginFail);
		});
	}

	private void LoginAsTourist()
	{
		// Testing builds use the tourist ID read from PlayerPrefs in StartLogin instead of the
		// device ID.
		string openId = VirtualUniqueDeviceID.ID;
		if (LocalPlayerDatabase.TestingPhase)
		{
			openId = LocalPlayerDatabase.TestingPhaseTouristID;
		}
		GetServerPath(openId, GameMessages.PlatformID.Tourist, delegate
		{
			LocalPlayerDatabase.TrackEvent("ymh6g1");
			UpdateProgressBar("2/3 (Connect server");
			Debug.Log("LoginAsTourist");
			LocalPlayerDatabase.TouristLogin(delegate
			{
				loginTimeConsuming = Time.time - loginTimeConsuming;
				StartCoroutine(WaitProgress(PrepareGameInfo));
			}, LoginFail);
		});
	}

	private void UpdateProgressBar(string infoStr)
	{
		// All three progress values are zeroed before the target is raised to 0.99, so the bar
		// climbs again from empty.
		m_ProgressBar.fillAmount = (m_ProgressTarget = (m_ProgressCurrent = 0f));
		info = infoStr;
		m_ProgressTarget = 0.99f;
		loginTimeConsuming = Time.time;
	}

	private void LoginFail()
	{
		// With PlayerChoiceLogin set, the player chooses offline play or GameHttpManager.OnRetry.
		// Otherwise play continues offline at once.
		if (OfflineManager.Inst.PlayerChoiceLogin)
		{
			UILobby.Current.ShowMessageBoxYesNo(Localization.GoingOffline, Localization.OffLine, Localization.MsgBoxRetry, Localization.MsgBoxTitle, delegate
			{
				LocalPlayerDatabase.TrackEvent("fex66g");
				errorReloadCount = 0;
				OnOfflineLogin();
			}, GameHttpManager.Inst.OnRetry);
		}
		else
		{
			LocalPlayerDatabase.TrackEvent("fex66g");
			errorReloadCount = 0;
			OnOfflineLogin();
		}
	}

	private void PrepareGameInfo()
	{
		LocalPlayerDatabase.TrackEvent("fex66g");
		errorReloadCount = 0;
		// The scene load starts first, and the follow-up requests below run alongside it.
		StartCoroutine(StartLoadScene());
		LocalPlayerDatabase.GetAdvertisingID();
		LocalPlayerDatabase.InitSkuDetails();
		LocalPlayerDatabase.AcquireLocalArea(delegate
		{
			// "f1" keeps one decimal, so 2.347 seconds is reported as "2.3".
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.LOGIN_TIME_CONSUMING, loginTimeConsuming.ToString("f1"), GameMessageRoute.Inst.GetURL(0));
		});
		LocalPlayerDatabase.GetMyVipInfo();
		LocalPlayerDatabase.RefreshDailyMedalInfo();
		LocalPlayerDatabase.UploadClientAndDeviceInfo();
		CustomNotificationManager.TryRegisterNotificationForLogin();
	}

	private void Reload()
	{
		// The first two calls reload the loading scene. From the third on, a message box appears
		// whose OK calls Reload again, and because the counter stays at 3 or more, the box
		// reappears instead of reloading.
		if (++errorReloadCount >= 3)
		{
			UILobby.Current.ShowMessageBoxOK(Localization.TryLoginLater, Localization.MsgBoxTitle, Localization.MsgBoxOK, Reload);
		}
		else
		{
			Debug.Log("Reload");
			SceneManager.LoadScene(m_LoadingScene);
		}
	}

	protected void HandleResult(IResult result)
	{
		Debug.Log("HandleResult");
		// A null or error result shows the Facebook error box, and a cancelled result reloads
		// directly.
		if (result == null)
		{
			Debug.Log("HandleResult::Null Response");
			UILobby.Current.ShowMessageBoxOK(Localization.LoginFBerror, Localization.MsgBoxTitle, Localization.MsgBoxOK, Reload);
		}
		else if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("HandleResult::Error Response:\n" + result.Error);
			UILobby.Current.ShowMessageBoxOK(Localization.LoginFBerror, Localization.MsgBoxTitle, Localization.MsgBoxOK, Reload);
		}
		else if (result.Cancelled)
		{
			Debug.Log("HandleResult::Cancelled Response:\n" + result.RawResult);
			Reload();
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("HandleResult::Success Response:\n" + result.RawResult);
			if (AccessToken.CurrentAccessToken != null)
			{
				Debug.Log("AccessToken.CurrentAccessToken.UserId=" + AccessToken.CurrentAccessToken.UserId);
				LoginAsFB(AccessToken.CurrentAccessToken.UserId);
			}
			else
			{
				Reload();
			}
		}
		else
		{
			Debug.Log("HandleResult::Empty Response:\n");
			if (AccessToken.CurrentAccessToken != null)
			{
				Debug.Log("AccessToken.CurrentAccessToken.UserId=" + AccessToken.CurrentAccessToken.UserId);
				LoginAsFB(AccessToken.CurrentAccessToken.UserId);
			}
			else
			{
				Reload();
			}
		}
	}
}
