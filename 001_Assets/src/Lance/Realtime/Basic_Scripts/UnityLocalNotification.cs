using UnityEngine;

// Stand-in for the device's local notifications: nothing can be scheduled here, so each notification the game
// would schedule is logged (id, delay, title, message, repeat interval).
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
		Debug.Log("LocalNotification " + id + " in " + delaySeconds + "s repeat " + repeatInterval + "s: " + title + " - " + message);
	}

	public void CleanAllNotification()
	{
		Debug.Log("LocalNotification cleared");
	}
}
