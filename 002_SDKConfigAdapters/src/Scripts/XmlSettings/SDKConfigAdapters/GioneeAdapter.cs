/*
 * Reads apiKey and privateKey from its SDKConfigs node and passes them, with the current activity,
 * to the Java-side Initialize. The activity is kept in a static field that Exit checks before
 * calling into Java.
 */
using UnityEngine;

public class GioneeAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "GIONEE";
	public const string LauncherActivity = "com.evrerex.gioneeadapter.GioneeAdapter";
	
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
		XmlItem gionee = rootItem.FindWithNameAttribute(Name);
		if (gionee == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		if(activity == null){
			return;
		}

		// These reads happen only after the node and activity checks pass, so a config without
		// this node skips the Java Initialize call entirely.
		string apiKey = gionee.FindTextWithTag("apiKey");
		string privateKey = gionee.FindTextWithTag("privateKey");
		
		activity.Call("Initialize", activity, apiKey, privateKey);	
	}

	public override void Exit()
	{
		if(activity != null)
			activity.Call("Exit");
	}
}
