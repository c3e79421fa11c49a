// Stand-in for UnityEngine.PlayerPrefs: kept in a JSON file under Application.persistentDataPath,
// written on every change so the values outlive the process.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly object s_Lock = new object();
		static Dictionary<string, JToken> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JToken> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, JToken>();
					string path = FilePath;
					if (File.Exists(path))
					{
						try
						{
							JObject o = JObject.Parse(File.ReadAllText(path));
							foreach (KeyValuePair<string, JToken> p in o) s_Values[p.Key] = p.Value;
						}
						catch (JsonException e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
					}
				}
				return s_Values;
			}
		}

		/// <summary>
		/// Every change rewrites the whole file at once in this stub, unlike Unity, which keeps
		/// changes in memory and writes them on Save or when the application quits.
		/// </summary>
		static void Set(string key, JToken value)
		{
			lock (s_Lock)
			{
				Values[key] = value;
				Write();
			}
		}

		static void Write()
		{
			JObject o = new JObject();
			foreach (KeyValuePair<string, JToken> p in Values) o[p.Key] = p.Value;
			File.WriteAllText(FilePath, o.ToString(Formatting.Indented));
		}

		static JToken Get(string key, JTokenType type)
		{
			lock (s_Lock)
			{
				JToken v;
				if (key == null || !Values.TryGetValue(key, out v)) return null;
				if (type == JTokenType.String) return v.Type == JTokenType.String ? v : null;
				return v.Type == JTokenType.Integer || v.Type == JTokenType.Float ? v : null;
			}
		}

		public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
		public static void SetFloat(string key, float value) { Set(key, new JValue(value)); }
		public static void SetString(string key, string value) { Set(key, new JValue(value ?? "")); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JToken v = Get(key, JTokenType.Integer);
			return v != null && v.Type == JTokenType.Integer ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JToken v = Get(key, JTokenType.Float);
			return v != null && v.Type == JTokenType.Float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JToken v = Get(key, JTokenType.String);
			return v != null ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock) return key != null && Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (key != null && Values.Remove(key)) Write();
			}
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Write();
			}
		}

		public static void Save()
		{
			lock (s_Lock) Write();
		}

		// A restart: the next read comes from the file again.
		internal static void Forget()
		{
			lock (s_Lock) s_Values = null;
		}
	}
}
