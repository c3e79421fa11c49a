// Stand-in for UnityEngine.JsonUtility: Unity's rules (public and [SerializeField] fields of [Serializable]
// types, arrays and lists; no properties, no dictionaries) handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		sealed class UnityContractResolver : DefaultContractResolver
		{
			internal List<MemberInfo> Members(Type objectType) { return GetSerializableMembers(objectType); }

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> list = new List<MemberInfo>();
				List<Type> chain = new List<Type>();
				for (Type t = objectType; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
					chain.Insert(0, t);
				foreach (Type t in chain)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && Prefab.IsSerializedField(f) && !typeof(Object).IsAssignableFrom(f.FieldType)) list.Add(f);
				return list;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				p.ValueProvider = new NoNulls(p.ValueProvider, p.PropertyType);
				return p;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract c = base.CreateObjectContract(objectType);
				if (c.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
					c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
				return c;
			}
		}

		// As the engine writes them: a null string is "", a null array or list is empty.
		sealed class NoNulls : IValueProvider
		{
			readonly IValueProvider m_Inner;
			readonly Type m_Type;

			public NoNulls(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }

			public void SetValue(object target, object value) { m_Inner.SetValue(target, value); }

			public object GetValue(object target)
			{
				object v = m_Inner.GetValue(target);
				if (v != null || m_Type.IsValueType) return v;
				if (m_Type == typeof(string)) return "";
				if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
				if (m_Type.IsGenericType && m_Type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(m_Type);
				return null;
			}
		}

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContractResolver(),
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Error = (sender, args) => args.ErrorContext.Handled = true
		};

		static readonly JsonSerializerSettings s_Strict = new JsonSerializerSettings
		{
			ContractResolver = s_Settings.ContractResolver,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			MissingMemberHandling = MissingMemberHandling.Ignore
		};

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		/// <summary>
		/// A MonoBehaviour or ScriptableObject type is built here like any other class, through an
		/// uninitialized instance, while Unity throws an ArgumentException for it.
		/// </summary>
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (type == null) throw new ArgumentNullException("type");
			// Malformed JSON fails as in Unity; a value of the wrong type (false for an int) is skipped, as in Unity.
			try { return NoNullFields(Newtonsoft.Json.Linq.JToken.Parse(json).ToObject(type, JsonSerializer.Create(s_Settings)), 0); }
			catch (JsonReaderException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
			catch (JsonSerializationException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}

		// As the engine reads them: a field the JSON leaves out is "", an empty array or list, a new object
		// (to the engine's depth limit), never null.
		static object NoNullFields(object obj, int depth)
		{
			if (obj == null || depth > 7 || obj is string || obj.GetType().IsPrimitive || obj.GetType().IsEnum) return obj;
			System.Collections.IList list = obj as System.Collections.IList;
			if (list != null)
			{
				foreach (object item in list) NoNullFields(item, depth + 1);
				return obj;
			}
			foreach (MemberInfo m in ((UnityContractResolver)s_Settings.ContractResolver).Members(obj.GetType()))
			{
				FieldInfo f = (FieldInfo)m;
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (Prefab.IsSerializableType(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(t);
					if (v == null) continue;
					f.SetValue(obj, v);
				}
				if (!t.IsValueType || !t.IsPrimitive) NoNullFields(v, depth + 1);
			}
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			// These settings have no error handler, so malformed JSON or a value of the wrong type
			// throws Newtonsoft's own exception here, while Unity throws an ArgumentException for
			// malformed JSON and skips mismatched values.
			JsonConvert.PopulateObject(json, objectToOverwrite, s_Strict);
		}
	}
}
