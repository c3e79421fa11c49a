/*
 * Adapter for the COOLPAD channel. It only checks SDKConfigs for a node with its Name, logging a
 * warning if none is found, and hands Exit to AndroidSDKAdapter.OnExitHandler. Login and payment
 * keep the base no-op behaviour.
 */
using UnityEngine;

public class CoolpadAdapter : BaseAdapter
{
	private static AndroidJavaObject activity;
	public const string Name = "COOLPAD";
	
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
		XmlItem coolpad = rootItem.FindWithNameAttribute(Name);
		if (coolpad == null)
		{
			Debug.LogWarning(string.Format("Can't find {0} in {1}", Name, xmlText.text));
			return;
		}
	}

	public override void Exit()
	{
		AndroidSDKAdapter.OnExitHandler();
	}
}
