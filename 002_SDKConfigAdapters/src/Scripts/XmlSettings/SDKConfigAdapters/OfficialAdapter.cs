/*
 * Adapter whose Initialize, after finding its SDKConfigs node and storing the current activity,
 * calls the Java Initialize with no arguments. Most other overrides forward to a Java method,
 * guarded by a null check on the static activity. These cover purchases, advertising, country code
 * and event tracking. Those calls return nothing to C#; only the payment status string is parsed
 * on this side.
 */
using UnityEngine;

public class OfficialAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "OFFICIAL";
	public const string LauncherActivity = "com.candy.snake.io.slither.agar.eatme.hole.free.OfficialAdapter";
	
	public override string ChannelName
	{
		get
		{
			return Name;
		}
	}

	public override bool SupportSwitchPayType 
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
		XmlItem official = rootItem.FindWithNameAttribute(Name);
		if (official == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}

		activity.Call("Initialize");	
	}

	public override void GetCountryCode()
	{
		if (activity != null)
		{
			activity.Call("GetCountryCode");	
		}
	}

	/// <summary>
	/// The Java method name differs from this override's name, so renaming either side breaks the
	/// call.
	/// </summary>
	public override void TrackEvent(string eventStr)
	{
		if (activity != null)
		{
			activity.Call("AdjustTrackEvent", eventStr);
		}
	}

	public override void Payment(PaymentParams paymentParams)
	{
		if (activity != null)
		{
			// Only GoodsID and OrderInfo are passed; the other PaymentParams values are not sent.
			activity.Call("Payment", paymentParams.GoodsID, paymentParams.OrderInfo);
		}
	}

	/// <summary>
	/// Maps to the Java method GetPurchases.
	/// </summary>
	public override void CheckPayment()
	{
		if (activity != null)
		{
			activity.Call("GetPurchases");
		}
	}
	
	public override void ConsumePurchase(string token)
	{
		if (activity != null)
		{
			activity.Call("ConsumePurchase", token);
		}
	}

	/// <summary>
	/// For example, "0&amp;token" returns true and "1" returns false.
	/// </summary>
	public override bool OnPaymentParamsParse(string arg)
	{
		string[] strings = arg.Split('&');
		string state = strings[0];
		
		int stateVal;
		if(int.TryParse(state, out stateVal)){
			return (stateVal == 0);
		}
		return false;
	}

	public override void SwitchPayType()
	{
		if (activity != null)
		{
			activity.Call("SwitchPayType");
		}
	}
	
	public override void GetAdvertisingID()
	{
		if (activity != null)
		{
			activity.Call("GetAdvertisingID");
		}
	}

	/// <summary>
	/// Exit calls the Java onQuit instead of AndroidSDKAdapter.OnExitHandler.
	/// </summary>
	public override void Exit()
	{
		if (activity != null)
		{
			activity.Call("onQuit");
		}
	}

	public override void ShowInterstitialAd(string page)
	{
		if (activity != null)
		{
			activity.Call("ShowInterstitialAd", page);
		}
	}
	
	public override void SetInterstitialAd(int i)
	{
		if (activity != null)
		{
			activity.Call("SetInterstitialAd", i);
		}
	}
	
	public override void CloseAd()
	{
		if (activity != null)
		{
		}
	}

	public override void ShowAd(string page)
	{
		if (activity != null)
		{
			activity.Call("ShowAd", page);
		}
	}
	
	public override void CheckHasAd(string page)
	{
		if (activity != null)
		{
			activity.Call("CheckHasAd", page);
		}
	}

	public override void GetSkuDetails(string ids)
	{
		if (activity != null)
		{
			activity.Call("GetSkuDetails", ids);
		}
	}
}
