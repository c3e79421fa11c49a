// The device's local notifications. Here the device has denied notifications: nothing is scheduled.
public class UnityLocalNotification
{
	private static UnityLocalNotification s_Instance;

	public static UnityLocalNotification Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new UnityLocalNotification();
			}
			return s_Instance;
		}
	}

	public void SendNotification(int id, int delaySeconds, string title, string message, int repeatInterval)
	{
	}

	public void CleanAllNotification()
	{
	}
}
