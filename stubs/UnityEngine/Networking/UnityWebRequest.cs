// Stand-in for UnityEngine.Networking: UnityWebRequest and its handlers, real HTTP with HttpClient.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data = new byte[0];
		public byte[] data { get { return m_Data; } }
		public string text { get { return Encoding.UTF8.GetString(m_Data); } }
		public bool isDone { get; internal set; }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbHEAD = "HEAD";
		public const string kHttpVerbDELETE = "DELETE";

		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		Task<Http.Result> m_Task;
		UnityWebRequestAsyncOperation m_Operation;

		public UnityWebRequest() { method = kHttpVerbGET; }
		public UnityWebRequest(string url) : this() { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public Uri uri { get { return new Uri(url); } set { url = value.ToString(); } }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		/// <summary>
		/// Not passed to the request: the shared client's fixed 60-second timeout applies whatever
		/// is set here. In Unity, 0 means no timeout.
		/// </summary>
		public int timeout { get; set; }
		public bool useHttpContinue { get; set; } = true;
		public int redirectLimit { get; set; } = 32;
		public bool chunkedTransfer { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;

		Http.Result Done { get { return m_Task != null && m_Task.IsCompleted ? m_Task.Result : null; } }

		public bool isDone { get { return Done != null; } }
		public string error { get { Http.Result r = Done; return r != null ? r.Error : null; } }
		public long responseCode { get { Http.Result r = Done; return r != null ? r.Code : 0; } }
		public bool isNetworkError { get { Http.Result r = Done; return r != null && r.Error != null && r.Code == 0; } }
		public bool isHttpError { get { Http.Result r = Done; return r != null && r.Code >= 400; } }
		/// <summary>
		/// Only 0 or 1 here. Unity reports fractions during the transfer.
		/// </summary>
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public ulong downloadedBytes { get { Http.Result r = Done; return r != null ? (ulong)r.Bytes.Length : 0; } }

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }
		public string GetRequestHeader(string name) { string v; return m_Headers.TryGetValue(name, out v) ? v : null; }
		public string GetResponseHeader(string name) { Http.Result r = Done; string v; return r != null && r.Headers.TryGetValue(name.ToUpperInvariant(), out v) ? v : null; }
		public Dictionary<string, string> GetResponseHeaders() { Http.Result r = Done; return r != null ? r.Headers : null; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call returns the first operation and sends nothing. Unity throws
			// InvalidOperationException when a request is sent twice.
			if (m_Operation != null) return m_Operation;
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			Dictionary<string, string> headers = new Dictionary<string, string>(m_Headers);
			if (uploadHandler != null && uploadHandler.contentType != null && !headers.ContainsKey("Content-Type")) headers["Content-Type"] = uploadHandler.contentType;
			m_Task = Http.Send(method, url, uploadHandler != null ? uploadHandler.m_Data : null, headers);
			UnityWebRequestAsyncOperation op = m_Operation;
			m_Task.ContinueWith(t =>
			{
				if (downloadHandler != null)
				{
					downloadHandler.m_Data = t.Result.Bytes;
					downloadHandler.isDone = true;
				}
				op.m_Progress = 1f;
				op.m_IsDone = true;
			});
			return m_Operation;
		}

		public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

		/// <summary>
		/// Does nothing, so the request runs to its end. In Unity, Abort stops it.
		/// </summary>
		public void Abort() { }
		/// <summary>
		/// Empty here. Unity frees the request and, by the two dispose flags, its handlers.
		/// </summary>
		public void Dispose() { }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
		public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
		public static UnityWebRequest Post(string uri, string postData)
		{
			UploadHandlerRaw up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(EscapeURL(postData)));
			up.contentType = "application/x-www-form-urlencoded";
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
		}
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UploadHandlerRaw up = new UploadHandlerRaw(formData.data);
			up.contentType = "application/x-www-form-urlencoded";
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
		}
		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
			return Post(uri, form);
		}

		public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
		public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }
	}
}
