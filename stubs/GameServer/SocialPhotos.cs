// Stand-in for the game's photo storage (the cloud file host the photo upload posts to, and the server's list of
// a player's photos): the start-upload answer names upload URLs on this stand-in, a POST there keeps the posted
// body and answers {"code":0} as the host does, a GET there gives it back, and the end-upload and the photo
// list (when the data folder gives no answer of its own) name the photos uploaded so far.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	static class SocialPhotos
	{
		const string Path = "photos/";

		// Per stand-in (by its base URL): the posted files, the photos uploaded, the last photo id given.
		static readonly Dictionary<string, byte[]> s_Files = new Dictionary<string, byte[]>();
		static readonly Dictionary<string, List<int>> s_Uploaded = new Dictionary<string, List<int>>();
		static int s_NextID;

		// A POST to or GET of an upload URL: answered here (true), else left to the message service.
		public static bool Handle(Server server, HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimStart('/');
			if (!path.StartsWith(Path, StringComparison.Ordinal))
			{
				return false;
			}
			path = server.BaseUrl + path;
			byte[] answer;
			lock (s_Files)
			{
				if (context.Request.HttpMethod == "POST")
				{
					var body = new MemoryStream();
					context.Request.InputStream.CopyTo(body);
					s_Files[path] = body.ToArray();
					answer = Encoding.UTF8.GetBytes("{\"code\":0,\"message\":\"\"}");
				}
				else if (!s_Files.TryGetValue(path, out answer))
				{
					context.Response.StatusCode = 404;
					answer = new byte[0];
				}
			}
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
			return true;
		}

		// The answer to a photo message, or null for the message service's own.
		public static string Answer(Server server, string request, JsonElement message)
		{
			JsonElement value;
			int id = 0;
			if (message.ValueKind == JsonValueKind.Object && message.TryGetProperty("id", out value) && value.ValueKind == JsonValueKind.Number)
			{
				id = value.GetInt32();
			}
			lock (s_Files)
			{
				List<int> uploaded;
				if (!s_Uploaded.TryGetValue(server.BaseUrl, out uploaded))
				{
					uploaded = new List<int>();
					s_Uploaded.Add(server.BaseUrl, uploaded);
				}
				if (request == "HttpRequestStartUploadPhoto")
				{
					int next = ++s_NextID;
					return "{\"errorCode\":0,\"id\":" + next + ",\"sign\":\"sign" + next + "\",\"uploadIconURL\":\"" + Url(server, next, "icon") +
						"\",\"uploadFullURL\":\"" + Url(server, next, "full") + "\"}";
				}
				if (request == "HttpRequestEndUploadPhoto")
				{
					if (!uploaded.Contains(id))
					{
						uploaded.Add(id);
					}
					return "{\"errorCode\":0,\"id\":" + id + ",\"iconURL\":\"" + Url(server, id, "icon") + "\",\"fullURL\":\"" + Url(server, id, "full") + "\",\"reviewState\":2}";
				}
				if (request == "HttpRequestDeletePhoto")
				{
					uploaded.Remove(id);
				}
				if (request == "HttpRequestPhotoList" && uploaded.Count > 0)
				{
					var ids = new List<string>();
					var icons = new List<string>();
					var fulls = new List<string>();
					var zeros = new List<string>();
					var states = new List<string>();
					foreach (int photo in uploaded)
					{
						ids.Add(photo.ToString());
						icons.Add("\"" + Url(server, photo, "icon") + "\"");
						fulls.Add("\"" + Url(server, photo, "full") + "\"");
						zeros.Add("0");
						states.Add("2");
					}
					return "{\"errorCode\":0,\"id\":[" + string.Join(",", ids) + "],\"iconURL\":[" + string.Join(",", icons) + "],\"fullURL\":[" + string.Join(",", fulls) +
						"],\"reviewState\":[" + string.Join(",", states) + "],\"praisedTimes\":[" + string.Join(",", zeros) + "],\"scanedTimes\":[" + string.Join(",", zeros) +
						"],\"isPraised\":[" + string.Join(",", zeros.ConvertAll(z => "false")) + "]}";
				}
			}
			return null;
		}

		static string Url(Server server, int id, string size)
		{
			return server.BaseUrl + Path + id + "-" + size;
		}
	}
}
