/*
 * Asks LocalPlayerDatabase to refresh the mail parcel each time this UI is entered.
 */
using UnityEngine;

public class MailUI : UIEventListener
{
	public override void OnEnterUI(int param = 0)
	{
		LocalPlayerDatabase.RefreshMailParcel();
	}
}
