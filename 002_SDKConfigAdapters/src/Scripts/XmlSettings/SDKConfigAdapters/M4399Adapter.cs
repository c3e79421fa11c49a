/*
 * Loads its SDKConfigs node, stores the current activity, and calls the Java Initialize with
 * appKey and Application.productName. Payment sends the amount, the description and a combined
 * order string. Exit goes to AndroidSDKAdapter.OnExitHandler.
 */
using UnityEngine;

public class M4399Adapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "M4399";
	public const string LauncherActivity = "com.evrerex.m4399adapter.m4399adapter";
	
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
		XmlItem m4399 = rootItem.FindWithNameAttribute(Name);
		if (m4399 == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}
		
		string appKey = m4399.FindTextWithTag("appKey");
		
		activity.Call("Initialize", activity, appKey, Application.productName);
    }

    public override void Payment(PaymentParams paymentParams)
    {
	    if (activity != null)
	    {
		    // OrderID and GoodsID are joined with '|'. For example, order 123 and goods 7 become
		    // "123|7".
		    activity.Call("Payment", paymentParams.Amount, paymentParams.Desc,
			    paymentParams.OrderID + "|" + paymentParams.GoodsID);
	    }
    }

    public override void Exit()
	{
		AndroidSDKAdapter.OnExitHandler();
	}
	
	/// <summary>
	/// The whole argument must be a number: "0" returns true, while "0&amp;x" fails TryParse and
	/// returns false. TryParse overwrites the initial 1 either way.
	/// </summary>
	public override bool OnPaymentParamsParse(string arg)
	{
		int ret = 1;
		if(int.TryParse(arg, out ret)){
			return (ret == 0);
		}
		return false;
	}
}
