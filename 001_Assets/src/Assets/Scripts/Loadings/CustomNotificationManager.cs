// Registers the server's notifications (the settings' list) once the player has logged in.
public static class CustomNotificationManager
{
	public static void TryRegisterNotificationForLogin()
	{
		if (LocalPlayerDatabase.Settings == null)
		{
			return;
		}
		// Earlier notifications are cleared first, so registering again does not stack copies.
		UnityLocalNotification.Instance.CleanAllNotification();
		LocalPlayerDatabase.RegisterNotifications();
	}
}
