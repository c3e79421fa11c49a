// Stand-in for Unity's serializer as far as prefabs go: which fields are serialized, copying them when
// a GameObject is instantiated, and filling a new game component's serialized fields as a prefab would
// (a null Component or GameObject field gets a child object named after the field, art a blank placeholder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Prefab
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxGameDepth = 3;
		const int MaxObjectsPerFill = 400;

		static readonly List<Type> s_FillChain = new List<Type>();
		static int s_FillBudget;
		static readonly Dictionary<Type, List<FieldInfo>> s_Serialized = new Dictionary<Type, List<FieldInfo>>();
		static readonly Dictionary<string, Type> s_GameTypesByName = new Dictionary<string, Type>();
		static Assembly s_GameTypesOf;

		internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static IEnumerable<FieldInfo> AllFields(Type type, Type stopAt)
		{
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsStatic) yield return f;
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer || t == typeof(object)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsGenericType && !typeof(UnityEventBase).IsAssignableFrom(t)) return false;
			if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
			return t.IsSerializable && !t.IsAbstract;
		}

		internal static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType);
		}

		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			lock (s_Serialized)
			{
				if (s_Serialized.TryGetValue(type, out list)) return list;
			}
			list = new List<FieldInfo>();
			foreach (FieldInfo f in AllFields(type, typeof(MonoBehaviour)))
				if (IsSerializedField(f)) list.Add(f);
			lock (s_Serialized) s_Serialized[type] = list;
			return list;
		}

		// ---- Instantiate ----

		internal static void CopyTransform(Transform from, Transform to)
		{
			to.m_LocalPosition = from.m_LocalPosition;
			to.m_LocalRotation = from.m_LocalRotation;
			to.m_LocalScale = from.m_LocalScale;
			RectTransform a = from as RectTransform, b = to as RectTransform;
			if (a != null && b != null)
			{
				b.anchorMin = a.anchorMin;
				b.anchorMax = a.anchorMax;
				b.sizeDelta = a.sizeDelta;
				b.pivot = a.pivot;
			}
		}

		internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in AllFields(from.GetType(), typeof(Component)))
			{
				if (f.IsInitOnly && !typeof(IList).IsAssignableFrom(f.FieldType)) continue;
				bool engine = IsEngineType(f.DeclaringType);
				if (!engine && !IsSerializedField(f)) continue;
				if (engine && (f.DeclaringType == typeof(MonoBehaviour) || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
				object v = f.GetValue(from);
				if (f.IsInitOnly)
				{
					IList src = v as IList, dst = f.GetValue(to) as IList;
					if (src != null && dst != null && !dst.IsFixedSize && src != dst)
					{
						dst.Clear();
						foreach (object o in src) dst.Add(CopyValue(o, map, 0));
					}
					continue;
				}
				f.SetValue(to, CopyValue(v, map, 0));
			}
			Behaviour bf = from as Behaviour;
			if (bf != null) ((Behaviour)to).enabled = bf.enabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			Object o = v as Object;
			if (o != null)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			// A UnityEvent comes out as a fresh, empty event rather than a copy, unlike Unity's
			// Instantiate, which carries the event's persistent listeners over to the clone.
			if (v is UnityEventBase) return NewInstance(t) ?? v;
			if (depth > 8) return v;
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			if (t.IsSerializable && !IsEngineType(t) && !(v is Delegate))
			{
				object copy = NewInstance(t);
				if (copy == null) return v;
				foreach (FieldInfo f in AllFields(t, null))
					if (!f.IsInitOnly && IsSerializedField(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (Exception) { return null; }
		}

		internal static Object CloneAsset(Object original)
		{
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			// Every instance field, serialized or not, is copied by reference here, whereas
			// Unity's Instantiate of an asset copies only serialized data through its serializer.
			foreach (FieldInfo f in AllFields(original.GetType(), null))
				f.SetValue(copy, f.GetValue(original));
			copy.m_InstanceID = Object.NewInstanceID();
			copy.m_Destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// ---- filling a new component's fields as a prefab would ----

		internal static void Fill(Component c)
		{
			Type type = c.GetType();
			if (IsEngineType(type)) return;
			bool top = s_FillChain.Count == 0;
			if (top) s_FillBudget = MaxObjectsPerFill;
			s_FillChain.Add(type);
			try
			{
				foreach (FieldInfo f in SerializedFields(type))
				{
					if (f.GetValue(c) != null) continue;
					object v = DefaultFor(f, c);
					if (v != null) f.SetValue(c, v);
				}
			}
			finally
			{
				s_FillChain.RemoveAt(s_FillChain.Count - 1);
			}
		}

		static object DefaultFor(FieldInfo f, Component owner)
		{
			Type t = f.FieldType;
			if (t == typeof(string)) return "";
			if (typeof(GameObject) == t || typeof(Component).IsAssignableFrom(t))
				return ChildFor(f, owner);
			if (typeof(Object).IsAssignableFrom(t))
				return IsEngineType(t) && !t.IsAbstract ? Placeholder(t, f.Name) : null;
			return NewSerializable(t, 0);
		}

		static object NewSerializable(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			// Nested plain classes are built only down to depth 6 here, and a field of the class's
			// own type is skipped at any depth, while Unity's serializer goes on to a depth of
			// ten.
			if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsAbstract || depth > 6) return null;
			if (!IsSerializableType(t)) return null;
			object o = NewInstance(t);
			if (o == null || typeof(UnityEventBase).IsAssignableFrom(t)) return o;
			foreach (FieldInfo f in AllFields(t, null))
			{
				if (!IsSerializedField(f) || f.FieldType.IsValueType || f.GetValue(o) != null) continue;
				if (f.FieldType == t) continue;
				object v = NewSerializable(f.FieldType, depth + 1);
				if (v != null) f.SetValue(o, v);
			}
			return o;
		}

		internal static Object Placeholder(Type t, string name)
		{
			Object o = NewInstance(t) as Object;
			if (o != null) o.name = name;
			return o;
		}

		static Type GameTypeNamed(Assembly assembly, string name)
		{
			lock (s_GameTypesByName)
			{
				if (s_GameTypesOf != assembly)
				{
					s_GameTypesOf = assembly;
					s_GameTypesByName.Clear();
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && !t.IsNested && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && !s_GameTypesByName.ContainsKey(t.Name))
							s_GameTypesByName[t.Name] = t;
				}
				Type found;
				return s_GameTypesByName.TryGetValue(name, out found) ? found : null;
			}
		}

		static Type ComponentTypeFor(FieldInfo f, Type ownerType)
		{
			Type t = f.FieldType;
			string n = f.Name;
			if (n.StartsWith("m_")) n = n.Substring(2);
			n = n.TrimStart('_');
			if (n.Length > 0)
			{
				n = char.ToUpperInvariant(n[0]) + n.Substring(1);
				Type named = GameTypeNamed(ownerType.Assembly, n);
				if (named != null && t.IsAssignableFrom(named)) return named;
			}
			return t.IsAbstract || t.IsGenericTypeDefinition ? null : t;
		}

		static object ChildFor(FieldInfo f, Component owner)
		{
			Type t = f.FieldType;
			Type ct = t == typeof(GameObject) ? null : ComponentTypeFor(f, owner.GetType());
			if (t != typeof(GameObject) && ct == null) return null;
			bool game = ct != null && !IsEngineType(ct);
			if (game && (s_FillChain.Contains(ct) || s_FillChain.Count >= MaxGameDepth)) return null;
			if (s_FillBudget <= 0) return null;
			s_FillBudget--;
			GameObject go = new GameObject(f.Name);
			// Children of a UI object, and UI components, sit on a RectTransform as in a UI prefab.
			if (owner.transform is RectTransform || (ct != null && ct.Namespace != null && ct.Namespace.StartsWith("UnityEngine.UI")))
				go.AddComponent<RectTransform>();
			Engine.SetParent(go.transform, owner.transform, false);
			if (t == typeof(GameObject)) return go;
			return go.AddComponent(ct);
		}
	}
}
