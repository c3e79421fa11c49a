using System.Collections;
using UnityEngine;

// Takes the snapshot the share preview shows, with the share QR code the lobby points it at.
// Drawing the screen is the engine's part: here the snapshot is a blank texture of the screen's size.
public class CameraSnapshotManager : MonoBehaviour
{
	public static CameraSnapshotManager Inst;

	private Texture2D m_Texture;

	private Texture2D m_QrCode;

	private void Awake()
	{
		Inst = this;
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}

	public Texture2D Texture
	{
		get { return m_Texture; }
	}

	public static void CaptureShot(string filePath, Delegates.VoidCallback onComplete)
	{
		// With no manager in the scene, nothing is captured and onComplete is never called.
		if (Inst != null)
		{
			Inst.StartCoroutine(Inst.Capture(onComplete));
		}
	}

	private IEnumerator Capture(Delegates.VoidCallback onComplete)
	{
		// Waiting for end of frame lets the frame finish rendering first.
		yield return new WaitForEndOfFrame();
		m_Texture = new Texture2D(Screen.width, Screen.height);
		if (onComplete != null)
		{
			onComplete();
		}
	}

	public void SetRemoteQrCode(string url)
	{
		StartCoroutine(LoadQrCode(url));
	}

	private IEnumerator LoadQrCode(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		// On error the previous QR code is kept.
		if (string.IsNullOrEmpty(www.error))
		{
			m_QrCode = www.texture;
		}
	}
}
