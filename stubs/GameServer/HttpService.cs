// Stand-in for the game's servers, HTTP part: GET gives the route XML that GameMessageRoute.Initialize reads
// (pointing back here); POST takes GameHttpManager's form (msg_id, msg as JSON) and answers with the JSON of that
// request's own response class, errorCode 0, or with DATA/<RequestClass>.json or DATA/<ResponseClass>.json if there.
// A GET naming a file of DATA (the loading scene's update list assetbundles.txt, its bundles) gives that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
	public class HttpService
	{
		const ushort BATCHING = 30000;

		readonly Server m_Server;
		HttpListener m_Listener;

		public HttpService(Server server)
		{
			m_Server = server;
		}

		public string Start(int port)
		{
			string url = null;
			for (int tries = 0; m_Listener == null; tries++)
			{
				url = "http://127.0.0.1:" + (port != 0 ? port : Server.FreePort()) + "/";
				var listener = new HttpListener();
				listener.Prefixes.Add(url);
				try
				{
					listener.Start();
					m_Listener = listener;
				}
				catch (HttpListenerException)
				{
					if (port != 0 || tries > 10)
					{
						throw;
					}
				}
			}
			Task.Run(Listen);
			return url;
		}

		public void Stop()
		{
			m_Listener.Close();
		}

		async Task Listen()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await m_Listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			string answer;
			string contentType = "application/json; charset=utf-8";
			try
			{
				if (SocialPhotos.Handle(m_Server, context))
				{
					return;
				}
				if (context.Request.HttpMethod == "POST")
				{
					Dictionary<string, string> form = ReadForm(context.Request);
					string id, msg;
					form.TryGetValue("msg_id", out id);
					form.TryGetValue("msg", out msg);
					answer = Answer(id == null ? (ushort)0 : ushort.Parse(id), msg);
				}
				else if (UpdateFile(context.Request.Url.AbsolutePath) != null)
				{
					byte[] file = File.ReadAllBytes(UpdateFile(context.Request.Url.AbsolutePath));
					context.Response.ContentLength64 = file.Length;
					context.Response.OutputStream.Write(file, 0, file.Length);
					context.Response.Close();
					return;
				}
				else
				{
					contentType = "text/xml; charset=utf-8";
					answer = "<route name=\"" + m_Server.BaseUrl + "\"><server url=\"" + m_Server.BaseUrl + "\" ip=\"127.0.0.1\" /></route>";
				}
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 500;
				answer = e.ToString();
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// The answer to one message: a batch answers each of its messages in order.
		public string Answer(ushort id, string msg)
		{
			JsonElement request = Parse(msg);
			if (id == BATCHING)
			{
				var sb = new StringBuilder("{\"errorCode\":0,\"errorMsg\":\"\",\"responses\":[");
				JsonElement requests;
				if (request.ValueKind == JsonValueKind.Object && request.TryGetProperty("requests", out requests) && requests.ValueKind == JsonValueKind.Array)
				{
					int i = 0;
					foreach (JsonElement item in requests.EnumerateArray())
					{
						if (i++ > 0)
						{
							sb.Append(',');
						}
						sb.Append(GameTypes.JsonString(Answer(ushort.Parse(Text(item, "msg_id")), Text(item, "msg"))));
					}
				}
				return sb.Append("]}").ToString();
			}

			Type requestType = GameTypes.ByID(id);
			Type responseType = requestType == null ? null : GameTypes.ResponseOf(requestType);
			if (requestType != null)
			{
				ReceivedMessages.Add(requestType.Name, msg);
			}
			if (responseType == null)
			{
				return "{\"errorCode\":0,\"errorMsg\":\"\"}";
			}
			// No store's receipt can be checked here: a purchase is never validated, whatever the data folder says.
			if (requestType.Name.StartsWith("HttpRequestValidateReceipt", StringComparison.Ordinal))
			{
				return "{\"errorCode\":1,\"errorMsg\":\"receipt not valid\"}";
			}
			string assets = StoreAssets.Answer(m_Server, requestType.Name);
			if (assets != null)
			{
				return assets;
			}
			string draw = LuckyToyDraws.Answer(m_Server, requestType.Name, request);
			if (draw != null)
			{
				return draw;
			}
			string file = DataFile(requestType.Name) ?? DataFile(responseType.Name);
			if (file != null)
			{
				return PlayerInfos.Answer(m_Server, requestType.Name, request, MailParcels.Answer(requestType.Name, request, File.ReadAllText(file)));
			}
			string photos = SocialPhotos.Answer(m_Server, requestType.Name, request);
			if (photos != null)
			{
				return photos;
			}
			string match = MatchAnswers.Answer(m_Server, requestType.Name, responseType);
			if (match != null)
			{
				return match;
			}
			string order = PaymentOrders.Answer(requestType.Name, Text(request, "goodsID"), responseType);
			if (order != null)
			{
				return order;
			}

			uint roleID;
			uint.TryParse(Text(request, "roleID"), out roleID);
			string account = Text(request, "openID");
			if (!string.IsNullOrEmpty(account) && responseType.GetField("roleID") != null)
			{
				roleID = m_Server.RoleFor(account);
			}
			else
			{
				account = null;
			}
			object response = GameTypes.New(responseType, 0);
			Apply(response, roleID, account, 0);
			uint followID;
			uint.TryParse(Text(request, "followID"), out followID);
			int join;
			int.TryParse(Text(request, "join"), out join);
			string start = GameRoom.StartAnswer(requestType.Name, join, followID, response);
			if (start != null)
			{
				return start;
			}
			UnionChat.Apply(requestType.Name, response);
			return PlayerInfos.Answer(m_Server, requestType.Name, request, GameTypes.ToJson(response));
		}

		// Fields a caller reads back from the stand-in: its own address, the caller's role, an auth key, the time.
		void Apply(object obj, uint roleID, string account, int depth)
		{
			foreach (FieldInfo fi in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type ft = fi.FieldType;
				string name = fi.Name;
				if (ft == typeof(string))
				{
					if (name == "ip" && obj.GetType().GetField("port") != null)
					{
						fi.SetValue(obj, "127.0.0.1");
					}
					else if (name == "serverPath")
					{
						fi.SetValue(obj, m_Server.BaseUrl);
					}
					else if (name.EndsWith("authKey", StringComparison.OrdinalIgnoreCase))
					{
						fi.SetValue(obj, "key" + roleID);
					}
					else if (name == "accountName" && account != null)
					{
						fi.SetValue(obj, account);
					}
				}
				else if (ft.IsPrimitive)
				{
					if (name == "port" || name == "portUdp" || name == "udpPort")
					{
						GameTypes.Set(obj, name, m_Server.NetPort);
					}
					else if (name == "roleID" && roleID != 0)
					{
						GameTypes.Set(obj, name, roleID);
					}
					else if (name == "serverTimeStamp" || name == "timeStamp" || name == "time")
					{
						GameTypes.Set(obj, name, Server.Now);
					}
				}
				else if (!ft.IsArray && !ft.IsEnum && ft.Namespace != "System" && depth < 4)
				{
					object value = fi.GetValue(obj);
					if (value != null && !(value is System.Collections.IEnumerable))
					{
						Apply(value, roleID, account, depth + 1);
						if (ft.IsValueType)
						{
							fi.SetValue(obj, value);
						}
					}
				}
			}
		}

		// A file the data folder holds under the GET path's last part (the update list, a bundle), or null.
		string UpdateFile(string urlPath)
		{
			string name = Path.GetFileName(urlPath);
			if (string.IsNullOrEmpty(m_Server.DataDir) || string.IsNullOrEmpty(name))
			{
				return null;
			}
			string path = Path.Combine(m_Server.DataDir, name);
			return File.Exists(path) ? path : null;
		}

		string DataFile(string name)
		{
			if (string.IsNullOrEmpty(m_Server.DataDir))
			{
				return null;
			}
			string path = Path.Combine(m_Server.DataDir, name + ".json");
			return File.Exists(path) ? path : null;
		}

		static JsonElement Parse(string json)
		{
			try
			{
				return JsonDocument.Parse(string.IsNullOrEmpty(json) ? "{}" : json).RootElement;
			}
			catch (JsonException)
			{
				return JsonDocument.Parse("{}").RootElement;
			}
		}

		static string Text(JsonElement obj, string name)
		{
			JsonElement value;
			if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(name, out value))
			{
				return null;
			}
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}

		// The fields of a urlencoded or multipart form, as WWWForm posts them.
		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			var form = new Dictionary<string, string>();
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			string type = request.ContentType ?? string.Empty;
			int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && b >= 0)
			{
				string boundary = "--" + type.Substring(b + 9).Trim('"');
				foreach (string part in body.Split(boundary))
				{
					int head = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
					int n = part.IndexOf("name=", StringComparison.Ordinal);
					if (head < 0 || n < 0 || n > head)
					{
						continue;
					}
					string name = part.Substring(n + 5, head - n - 5).Split(';', '\r')[0].Trim('"');
					string value = part.Substring(head + 4);
					form[name] = value.EndsWith("\r\n", StringComparison.Ordinal) ? value.Substring(0, value.Length - 2) : value;
				}
			}
			else
			{
				foreach (string pair in body.Split('&'))
				{
					int eq = pair.IndexOf('=');
					if (eq > 0)
					{
						form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
					}
				}
			}
			return form;
		}
	}
}
