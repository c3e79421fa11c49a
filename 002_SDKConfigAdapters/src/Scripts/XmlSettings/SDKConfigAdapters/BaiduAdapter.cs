/*
 * Channel adapter whose Initialize loads the SDKConfigs text resource, confirms that a node for
 * its Name exists, stores the current Unity Android activity in a static field and calls the
 * Java-side Initialize. Payment forwards to that activity only once the field is set, and
 * OnPaymentParamsParse turns the status that comes back from Java into a success flag.
 */
using UnityEngine;

public class BaiduAdapter : BaseAdapter
{
	/// <summary>
	/// Static, so it is shared by all instances and set only by Initialize. Until then, Payment
	/// does nothing.
	/// </summary>
	private static AndroidJavaObject activity;
	public const string Name = "BAIDU";
	public const string LauncherActivity = "com.evrerex.baiduadapter.BaiduAdapter";
	
	public override string ChannelName
	{
		get
		{
			return Name;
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
		XmlItem baidu = rootItem.FindWithNameAttribute(Name);
		if (baidu == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}
		
        activity.Call("Initialize", activity);
    }

	public override void Payment(PaymentParams paymentParams)
	{
		if (activity != null)
		{
			activity.Call("Payment", paymentParams.ChargePointID, paymentParams.Amount, paymentParams.Desc, paymentParams.RoleID);
		}
	}

	/// <summary>
	/// Takes the text before the first '&amp;' as the status. For example, "0&amp;abc" gives true,
	/// "2&amp;abc" gives false, and a non-numeric status gives false.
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
}
