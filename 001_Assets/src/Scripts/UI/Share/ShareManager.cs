using UnityEngine;

// The device's share sheet. Here the user cancels it: nothing is shared and only onCancel is answered.
public class ShareManager : MonoBehaviour
{
	private static ShareManager s_Inst;

	public static ShareManager Inst
	{
		get
		{
			if (s_Inst == null)
			{
				GameObject go = new GameObject("ShareManager");
				DontDestroyOnLoad(go);
				s_Inst = go.AddComponent<ShareManager>();
			}
			return s_Inst;
		}
	}

	public void Share(string title, string desc, string iconURL, string filePath, string shareURL, Delegates.VoidCallback onSuccess, Delegates.VoidCallback onFailure, Delegates.VoidCallback onCancel = null)
	{
		if (onCancel != null)
		{
			onCancel();
		}
	}
}
