// Stand-in for the Unity player's engine loop (no public API; PlayerLoopHost is the host's door to it):
// object lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy called by name,
// whatever their access), coroutines, Invoke, Destroy at the end of the frame, Instantiate cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Next;
			public float Repeat;
		}

		sealed class DestroyEntry
		{
			public Object Target;
			public float At;
		}

		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int s_Suspend;

		internal static bool s_QuitRequested;

		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- reset (a fresh start, for a restart or between tests) ----

		internal static void Reset()
		{
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_PendingStart.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_Suspend = 0;
			s_QuitRequested = false;
		}

		// ---- objects ----

		internal static void InitGameObject(GameObject go, string name, bool asset)
		{
			go.name = name;
			go.m_IsAsset = asset;
			Transform t = (Transform)CreateComponent(go, typeof(Transform));
			go.m_Transform = t;
			if (!asset)
			{
				s_GameObjects.Add(go);
				go.m_SceneHandle = SceneManager.s_ActiveHandle;
			}
		}

		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed) yield return go;
		}

		internal static int RootSiblingIndex(Transform t)
		{
			// Root objects of every scene are numbered together here, in creation order, and a
			// transform that is not a root gives 0, whereas Unity numbers roots within their own
			// scene.
			int i = 0;
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Transform.m_Parent != null) continue;
				if (go.m_Transform == t) return i;
				i++;
			}
			return 0;
		}

		internal static Scene GetScene(GameObject go)
		{
			return SceneManager.SceneByHandle(go.m_Transform.root.m_GameObject.m_SceneHandle);
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			go.m_Transform.root.m_GameObject.m_SceneHandle = SceneManager.DontDestroyOnLoadHandle;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type))
			{
				foreach (GameObject go in LiveGameObjects())
					if (go.activeInHierarchy) yield return go;
				yield break;
			}
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(Object)) yield break;
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- components ----

		static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_InstanceID = Object.NewInstanceID();
			c.m_GameObject = go;
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				try { ctor.Invoke(c, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.m_IsAsset) s_Behaviours.Add(mb);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent asking for invalid type");
				return null;
			}
			if (type == typeof(Transform)) return go.m_Transform;
			if (type == typeof(RectTransform)) return ToRectTransform(go);
			if (type.IsAbstract || type.IsGenericTypeDefinition)
			{
				Debug.LogError("Cannot add component of abstract type " + type.Name);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && !t.IsAbstract && go.GetComponent(t) == null)
						AddComponent(go, t, fill);
			Component c = CreateComponent(go, type);
			if (fill && !go.m_IsAsset) Prefab.Fill(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && s_Suspend == 0 && !c.m_Destroyed && go.activeInHierarchy)
				ActivateBehaviour(mb);
			return c;
		}

		static RectTransform ToRectTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			RectTransform rt = old as RectTransform;
			if (rt != null) return rt;
			rt = (RectTransform)RuntimeHelpers.GetUninitializedObject(typeof(RectTransform));
			rt.m_InstanceID = Object.NewInstanceID();
			typeof(RectTransform).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(rt, null);
			rt.m_GameObject = go;
			rt.m_Parent = old.m_Parent;
			rt.m_Children.AddRange(old.m_Children);
			foreach (Transform child in rt.m_Children) child.m_Parent = rt;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			if (old.m_Parent != null)
			{
				int i = old.m_Parent.m_Children.IndexOf(old);
				old.m_Parent.m_Children[i] = rt;
			}
			go.m_Components[go.m_Components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
			return rt;
		}

		// ---- activation ----

		static void ActivateBehaviour(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Destroyed || !go.activeInHierarchy) return;
			if (mb.enabled && !mb.m_LiveEnabled)
			{
				mb.m_LiveEnabled = true;
				Call(mb, "OnEnable");
				if (!mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed) ActivateBehaviour(mb);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed) Activate(child.m_GameObject);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				StopCoroutines(mb, null, null, null);
				if (mb.m_LiveEnabled)
				{
					mb.m_LiveEnabled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}

		static void ActiveChanged(GameObject go, bool was)
		{
			if (s_Suspend > 0 || go.m_IsAsset) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_ActiveSelf == value || go.m_Destroyed) return;
			bool was = go.activeInHierarchy;
			go.m_ActiveSelf = value;
			ActiveChanged(go, was);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || s_Suspend > 0 || !mb.m_Awoken) return;
			if (!mb.m_GameObject.activeInHierarchy) return;
			if (mb.enabled && !mb.m_LiveEnabled)
			{
				mb.m_LiveEnabled = true;
				Call(mb, "OnEnable");
				if (!mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
			}
			else if (!mb.enabled && mb.m_LiveEnabled)
			{
				mb.m_LiveEnabled = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
		{
			if (p != null && p.IsChildOf(t))
			{
				Debug.LogError("Cannot make a GameObject a child of itself or of its children");
				return;
			}
			GameObject go = t.m_GameObject;
			bool was = go.activeInHierarchy;
			Vector3 wp = t.position;
			Quaternion wr = t.rotation;
			Vector3 ws = t.lossyScale;
			if (t.m_Parent != null)
			{
				if (p == null) go.m_SceneHandle = t.root.m_GameObject.m_SceneHandle;
				t.m_Parent.m_Children.Remove(t);
			}
			t.m_Parent = p;
			if (p != null) p.m_Children.Add(t);
			if (worldPositionStays)
			{
				t.position = wp;
				t.rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				t.m_LocalScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
			}
			ActiveChanged(go, was);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(key, out found)) return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(AllInstance))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
				if (found != null) break;
			}
			lock (s_Methods) s_Methods[key] = found;
			return found;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			object r = Invoke(m, mb, null);
			IEnumerator e = r as IEnumerator;
			// Any message method that returns an IEnumerator is run as a coroutine here, Awake and
			// Update included, whereas Unity runs only some messages, such as Start, as
			// coroutines.
			if (e != null && !mb.m_Destroyed) StartCoroutine(mb, e, null);
			return true;
		}

		internal static bool CallWithArg(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m != null)
			{
				ParameterInfo p = m.GetParameters()[0];
				object arg = value;
				if (arg != null && !p.ParameterType.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception) { m = null; }
				}
				if (m != null)
				{
					object r = Invoke(m, mb, new object[] { arg });
					if (r is IEnumerator && !mb.m_Destroyed) StartCoroutine(mb, (IEnumerator)r, null);
					return true;
				}
			}
			return Call(mb, name);
		}

		internal static bool SendMessageTo(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				any |= value != null ? CallWithArg(mb, name, value) : (Call(mb, name) || CallWithArg(mb, name, null));
			}
			return any;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : FindMethod(mb.GetType(), name, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Invoke(m, mb, value != null ? new object[] { value } : null) as IEnumerator;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; break; }
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					break;
				}
				if (co.m_Done) break;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) co.m_Done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = y;
				co.m_WaitFrame = Time.frameCount;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) co.m_ResumeAt = Time.time + ws.m_Seconds;
				break;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.m_WaitFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (!Ready(co, endOfFrame)) continue;
				co.m_Wait = null;
				Advance(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string methodName)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner != owner) continue;
				if (routine != null && co.m_Routine != routine) continue;
				if (coroutine != null && co != coroutine) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				co.m_Done = true;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.Owner = owner;
			e.Method = method;
			e.Next = Time.time + Math.Max(0f, time);
			e.Repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.Next || !s_Invokes.Contains(e)) continue;
				if (e.Repeat < 0f) s_Invokes.Remove(e);
				else e.Next = Math.Max(e.Next + e.Repeat, Time.time + 1e-6f);
				if (!Call(e.Owner, e.Method))
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
			}
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			DestroyEntry e = new DestroyEntry();
			e.Target = obj;
			e.At = Time.time + t;
			s_DestroyQueue.Add(e);
		}

		static void RunDestroyQueue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<DestroyEntry> due = s_DestroyQueue.FindAll(e => e.At <= Time.time);
				if (due.Count == 0) break;
				s_DestroyQueue.RemoveAll(e => e.At <= Time.time);
				foreach (DestroyEntry e in due) DestroyNow(e.Target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			Component c = obj as Component;
			if (c != null) { DestroyComponent(c); return; }
			obj.m_Destroyed = true;
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectTree(child.m_GameObject, list);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy && s_Suspend == 0) Deactivate(go);
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
				}
			if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
			foreach (GameObject g in tree)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) Forget(c);
				s_GameObjects.Remove(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_LiveEnabled)
				{
					mb.m_LiveEnabled = false;
					Call(mb, "OnDisable");
				}
				if (mb.m_Awoken) Call(mb, "OnDestroy");
			}
			c.m_GameObject.m_Components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			mb.m_LiveEnabled = false;
			s_Behaviours.Remove(mb);
			s_PendingStart.Remove(mb);
			StopCoroutines(mb, null, null, null);
			CancelInvoke(mb, null);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).m_GameObject;
			if (src == null) return Prefab.CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			s_Suspend++;
			try
			{
				clone = CloneTree(src, map);
				List<KeyValuePair<object, object>> pairs = new List<KeyValuePair<object, object>>(map);
				foreach (KeyValuePair<object, object> pair in pairs)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform)) Prefab.CopyFields(from, (Component)pair.Value, map);
				}
				// What the original left null is filled as a prefab would be.
				foreach (KeyValuePair<object, object> pair in pairs)
				{
					Component to = pair.Value as Component;
					if (to != null && !(to is Transform)) Prefab.Fill(to);
				}
				clone.name = src.name + "(Clone)";
				if (parent != null) SetParent(clone.m_Transform, parent, worldPositionStays);
				if (position.HasValue) clone.m_Transform.position = position.Value;
				if (rotation.HasValue) clone.m_Transform.rotation = rotation.Value;
			}
			finally
			{
				s_Suspend--;
			}
			if (s_Suspend == 0 && clone.activeInHierarchy) Activate(clone);
			object result;
			return map.TryGetValue(original, out result) ? (Object)result : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.isStatic = src.isStatic;
			map[src] = go;
			Transform st = src.m_Transform;
			if (st is RectTransform) ToRectTransform(go);
			Prefab.CopyTransform(st, go.m_Transform);
			map[st] = go.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				map[c] = CreateComponent(go, c.GetType());
			}
			foreach (Transform child in st.m_Children)
			{
				if (child.m_GameObject.m_Destroyed) continue;
				GameObject cg = CloneTree(child.m_GameObject, map);
				cg.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(cg.m_Transform);
			}
			return go;
		}

		// ---- building without messages (a scene, a prefab), then waking what was built ----

		internal static void Suspend() { s_Suspend++; }
		internal static void ResumeQuietly() { s_Suspend--; }

		internal static void Resume()
		{
			if (--s_Suspend > 0) return;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_LiveEnabled || (mb.enabled && mb.m_GameObject.activeInHierarchy)) continue;
				mb.m_LiveEnabled = false;
				Call(mb, "OnDisable");
			}
			foreach (GameObject go in LiveGameObjects())
				if (go.m_Transform.m_Parent == null && go.activeInHierarchy) Activate(go);
		}

		internal static void MakeAsset(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				go.m_IsAsset = true;
				s_GameObjects.Remove(go);
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					s_Behaviours.Remove(mb);
					s_PendingStart.Remove(mb);
				}
			}
		}

		// ---- the frame ----

		static void RunPendingStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				MonoBehaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					if (mb.m_Destroyed || !mb.m_LiveEnabled || mb.m_Started) continue;
					mb.m_Started = true;
					Call(mb, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_LiveEnabled && mb.m_Started && mb.enabled && mb.m_GameObject.activeInHierarchy) Call(mb, message);
		}

		internal static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.NextFrame();
			RunPendingStarts();
			// FixedUpdate runs once each frame here whatever deltaTime is, whereas Unity runs it
			// on a fixed timestep, so zero, one or several times per frame.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			RunPendingStarts();
			Broadcast("LateUpdate");
			RunCoroutines(true);
			RunDestroyQueue();
			SceneManager.RunPendingLoads();
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed) { if (arg != null) CallWithArg(mb, message, arg); else Call(mb, message); }
		}
	}
}
