/*
 * Adapter that stores its SDKConfigs node and the current activity in static fields, then delays
 * the Java Initialize call by half a second through a coroutine on AndroidSDKAdapter.Instance.
 * Login and Payment forward to Java when the activity is set. The two parse methods turn the
 * '&'-separated callback strings into success flags, and the login parser also records OpenID.
 * PayNeedLogin is true for this channel.
 */
using UnityEngine;
using System.Collections;

public class HuaweiAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	private static XmlItem xmlItem;
	public const string Name = "HUAWEI";
	public const string LauncherActivity = "com.evrerex.huaweiadapter.HuaweiAdapter";

	public override bool PayNeedLogin
    {
		get
        {
			return true;
		}
	}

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
		// xmlItem first holds the whole document and is then replaced by the channel node, which
		// DelayLogin reads later. If the lookup fails, xmlItem stays null.
		xmlItem = new XmlItem(xmlText.text);
		xmlItem = xmlItem.FindWithNameAttribute(Name);
		if (xmlItem == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}
		AndroidSDKAdapter.Instance.StartCoroutine(DelayLogin());
    }

    /// <summary>
    /// Runs 0.5 seconds after Initialize. It reads six tag values from the stored node and passes
    /// them, with the activity, in the order the Java Initialize expects.
    /// </summary>
    private static IEnumerator DelayLogin()
    {
	    yield return new WaitForSeconds(0.5f);
	    string appId = xmlItem.FindTextWithTag("appId");
	    string cpId = xmlItem.FindTextWithTag("cpId");
	    string payId = xmlItem.FindTextWithTag("payId");
	    string buoySecret = xmlItem.FindTextWithTag("buoySecret");
	    string privateKey = xmlItem.FindTextWithTag("private");
	    string publicKey = xmlItem.FindTextWithTag("public");
	    
	    activity.Call("Initialize", activity, appId, cpId, payId, buoySecret, privateKey, publicKey);	
    }

    public override void Login()
    {
		if (activity != null)
		{
			activity.Call("Login");
		}
	}
	
	/// <summary>
	/// Field 0 is the status and field 1 becomes OpenID before the status is checked. So
	/// "1&amp;abc" still sets OpenID to abc while returning false.
	/// </summary>
	public override bool OnLoginParamsParse(string arg)
	{
		string[] strings = arg.Split('&');
		string state = strings[0];

		OpenID = strings[1];

		int stateVal;
		if(int.TryParse(state, out stateVal)){
			return (stateVal == 0);
		}
		return false;
	}

	public override void Payment(PaymentParams paymentParams)
	{
		if (activity != null)
		{
			activity.Call("Payment", paymentParams.OrderID, paymentParams.Amount, paymentParams.Desc, paymentParams.GoodsID);
		}
	}
	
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
		AndroidSDKAdapter.OnExitHandler();
	}
}
