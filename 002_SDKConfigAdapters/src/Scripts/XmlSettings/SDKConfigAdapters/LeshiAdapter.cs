/*
 * Channel adapter that only names itself LESHI and delegates Exit to
 * AndroidSDKAdapter.OnExitHandler.
 */
using UnityEngine;

public class LeshiAdapter : BaseAdapter
{
	public const string Name = "LESHI";
	
	public override string ChannelName
	{
		get
		{
			return Name;
		}
	}

	public override void Exit()
	{
		AndroidSDKAdapter.OnExitHandler();
	}
}
