/*
 * Adapter whose login and payment go through JSON replies modelled by the LoginTicketResponse,
 * LoginResult and PayResponse types. Initialize reads ids and server settings from its SDKConfigs
 * node into the inherited fields and calls the Java Initialize. OnLoginParamsParse decodes the
 * login reply into OpenID, OpenKey and Pf. Payment later sends OpenID and OpenKey with the order
 * id, so a successful login parse must come first for those values to be filled.
 */
using UnityEngine;
using System;
using QQGameHall;

public class QQGameAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "QQGAME";
	public const string LauncherActivity = "com.tencent.hall.evrerex.qqgame.QQGameAdapter";
	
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
		XmlItem qqGame = rootItem.FindWithNameAttribute(Name);
		if (qqGame == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}

		string appId = qqGame.FindTextWithTag("appId");
		string offerId = qqGame.FindTextWithTag("offerId");
        // These three values are stored on inherited public fields rather than passed to Java. The
        // two Debug.Log calls then print two of them.
        ServerReleaseUrl = qqGame.FindTextWithTag("serverReleaseUrl");
        ServerDevelopUrl = qqGame.FindTextWithTag("ServerDevelopUrl");
        DataeyeID = qqGame.FindTextWithTag("dataeyeId");

        Debug.Log(ServerReleaseUrl);
        Debug.Log(DataeyeID);

        activity.Call("Initialize", appId, offerId);

		// PlatformID is assigned only after the Java Initialize call, so any early return above
		// leaves it at its previous value.
		PlatformID = 2;
	}
	
	public override bool PlatformLogin
	{
		get
		{
			return true;
		}
	}
	public override void Login()
	{
		if (activity != null)
		{
			activity.Call("Login");
		}
	}
	
	public override void Payment(PaymentParams paymentParams)
	{
		if (activity != null)
		{
			activity.Call("Payment", OpenID, OpenKey, paymentParams.OrderID);
		}
	}

	public override void Exit()
    {
		AndroidSDKAdapter.OnExitHandler();
	}
	
	/// <summary>
	/// Decodes in two stages, because the outer reply's loginResult is a JSON string that is parsed
	/// again. For example, resultCode 0 with loginResult {"openid":"a","openkey":"b","pf":"c"} sets
	/// OpenID to a, OpenKey to b and Pf to c, and returns true. A nonzero code logs resultMsg when
	/// present, and a failed inner parse returns false without changing the fields.
	/// </summary>
	public override bool OnLoginParamsParse(string arg)
	{
		LoginTicketResponse response = LoginTicketResponse.Parse(arg);
		if(response != null)
        {
			if (response.resultCode == ResultCode.SUCCESS)
            {
				LoginResult loginResult = LoginResult.Parse(response.loginResult);
				if(loginResult != null)
                {
					OpenID = loginResult.openid;
					OpenKey = loginResult.openkey;
					Pf = loginResult.pf;
					return true;
				}
			}
            else
            {
				if (!string.IsNullOrEmpty(response.resultMsg))
				{
					Debug.LogError(response.resultMsg);
				}
			}
		}
        else
        {
			Debug.LogError("Error parse LoginTicketResponse");
		}
		
		return false;
	}
	
	public override bool OnPaymentParamsParse(string arg)
	{
		PayResponse response = PayResponse.Parse(arg);
		if(response == null)
        {
			Debug.LogError("Error parse PayResponse ");
			return false;
		}
        else
        {
			if(response.resultCode != ResultCode.SUCCESS)
            {
				// Whitespace-only messages are skipped because the trimmed text is also checked.
				if (!string.IsNullOrEmpty(response.resultMsg)
                    && !String.IsNullOrEmpty(response.resultMsg.Trim()))
                {
					Debug.LogError(response.resultMsg);
				}
			}
		}
		// ResultCode.SUCCESS is 0, so only a reply with resultCode 0 counts as success.
		return  response.resultCode == ResultCode.SUCCESS;
	}
}
