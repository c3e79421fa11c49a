/*
 * Sends each game call through the lazily created channel adapter and routes device answers back
 * to one pending callback per kind. Payment, ad-query and ad requests store their callback in a
 * field that the matching answer takes and clears, so each of those callbacks runs at most once. A
 * timeout coroutine fakes the answer only if no newer request or earlier answer has replaced the
 * callback. Login and payment answers are parsed by the adapter first.
 */
using System;
using System.Collections;
using UnityEngine;

// The game's bridge to the channel SDK: creates the channel's adapter, forwards the game's calls to it and
// takes the device's answers (UnitySendMessage to the object "AndroidSDKAdapter") back to the game.
// The channel is the build's: m_Channel where the scene sets it, else SDKConfigs' <channel>, else the official one.
// A payment or an ad the device has not answered within m_AnswerTimeout counts as not paid / not shown;
// an ad query unanswered within m_QueryTimeout as no ad.
public class AndroidSDKAdapter : MonoBehaviour
{
	public string m_Channel;

	public float m_AnswerTimeout = 60f;

	public float m_QueryTimeout = 2f;

	private static AndroidSDKAdapter m_Instance;

	public static string OpenID = string.Empty;

	public static string OpenKey = string.Empty;

	public static int PlatformID;

	public static Action<string> OnCountryCodeResult;

	public static Action<string> OnAdvertisingIDResult;

	public static Action<string> OnEditFinishEvent;

	private BaseAdapter m_Adapter;

	private Action<string> m_OnSkuDetails;

	private Action<string> m_OnCheckHasAd;

	private Action m_OnAdSuccess;

	private Action m_OnAdClosed;

	private Action<bool, string> m_OnPaymentResult;

	private int m_PaymentSeq;

	private int m_AdSeq;

	public static AndroidSDKAdapter Instance
	{
		get
		{
			// DontDestroyOnLoad keeps the object reachable by device answers across scene loads.
			if (m_Instance == null)
			{
				GameObject go = new GameObject("AndroidSDKAdapter");
				DontDestroyOnLoad(go);
				m_Instance = go.AddComponent<AndroidSDKAdapter>();
			}
			return m_Instance;
		}
	}

	public BaseAdapter Adapter
	{
		get
		{
			if (m_Adapter == null)
			{
				// The adapter is chosen once; changing m_Channel later has no effect.
				m_Adapter = CreateAdapter(string.IsNullOrEmpty(m_Channel) ? ReadChannelName() : m_Channel);
			}
			return m_Adapter;
		}
	}

	private void Awake()
	{
		// Awake takes over m_Instance, so Instance returns the most recently awakened adapter.
		m_Instance = this;
	}

	private static string ReadChannelName()
	{
		TextAsset xmlText = Resources.Load<TextAsset>("SDKConfigs");
		if (xmlText == null)
		{
			return OfficialAdapter.Name;
		}
		string channel = new XmlItem(xmlText.text).FindTextWithTag("channel");
		return string.IsNullOrEmpty(channel) ? OfficialAdapter.Name : channel.Trim();
	}

	private static BaseAdapter CreateAdapter(string channel)
	{
		// Names must match a Name constant exactly, case included; anything else gets the official
		// adapter.
		switch (channel)
		{
		case MiAdapter.Name:
			return new MiAdapter();
		case HuaweiAdapter.Name:
			return new HuaweiAdapter();
		case QQGameAdapter.Name:
			return new QQGameAdapter();
		case MZAapter.Name:
			return new MZAapter();
		case OppoAdapter.Name:
			return new OppoAdapter();
		case BaiduAdapter.Name:
			return new BaiduAdapter();
		case CoolpadAdapter.Name:
			return new CoolpadAdapter();
		case GioneeAdapter.Name:
			return new GioneeAdapter();
		case LeshiAdapter.Name:
			return new LeshiAdapter();
		case M4399Adapter.Name:
			return new M4399Adapter();
		default:
			return new OfficialAdapter();
		}
	}

	public void Initialize()
	{
		Adapter.Initialize();
		PlatformID = Adapter.PlatformID;
	}

	public void Login()
	{
		Adapter.Login();
	}

	public void Exit()
	{
		Adapter.Exit();
	}

	public void Payment(PaymentParams paymentParams, Action<bool, string> onResult)
	{
		// A new payment replaces any pending callback, and the earlier caller is never answered.
		m_OnPaymentResult = onResult;
		// The sequence number limits a timeout to the latest payment: pay twice, and the first
		// timeout sees seq 1 != 2 and does nothing.
		int seq = ++m_PaymentSeq;
		Adapter.Payment(paymentParams);
		StartCoroutine(AnswerTimeout(m_AnswerTimeout, delegate
		{
			if (seq == m_PaymentSeq && m_OnPaymentResult != null)
			{
				// The timeout goes through the adapter's parser like a device answer, so the paid
				// flag it reports comes from that parse.
				OnPaymentResult("-1&timeout");
			}
		}));
	}

	private IEnumerator AnswerTimeout(float timeout, Action onTimeout)
	{
		// A realtime wait, so timeouts still fire while Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(timeout);
		onTimeout();
	}

	public void CheckPayment(Action<bool, string> onResult)
	{
		// Shares the payment callback field and starts no timeout of its own.
		m_OnPaymentResult = onResult;
		Adapter.CheckPayment();
	}

	public void ConsumePurchase(string token)
	{
		Adapter.ConsumePurchase(token);
	}

	public void GetCountryCode()
	{
		Adapter.GetCountryCode();
	}

	public void GetAdvertisingID()
	{
		Adapter.GetAdvertisingID();
	}

	public void TrackEvent(string eventStr)
	{
		Adapter.TrackEvent(eventStr);
	}

	public void GetSkuDetails(string ids, Action<string> onResult)
	{
		// Only the latest callback is kept, and answers don't clear it, so every later SKU answer
		// reaches it.
		m_OnSkuDetails = onResult;
		Adapter.GetSkuDetails(ids);
	}

	public void CheckHasAd(string page, Action<string> onResult)
	{
		m_OnCheckHasAd = onResult;
		Adapter.CheckHasAd(page);
		StartCoroutine(AnswerTimeout(m_QueryTimeout, delegate
		{
			// Compares the delegate itself: if an answer cleared it or a newer query replaced it,
			// the timeout does nothing.
			if (m_OnCheckHasAd == onResult)
			{
				OnCheckHasAd("false");
			}
		}));
	}

	public void ShowAd(string page, Action onSuccess, Action onClosed)
	{
		m_OnAdSuccess = onSuccess;
		m_OnAdClosed = onClosed;
		Adapter.ShowAd(page);
		Adapter.ShowAd(); // the channels whose SDK shows its ad without a page (OPPO)
		WaitAdAnswer();
	}

	public void ShowInterstitialAd(string page, Action onSuccess, Action onClosed)
	{
		m_OnAdSuccess = onSuccess;
		m_OnAdClosed = onClosed;
		Adapter.ShowInterstitialAd(page);
		WaitAdAnswer();
	}

	private void WaitAdAnswer()
	{
		int seq = ++m_AdSeq;
		StartCoroutine(AnswerTimeout(m_AnswerTimeout, delegate
		{
			// The timeout reports closed, not success, and only while this is the latest ad
			// request and a callback is still pending.
			if (seq == m_AdSeq && (m_OnAdSuccess != null || m_OnAdClosed != null))
			{
				OnAdClosed(string.Empty);
			}
		}));
	}

	public void SetInterstitialAd(int i)
	{
		Adapter.SetInterstitialAd(i);
	}

	public static void OnExitHandler()
	{
		if (UILobby.Current == null)
		{
			Application.Quit();
			return;
		}
		// Yes quits the application; cancel only closes the box.
		UILobby.Current.ShowMessageBoxYesNo(Localization.MsgBoxQuitMessage, Localization.MsgBoxQuit, Localization.MsgBoxCancel, Localization.MsgBoxTitle, Application.Quit, null);
	}

	// Answers from the device (UnitySendMessage).

	public void OnLoginResult(string arg)
	{
		// A failed parse leaves the stored ids untouched and skips the channel login.
		if (Adapter.OnLoginParamsParse(arg))
		{
			OpenID = Adapter.OpenID;
			OpenKey = Adapter.OpenKey;
			PlatformID = Adapter.PlatformID;
			LocalPlayerDatabase.ChannelLogin();
		}
	}

	public void OnPaymentResult(string arg)
	{
		bool paid = Adapter.OnPaymentParamsParse(arg);
		// Taken and cleared before the call, so a callback that starts a new payment keeps its new
		// callback.
		Action<bool, string> onResult = m_OnPaymentResult;
		m_OnPaymentResult = null;
		if (onResult != null)
		{
			onResult(paid, arg);
		}
	}

	public void OnCountryCode(string arg)
	{
		if (OnCountryCodeResult != null)
		{
			OnCountryCodeResult(arg);
		}
	}

	public void OnAdvertisingID(string arg)
	{
		if (OnAdvertisingIDResult != null)
		{
			OnAdvertisingIDResult(arg);
		}
	}

	public void OnSkuDetails(string arg)
	{
		if (m_OnSkuDetails != null)
		{
			m_OnSkuDetails(arg);
		}
	}

	public void OnCheckHasAd(string arg)
	{
		Action<string> onResult = m_OnCheckHasAd;
		m_OnCheckHasAd = null;
		if (onResult != null)
		{
			onResult(arg);
		}
	}

	public void OnAdSuccess(string arg)
	{
		Action onSuccess = m_OnAdSuccess;
		m_OnAdSuccess = null;
		// Success also clears the close callback, so a later close answer for the same ad does
		// nothing.
		m_OnAdClosed = null;
		if (onSuccess != null)
		{
			onSuccess();
		}
	}

	public void OnAdClosed(string arg)
	{
		Action onClosed = m_OnAdClosed;
		// Closing clears both callbacks, so a success answer that comes after the close is
		// dropped.
		m_OnAdSuccess = null;
		m_OnAdClosed = null;
		if (onClosed != null)
		{
			onClosed();
		}
	}

	public void OnEditFinish(string arg)
	{
		if (OnEditFinishEvent != null)
		{
			OnEditFinishEvent(arg);
		}
	}
}
