// Stand-in for the game's servers: finds the game's own message classes in Assembly-CSharp by their
// attributes and names (no class of the game is named in code, so this builds whatever of the game compiles),
// fills an answer of a message class, writes it as JSON, and packs LightNet packets through the game's encoder
// (a copy of the game assembly of its own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text;

namespace GameServer
{
	public static class GameTypes
	{
		// The server's own copy of the game assembly: the encoder's buffers and caches are static, and a player
		// in the same process uses its copy from its own thread.
		public static readonly Assembly Game = new AssemblyLoadContext("GameServer").LoadFromAssemblyPath(
			Path.Combine(Path.GetDirectoryName(typeof(GameTypes).Assembly.Location), "Assembly-CSharp.dll"));
		static readonly Dictionary<ushort, Type> s_ID2Type = new Dictionary<ushort, Type>();
		static readonly Dictionary<string, Type> s_Name2Type = new Dictionary<string, Type>();
		static readonly Type s_Packet = Game.GetType("LightNet.BinaryPacket");
		static readonly MethodInfo s_Pack = Method("LightNet.LightMessageEncoder", "PackMessage");
		static readonly MethodInfo s_UnPack = Method("LightNet.LightMessageDecoder", "UnPackMessage");
		static readonly object s_CodecLock = new object();

		static GameTypes()
		{
			Type[] types;
			try
			{
				types = Game.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = Array.FindAll(e.Types, t => t != null);
			}
			foreach (Type type in types)
			{
				ushort id = MessageID(type);
				if (id != 0 && !s_ID2Type.ContainsKey(id))
				{
					s_ID2Type.Add(id, type);
					s_Name2Type[type.Name] = type;
				}
			}
			// Some messages take their sender's login in a field initializer (CmdLoginUdp's roleID): the copy decodes with one.
			Game.GetType("LocalPlayerDatabase").GetField("LoginInfo").SetValue(null, New(Game.GetType("GameMessages.HttpResponseLogin"), 0));
		}

		static MethodInfo Method(string type, string name)
		{
			Type t = Game.GetType(type);
			return t == null ? null : t.GetMethod(name, BindingFlags.Public | BindingFlags.Static);
		}

		static ushort MessageID(Type type)
		{
			foreach (object attr in type.GetCustomAttributes(false))
			{
				if (attr.GetType().FullName == "LightNet.MessageID")
				{
					return Convert.ToUInt16(attr.GetType().GetField("id").GetValue(attr));
				}
			}
			return 0;
		}

		public static Type ByID(ushort id)
		{
			Type type;
			return s_ID2Type.TryGetValue(id, out type) ? type : null;
		}

		public static Type ByName(string name)
		{
			Type type;
			return s_Name2Type.TryGetValue(name, out type) ? type : null;
		}

		// The response class a request class answers with: T of its HttpRequestBase<T>.
		public static Type ResponseOf(Type request)
		{
			for (Type t = request; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition().Name == "HttpRequestBase`1")
				{
					return t.GetGenericArguments()[0];
				}
			}
			return null;
		}

		public static bool CanPack
		{
			get { return s_Packet != null && s_Pack != null && s_UnPack != null; }
		}

		// A message of the class named, every field filled (empty strings and arrays, nested objects), then the values given.
		public static object Make(string name, params object[] fieldValues)
		{
			Type type = ByName(name);
			if (type == null)
			{
				return null;
			}
			object obj = New(type, 0);
			for (int i = 0; i + 1 < fieldValues.Length; i += 2)
			{
				Set(obj, (string)fieldValues[i], fieldValues[i + 1]);
			}
			return obj;
		}

		public static void Set(object obj, string field, object value)
		{
			FieldInfo fi = obj.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			if (fi != null && value != null)
			{
				fi.SetValue(obj, fi.FieldType.IsEnum ? Enum.ToObject(fi.FieldType, value) : Convert.ChangeType(value, fi.FieldType, CultureInfo.InvariantCulture));
			}
		}

		public static T Get<T>(object obj, string field)
		{
			FieldInfo fi = obj == null ? null : obj.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			object value = fi == null ? null : fi.GetValue(obj);
			if (value == null)
			{
				return default(T);
			}
			return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public static object GetObject(object obj, string field)
		{
			FieldInfo fi = obj == null ? null : obj.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			return fi == null ? null : fi.GetValue(obj);
		}

		public static object New(Type type, int depth)
		{
			object obj;
			try
			{
				obj = Activator.CreateInstance(type, true);
			}
			catch (Exception)
			{
				obj = RuntimeHelpers.GetUninitializedObject(type);
			}
			Fill(obj, depth);
			return obj;
		}

		// Fills the null fields of obj as Unity's serializer would: "" for strings, empty arrays and lists, nested objects.
		public static void Fill(object obj, int depth)
		{
			foreach (FieldInfo fi in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (fi.IsInitOnly || fi.IsDefined(typeof(NonSerializedAttribute), false))
				{
					continue;
				}
				Type ft = fi.FieldType;
				object value = fi.GetValue(obj);
				if (value != null && !ft.IsValueType)
				{
					continue;
				}
				if (ft == typeof(string))
				{
					fi.SetValue(obj, string.Empty);
				}
				else if (ft.IsArray)
				{
					fi.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					fi.SetValue(obj, Activator.CreateInstance(ft));
				}
				else if (IsPlainObject(ft) && depth < 6)
				{
					if (ft.IsValueType)
					{
						Fill(value, depth + 1);
						fi.SetValue(obj, value);
					}
					else
					{
						fi.SetValue(obj, New(ft, depth + 1));
					}
				}
			}
		}

		static bool IsPlainObject(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t.IsPointer || t == typeof(decimal) || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
			{
				return false;
			}
			if (typeof(IDictionary).IsAssignableFrom(t) || t.Namespace == "System" || (t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal) && !t.IsValueType))
			{
				return false;
			}
			return t.IsValueType || t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null;
		}

		// The public fields of obj as JSON, as Unity's JsonUtility writes them.
		public static string ToJson(object obj)
		{
			var sb = new StringBuilder();
			WriteJson(sb, obj, 0);
			return sb.ToString();
		}

		static void WriteJson(StringBuilder sb, object value, int depth)
		{
			if (value == null || depth > 12)
			{
				sb.Append("null");
				return;
			}
			Type t = value.GetType();
			if (value is string)
			{
				WriteString(sb, (string)value);
			}
			else if (value is bool)
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (t.IsEnum)
			{
				sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			}
			else if (t.IsPrimitive || value is decimal)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else if (value is IList)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
					{
						sb.Append(',');
					}
					first = false;
					WriteJson(sb, item, depth + 1);
				}
				sb.Append(']');
			}
			else
			{
				sb.Append('{');
				bool first = true;
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (fi.IsDefined(typeof(NonSerializedAttribute), false) || typeof(IDictionary).IsAssignableFrom(fi.FieldType) || typeof(Delegate).IsAssignableFrom(fi.FieldType))
					{
						continue;
					}
					if (!first)
					{
						sb.Append(',');
					}
					first = false;
					WriteString(sb, fi.Name);
					sb.Append(':');
					object v = fi.GetValue(value);
					if (v == null && fi.FieldType == typeof(string))
					{
						v = string.Empty;
					}
					WriteJson(sb, v, depth + 1);
				}
				sb.Append('}');
			}
		}

		public static string JsonString(string s)
		{
			var sb = new StringBuilder();
			WriteString(sb, s);
			return sb.ToString();
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}

		// A message through the game's LightMessageEncoder: its protocol id (the message id for binary ones, 10352 for JSON) and bytes.
		public static byte[] Pack(object msg, out ushort protocalID)
		{
			lock (s_CodecLock)
			{
				object packet = s_Pack.Invoke(null, new object[] { msg });
				protocalID = (ushort)s_Packet.GetField("protocalID").GetValue(packet);
				int length = (int)s_Packet.GetField("Length").GetValue(packet);
				byte[] data = (byte[])s_Packet.GetField("data").GetValue(packet);
				byte[] copy = new byte[length];
				if (data != null)
				{
					Buffer.BlockCopy(data, 0, copy, 0, length);
				}
				return copy;
			}
		}

		// Bytes of one packet through the game's LightMessageDecoder; null if it can't be read.
		public static object UnPack(ushort protocalID, byte[] data)
		{
			object packet = Activator.CreateInstance(s_Packet);
			s_Packet.GetField("protocalID").SetValue(packet, protocalID);
			s_Packet.GetField("data").SetValue(packet, data);
			s_Packet.GetField("Length").SetValue(packet, data.Length);
			lock (s_CodecLock)
			{
				try
				{
					return s_UnPack.Invoke(null, new object[] { packet });
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
	}
}
