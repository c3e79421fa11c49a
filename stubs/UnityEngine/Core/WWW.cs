// Stand-in for UnityEngine.WWW and WWWForm: real HTTP with HttpClient; a coroutine waits on it
// (it is a CustomYieldInstruction) until the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal static class Http
	{
		internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		internal sealed class Result
		{
			public byte[] Bytes = new byte[0];
			public string Error;
			public long Code;
			public Dictionary<string, string> Headers = new Dictionary<string, string>();
		}

		// Only this machine is reached here: a host elsewhere is never contacted and answers as unreachable.
		internal static bool IsThisMachine(string url)
		{
			Uri u;
			return !Uri.TryCreate(url, UriKind.Absolute, out u) || u.IsLoopback;
		}

		internal static async Task<Result> Send(string method, string url, byte[] body, Dictionary<string, string> headers)
		{
			Result r = new Result();
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					r.Bytes = await System.IO.File.ReadAllBytesAsync(new Uri(url).LocalPath).ConfigureAwait(false);
					r.Code = 200;
					return r;
				}
				if (!IsThisMachine(url))
				{
					r.Error = "Cannot resolve destination host";
					return r;
				}
				HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url);
				string contentType = null;
				if (body != null) req.Content = new ByteArrayContent(body);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				if (req.Content != null)
				{
					req.Content.Headers.Remove("Content-Type");
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
				}
				using (HttpResponseMessage resp = await Client.SendAsync(req).ConfigureAwait(false))
				{
					r.Code = (long)resp.StatusCode;
					r.Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) r.Headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) r.Headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					if (!resp.IsSuccessStatusCode) r.Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				r.Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException != null ? e.InnerException.Message : e.Message);
			}
			return r;
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Task<Http.Result> m_Task;
		readonly string m_Url;

		public WWW(string url) : this(url, null, null, "GET") { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, "POST") { }
		public WWW(string url, byte[] postData) : this(url, postData, null, "POST") { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, "POST") { }

		WWW(string url, byte[] body, Dictionary<string, string> headers, string method)
		{
			m_Url = url;
			m_Task = Http.Send(body == null ? "GET" : method, url, body, headers);
		}

		public override bool keepWaiting { get { return !m_Task.IsCompleted; } }
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 here. Unity reports fractions while the transfer runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string url { get { return m_Url; } }

		Http.Result Result { get { return m_Task.IsCompleted ? m_Task.Result : null; } }

		public string error { get { Http.Result r = Result; return r != null ? r.Error : null; } }
		public byte[] bytes { get { Http.Result r = Result; return r != null ? r.Bytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { byte[] b = bytes; return Encoding.UTF8.GetString(b); } }
		public Dictionary<string, string> responseHeaders { get { Http.Result r = Result; return r != null ? r.Headers : new Dictionary<string, string>(); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public Texture2D textureNonReadable { get { return texture; } }
		/// <summary>
		/// Always an empty clip of zero samples named after the URL, whatever was downloaded. Unity
		/// decodes the downloaded audio.
		/// </summary>
		public AudioClip audioClip { get { return AudioClip.Create(m_Url, 0, 1, 44100, false); } }
		public AudioClip GetAudioClip() { return audioClip; }
		public AudioClip GetAudioClip(bool threeD) { return audioClip; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return audioClip; }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		/// <summary>
		/// Does nothing here. In Unity it stops the transfer and frees its resources.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		/// <summary>
		/// The encoding argument is ignored, so the result is always UTF-8 escaped. Unity escapes
		/// with the given encoding.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
		public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }

	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();

		public WWWForm() { m_Headers["Content-Type"] = "application/x-www-form-urlencoded"; }

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// Sends the bytes as a base64 text field in the url-encoded body. Unity switches the form
		/// to multipart/form-data with a file part.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }

		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(m_Headers); } }

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public sealed class Ping
	{
		readonly System.Net.NetworkInformation.Ping m_Ping = new System.Net.NetworkInformation.Ping();
		readonly Task<System.Net.NetworkInformation.PingReply> m_Task;

		public Ping(string address)
		{
			ip = address;
			// Only a loopback address is pinged. For any other address the task stays null, so
			// isDone is true at once and time is -1, while Unity pings the real host.
			try { m_Task = Http.IsThisMachine("http://" + address + "/") ? m_Ping.SendPingAsync(address, 2000) : null; }
			catch (Exception) { m_Task = null; }
		}

		public string ip { get; private set; }
		public bool isDone { get { return m_Task == null || m_Task.IsCompleted; } }

		public int time
		{
			get
			{
				if (m_Task == null || !m_Task.IsCompleted || m_Task.IsFaulted) return -1;
				return m_Task.Result.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)m_Task.Result.RoundtripTime : -1;
			}
		}

		public void DestroyPing() { m_Ping.Dispose(); }
	}
}
