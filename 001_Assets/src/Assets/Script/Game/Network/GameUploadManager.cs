/*
 * Uploads a byte array as a multipart POST to a signed URL and reports the outcome through a
 * GameAsyncCallback. Upload starts the upload coroutine and returns the callback object, whose
 * onSuccess and onFailure the coroutine invokes. The coroutine builds the body with
 * SerializeMultipartForm and shows the lobby wait indicator during the request. It treats a
 * transport error, unparsable JSON or a nonzero code as failure and shows that failure in a
 * message box through ShowError.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using GameMessages;

//腾讯文件上传模块
public class GameUploadManager : MonoBehaviour 
{
	[Serializable]
	class Response
	{
		public string	message;
		/// <summary>
		/// Defaults to -1, so a reply without a code field still counts as a failure; only 0 is
		/// success.
		/// </summary>
		public int		code = -1;
	}
	
	public static GameUploadManager Inst;
	
	private void Awake()
	{
		if (Inst != null)
		{
			Destroy(gameObject);
			return; 
		}
		
        Inst = this;
        DontDestroyOnLoad(gameObject);
	}
	
	public GameAsyncCallback Upload(string url, string sign, byte[] data)
	{
		GameAsyncCallback callback = new GameAsyncCallback();
		StartCoroutine(TencentUpload(url, sign, data, callback));
		return callback;
	}
	
	//http://open.qcloud.com/document/product/650/1125
	IEnumerator TencentUpload(string url, string sign, byte[] data, GameAsyncCallback cb)
	{
		// Checked before ShowWait, so this early exit leaves no wait indicator to hide.
		if(string.IsNullOrEmpty(sign))
		{
			ShowError(string.Format(Localization.MsgBoxHttpError, Localization.ErrorNoSign), cb.onFailure);
			yield break;
		}

		UILobby.Current.ShowWait();
		
		Dictionary<string, object> form = new Dictionary<string, object>();
		form.Add("op", "upload");
		form.Add("sha", MathUtility.SHA1Encode(data));
		form.Add("biz_attr", string.Empty);
		form.Add("insertOnly", 0);
		
		// Fifteen dashes plus the current tick count in hexadecimal; the same string must appear
		// in the Content-Type header below and in every delimiter of the body.
		string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
		byte[] rawData = SerializeMultipartForm(boundary, form, data);
		
		var www = new UnityEngine.Networking.UnityWebRequest(url, "POST", new UnityEngine.Networking.DownloadHandlerBuffer(), new UnityEngine.Networking.UploadHandlerRaw(rawData));
		// Sends the body straight away instead of first waiting for a 100-continue reply.
		www.useHttpContinue = false;
		www.SetRequestHeader("Authorization", sign);
		www.SetRequestHeader("Content-Type", "multipart/form-data; boundary=" + boundary);
		
		yield return www.Send();
		
		UILobby.Current.HideWait();
		
		if (!string.IsNullOrEmpty(www.error))
		{
			ShowError(string.Format(Localization.MsgBoxHttpError, www.error), cb.onFailure);
			Debugger.LogWarning(string.Format("TencentUpload:{0}", www.error));
			yield break;
		}

		string json = www.downloadHandler.text;
		Response response = ParseJson(json);
		// A null response means the text did not parse as Response; the shown message then falls
		// back to the localized unknown-error text.
		if(response == null || response.code != 0)
		{
			string ret = response != null ? response.message : Localization.ErrorUnknown;
			Debugger.LogWarning(string.Format("TencentUpload:{0}", ret));
			ShowError(string.Format(Localization.MsgBoxHttpError, ret), cb.onFailure);
			yield break;
		}
		
		if(cb.onSuccess != null)
		{
			cb.onSuccess();
		}
	}

	void ShowError(string message, Delegates.VoidCallback onFailure)
	{
		// Without a lobby UI nothing is shown and onFailure is not invoked here.
		if(UILobby.Current != null)
		{
			UILobby.Current.ShowMessageBoxOK(message, Localization.MsgBoxOK, Localization.MsgBoxTitle, onFailure);
		}
	}
	
	Response ParseJson(string json)
	{
		try
		{
			// JsonUtility throws on malformed JSON; the catch turns that into null for the caller.
			return JsonUtility.FromJson(json, typeof(Response)) as Response;
		}
		catch (Exception)
		{
			return null;
		}
	}
	
	/// <summary>
	/// Each form entry is written as a boundary line, a Content-Disposition header, a blank line
	/// and its value. Then come a boundary, the fileContent part header, the raw file bytes and the
	/// closing boundary with two trailing dashes. Every delimiter starts with CRLF, so a value ends
	/// exactly where the next delimiter begins. Text parts are UTF-8 and delimiters are ASCII.
	/// </summary>
	private static byte[] SerializeMultipartForm(string boundary, Dictionary<string, object> data, byte[] fileData)
	{
		MemoryStream formStream	 = new MemoryStream();
		byte[] boundaryStart	 = System.Text.Encoding.ASCII   .GetBytes("\r\n--" + boundary + "\r\n");	// prepend "--" to match server-side boundaryString
		byte[] boundaryEnd		 = System.Text.Encoding.ASCII   .GetBytes("\r\n--" + boundary + "--\r\n");	// add a trailing "--" since ISAPI-handled servers seem to need "--\r\n" to detect the data ending
		
		StringBuilder formData = new StringBuilder();
		foreach (string key in data.Keys) 
		{
			formData.Append("\r\n--" + boundary + "\r\n");
		    formData.Append("Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n");
		    // Values go out through ToString, so the integer 0 is sent as the text "0".
		    formData.Append(data[key].ToString());
		}
			
		byte[] formRawData = Encoding.GetEncoding("utf-8").GetBytes(formData.ToString());
		formStream.Write(formRawData, 0, formRawData.Length);
		formStream.Write(boundaryStart, 0, boundaryStart.Length);
		   
		// provide file upload part
		string headerTemplate = string.Format("Content-Disposition: form-data; name=\"fileContent\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "fileContent.dat");
		byte[] headerbytes = Encoding.UTF8.GetBytes(headerTemplate);
		formStream.Write(headerbytes, 0, headerbytes.Length);
		   
		formStream.Write(fileData, 0, fileData.Length);
		
		formStream.Write(boundaryEnd, 0, boundaryEnd.Length);
		   
		formStream.Position = 0;
		byte[] buffer = new byte[formStream.Length];
		formStream.Read(buffer, 0, buffer.Length);
		formStream.Close();
		   
		return buffer;
	}
}
