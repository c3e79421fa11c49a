/*
 * Uploads voice data in two steps and fetches voice data by URL. UploadVoice first asks the HTTP
 * service for an upload address and signature, creates GameUploadManager if there is none yet,
 * then uploads the bytes. On success it reports the rounded-up length and the address; a failure
 * at either step calls onFailure. DownloadVoice runs a WWW coroutine on the lazily created
 * singleton.
 */
using System;
using System.Collections;
using GameMessages;
using UnityEngine;

// Uploads recorded voice (the address and signature from HttpRequestAudioUploadInfo, the file through
// GameUploadManager) and downloads voice by its address.
public class UploadVoiceManager : MonoBehaviour
{
	private static UploadVoiceManager s_Inst;

	public static UploadVoiceManager Inst
	{
		get
		{
			if (s_Inst == null)
			{
				GameObject go = new GameObject("UploadVoiceManager");
				// DontDestroyOnLoad keeps the singleton, and any download coroutine it runs, alive
				// across scene loads.
				DontDestroyOnLoad(go);
				s_Inst = go.AddComponent<UploadVoiceManager>();
			}
			return s_Inst;
		}
	}

	public void UploadVoice(float timeSec, byte[] data, AudioTypes type, Action<AudioUploadInfo> onSuccess, Action onFailure)
	{
		GameHttpManager.Inst.Send(new HttpRequestAudioUploadInfo(), delegate(HttpResponseAudioUploadInfo response)
		{
			if (GameUploadManager.Inst == null)
			{
				new GameObject("GameUploadManager").AddComponent<GameUploadManager>();
			}
			GameAsyncCallback upload = GameUploadManager.Inst.Upload(response.uploadUrl, response.sign, data);
			upload.onSuccess = delegate
			{
				AudioUploadInfo info = new AudioUploadInfo();
				// Length is rounded up to whole seconds: 2.1 s becomes 3.
				info.timeSec = (uint)Mathf.CeilToInt(timeSec);
				info.uploadUrl = response.uploadUrl;
				onSuccess(info);
			};
			upload.onFailure = delegate
			{
				onFailure();
			};
		}, null, delegate
		{
			onFailure();
		});
	}

	public void DownloadVoice(string url, Action<byte[]> onLoaded, Action onFailure)
	{
		StartCoroutine(Download(url, onLoaded, onFailure));
	}

	private IEnumerator Download(string url, Action<byte[]> onLoaded, Action onFailure)
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			onLoaded(www.bytes);
		}
		else if (onFailure != null)
		{
			onFailure();
		}
	}
}
