/*
 * Adapter that reads appSecret from its SDKConfigs node and passes it, with the current activity,
 * to the Java Initialize. It forwards Payment, ShowAd and Exit to Java when the static activity is
 * set, and overrides CloseAd with an empty body.
 */
using UnityEngine;

public class OppoAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "OPPO";
	public const string LauncherActivity = "com.ZENLANIA.oppoadapter.OppoAdapter";
	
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
		XmlItem oppo = rootItem.FindWithNameAttribute(Name);
		if (oppo == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}
		
		string appSecret = oppo.FindTextWithTag("appSecret");
		activity.Call("Initialize", activity, appSecret);
    }

    public override void Payment(PaymentParams paymentParams)
    {
	    if (activity != null)
	    {
		    // PayCallbackURL comes from an optional PaymentParams argument, which defaults to an
		    // empty string when the caller leaves it out.
		    activity.Call("Payment", paymentParams.OrderID, paymentParams.GoodsID, 
			    paymentParams.Amount, paymentParams.Desc, paymentParams.PayCallbackURL);
	    }
    }

    public override void ShowAd()
    {
	    if (activity != null)
	    {
		    // The Java method is named ShowAD with a capital D, unlike this override.
		    activity.Call("ShowAD");
	    }
    }
    
    public override void CloseAd()
    { 
		
	}

	/// <summary>
	/// Reads only the status before the first '&amp;', so "0" and "0&amp;x" both give true.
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

	public override void Exit()
	{
		if (activity != null)
		{
			activity.Call("Exit");
		}
	}
}
