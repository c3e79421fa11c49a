/*
 * Adapter that keeps appId and appSecret from its SDKConfigs node in instance fields for later
 * payments, passes appId and appKey to the Java Initialize, and reports SupportSwitchSDKAccount as
 * true. Login results arrive as '&'-separated text that fills OpenID and OpenKey, while payment
 * results arrive as a bare status number.
 */
using UnityEngine;

public class MZAapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "MEIZU";
	public const string LauncherActivity = "com.evrerex.mzadapter.MZAdapter";
	/// <summary>
	/// Set only when Initialize gets past the config and activity checks.
	/// </summary>
	private string appId;
	private string appSecret;

	
	public override string ChannelName
	{
		get
		{
			return Name;
		}
	}
	
	public override bool SupportSwitchSDKAccount
	{
		get
		{
			return true;
		}
	}

	public override void Initialize()
	{
		TextAsset xmlText = Resources.Load<TextAsset>("SDKConfigs");
		if (xmlText == null)
		{
			return;
		}
		XmlItem rootItem = new XmlItem(xmlText.text);
		XmlItem mz = rootItem.FindWithNameAttribute(Name);
		if (mz == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}
		
		appId = mz.FindTextWithTag("appId");
		string appKey = mz.FindTextWithTag("appKey");
		appSecret = mz.FindTextWithTag("appSecret");
		activity.Call("Initialize", activity, appId, appKey);
	}

	public override void Login()
	{
		if (activity != null)
		{
			activity.Call("Login");
		}
	}

	/// <summary>
	/// For example, "0&amp;u1&amp;k1" sets OpenID to u1 and OpenKey to k1 and returns true. A
	/// nonzero status leaves both fields unchanged and returns false.
	/// </summary>
	public override bool OnLoginParamsParse(string arg)
	{
		string[] strings = arg.Split('&');
		string state = strings[0];

		int stateVal;
		if(int.TryParse(state, out stateVal))
		{
			if (stateVal == 0)
			{
				OpenID = strings[1];
				OpenKey = strings[2];
			}
			return (stateVal == 0);
		}
		return false;
	}

	public override void Payment(PaymentParams paymentParams)
	{
		if (activity != null)
		{
			activity.Call("Payment",
				appId,
				appSecret, 
				paymentParams.OrderID, 
				paymentParams.GoodsID, 
				paymentParams.Desc, 
				paymentParams.Desc, 
				paymentParams.Amount, 
				paymentParams.RoleID);
		}
	}
	
	/// <summary>
	/// Expects the status alone, so "0" is success and any text with extra fields fails to parse
	/// and returns false.
	/// </summary>
	public override bool OnPaymentParamsParse(string arg)
	{
		int stateVal;
		bool bo = int.TryParse(arg, out stateVal);
		if(bo){
			return (stateVal == 0);
		}
		return false;
	}

	public override void Exit()
	{
		AndroidSDKAdapter.OnExitHandler();
	}
}
