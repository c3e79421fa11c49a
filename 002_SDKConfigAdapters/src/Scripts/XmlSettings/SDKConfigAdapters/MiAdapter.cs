/*
 * Adapter that stores the current activity after finding its SDKConfigs node, initializes the Java
 * side with appId and appKey, and forwards Login, Payment, SwitchPayType and Exit to Java when the
 * activity is set. It reports that switching the pay type is supported. Whether payment needs
 * login depends on the inherited PayType field.
 */
using UnityEngine;

public class MiAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "MI";
	public const string LauncherActivity = "com.evrerex.miadapter.MiAdapter";

	/// <summary>
	/// PayType 0 gives true, and any other value, such as 1, gives false.
	/// </summary>
	public override bool PayNeedLogin
    {
		get
        {
			return PayType == 0;
		}
	}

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
		XmlItem mi = rootItem.FindWithNameAttribute(Name);
		if (mi == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}

		string appId = mi.FindTextWithTag("appId");
		string appKey = mi.FindTextWithTag("appKey");
		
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
	/// Only the status before the first '&amp;' is read. No account fields are stored from the
	/// login reply.
	/// </summary>
	public override bool OnLoginParamsParse(string arg)
    {
		string[] strings = arg.Split('&');
		string state = strings[0];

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
			// The seven values are passed in this order, so the Java Payment method must take the
			// same order and types: two strings, an int, then four strings.
			activity.Call("Payment", paymentParams.OrderID, paymentParams.GoodsID, paymentParams.Amount, 
				paymentParams.Balance, paymentParams.AccountName, paymentParams.RoleID, paymentParams.Server);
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

	public override void SwitchPayType()
	{
		if (activity != null)
		{
			activity.Call("SwitchPayType");
		}
	}

	public override void Exit()
	{
		if (activity != null)
		{
			activity.Call("Exit");
		}
	}
}
