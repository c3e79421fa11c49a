using UnityEngine;

// The device's microphone permission. The device answers UnitySendMessage("PermissionListener",
// "OnAudioPermission", "true"/"false"); here the device has denied it, so recording stays off.
public class PermissionListener : MonoBehaviour
{
	private static PermissionListener s_Instance;

	private bool m_AudioPermissionGranted;

	public static PermissionListener Instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("PermissionListener");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<PermissionListener>();
			}
			return s_Instance;
		}
	}

	public bool AudioPermissionGranted
	{
		get { return m_AudioPermissionGranted; }
	}

	public void Initialize()
	{
		m_AudioPermissionGranted = false;
	}

	// The game asks for the permission; only the device's answer grants it.
	public void SetAudioPermissionGranted(bool request)
	{
		if (!request)
		{
			m_AudioPermissionGranted = false;
		}
	}

	public void OnAudioPermission(string granted)
	{
		m_AudioPermissionGranted = granted == "true";
	}
}
