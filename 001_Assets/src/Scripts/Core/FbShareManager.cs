/*
 * Shares a screenshot on Facebook. OnShare captures the screen to a PNG, loads it back, uploads
 * it, asks the game server for a share URL and opens the Facebook share dialog. The upload runs as
 * two ordered steps: the first fetches an upload URL and sign into m_UploadInfo, and the second
 * sends the PNG there. The instance is created on first use, on a GameObject kept across scene
 * loads.
 */
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;

public class FbShareManager : MonoBehaviour
{
	private const string ImgName = "screencapture.png";

	public Vector2 m_Size = new Vector2(1920f, 1080f);

	public float m_CornerRadius = 85f;

	private Delegates.VoidCallback m_OnShareSuccess;

	private Delegates.VoidCallback m_OnShareFail;

	private Delegates.VoidCallback m_OnShareCancel;

	private GameMessages.HttpResponseUploadFbShareUrl m_UploadInfo;

	private GameMessages.GameAsyncCallback m_UploadCallback;

	private Texture2D m_SaveTexture;

	private static FbShareManager _Inst;

	public object ScreenCapture { get; private set; }

	private void Awake()
	{
		// Sized to the screen at creation so that ReadPixels can copy the whole frame into it.
		m_SaveTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		Initialize();
	}

	public static FbShareManager Inst
	{
		get
		{
			// Created lazily and cleared in OnDestroy, so a destroyed instance is rebuilt on the
			// next access.
			if (_Inst == null)
			{
				GameObject go = new GameObject("FbShareManager");
				DontDestroyOnLoad(go);
				_Inst = go.AddComponent<FbShareManager>();
			}
			return _Inst;
		}
	}

	private void OnDestroy()
	{
		_Inst = null;
	}

	private void Initialize()
	{
	}

	public void OnShare()
	{
		// When offline, a confirm dialog is shown instead of capturing.
		if (OfflineManager.Inst.IsOffline)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
			return;
		}
		LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 103.ToString(), Application.identifier);
		StartCoroutine(ICapture());
	}

	private System.Collections.IEnumerator SaveTexture(string filename)
	{
		yield return new WaitForSeconds(0.2f);
		// ReadPixels copies the current render target, so it runs after WaitForEndOfFrame, once
		// the frame is fully drawn.
		yield return new WaitForEndOfFrame();
		m_SaveTexture.ReadPixels(new Rect(0, 0, Screen.width * 1f, Screen.height * 1f), 0, 0);
		m_SaveTexture.Apply();
		yield return Yielders.EndOfFrame;
		byte[] bytes = m_SaveTexture.EncodeToPNG();
		System.IO.File.WriteAllBytes(filename, bytes);
		Debug.Log(string.Format("<color='#ff0000'>截屏了一张图片: {0}</color>", filename));
	}

	public System.Collections.IEnumerator ICapture()
	{
		yield return new WaitForSeconds(0.2f);
		string imagePath = string.Empty;
		string fliePath = string.Empty;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			imagePath = Application.persistentDataPath; // 截图保存的路径
			imagePath = imagePath + "/" + ImgName;
			fliePath = "file://" + imagePath;
		}
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			imagePath = Application.dataPath;
			imagePath = imagePath + "/" + ImgName;
			fliePath = "file:///" + imagePath;
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			imagePath = Application.dataPath;
			// In the editor, dataPath is the project's Assets folder, so removing /Assets saves
			// the file in the project root.
			imagePath = imagePath.Replace("/Assets", "");
			imagePath = imagePath + "/" + ImgName;
			fliePath = "file:///" + imagePath;
		}
		// The old file is removed first, so the wait below sees only the new capture.
		if (File.Exists(imagePath))
		{
			File.Delete(imagePath);
		}
		yield return Yielders.EndOfFrame;
		yield return SaveTexture(imagePath);
		while (!File.Exists(imagePath))
		{
			yield return Yielders.EndOfFrame;
		}
		Debug.Log("screencapture save success");
		WWW www = new WWW(fliePath);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			UILobby.Current.ShowMessageBoxOK(www.error, string.Empty, Localization.MsgBoxOK);
		}
		else
		{
			// The loaded texture replaces the capture texture and is what Upload encodes.
			m_SaveTexture = www.texture;
			Debug.Log("load screencapture success");
			Upload(m_SaveTexture, delegate
			{
				Debug.Log("upload screencapture success");
				GameMessages.HttpRequestGetFbShareUrl request = new GameMessages.HttpRequestGetFbShareUrl();
				request.downloadUrl = m_UploadInfo.downloadUrl;
				GameMessages.GameAsyncCallback callback = GameHttpManager.Inst.Send<GameMessages.HttpResponseGetFbShareUrl>(request, delegate(GameMessages.HttpResponseGetFbShareUrl response)
				{
					OnFbShare(response.shareUrl, m_UploadInfo.downloadUrl);
				});
				// The local file is deleted whether the upload succeeds or fails; the share URL
				// request completes later.
				if (File.Exists(imagePath))
				{
					File.Delete(imagePath);
				}
			}, delegate
			{
				Debug.Log("upload error");
				if (File.Exists(imagePath))
				{
					File.Delete(imagePath);
				}
			});
		}
	}

	private GameMessages.GameAsyncCallback Upload(Texture2D full, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.GameAsyncSequence seq = new GameMessages.GameAsyncSequence();
		seq.Add(delegate
		{
			GameMessages.HttpRequestUploadFbShareUrl request = new GameMessages.HttpRequestUploadFbShareUrl();
			GameMessages.GameAsyncCallback callback = GameHttpManager.Inst.Send<GameMessages.HttpResponseUploadFbShareUrl>(request, delegate(GameMessages.HttpResponseUploadFbShareUrl response)
			{
				m_UploadInfo = response;
			});
			return callback;
		});
		seq.Add(delegate
		{
			// Reads the m_UploadInfo stored by the first step's response, so it relies on the
			// steps running in order.
			GameMessages.GameAsyncCallback callback = GameUploadManager.Inst.Upload(m_UploadInfo.uploadUrl, m_UploadInfo.sign, full.EncodeToPNG());
			return callback;
		});
		return seq.Run(onSuccess, onFailure);
	}

	public static void OnFbShare(string shareUrl, string url)
	{
		Debug.Log("ShareUrl:" + LocalPlayerDatabase.FbShareUrl + shareUrl + "?img=" + url);
		// The link carries the uploaded image URL as img and a random r value, so each share gets
		// a different URI.
		FB.ShareLink(new Uri(shareUrl + "?img=" + url + "&r=" + UnityEngine.Random.Range(0f, 100000f)), string.Empty, string.Empty, null, HandleResult);
	}

	private static void HandleResult(IResult result)
	{
		// Null, failed or cancelled results report nothing; any other result reports the share
		// click event.
		if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled)
		{
			return;
		}
		if (!string.IsNullOrEmpty(result.RawResult))
		{
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 104.ToString(), Application.identifier);
		}
		else
		{
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 104.ToString(), Application.identifier);
		}
	}
}
