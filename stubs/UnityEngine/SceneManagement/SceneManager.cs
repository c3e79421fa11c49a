// Stand-in for UnityEngine.SceneManagement: scenes are not files here; LoadScene calls the scene
// builder the host registered by name (PlayerLoopHost.RegisterScene), which creates the scene's objects.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int m_Handle;

		public int handle { get { return m_Handle; } }
		public string name { get { SceneManager.SceneInfo i = SceneManager.Info(m_Handle); return i != null ? i.Name : null; } }
		/// <summary>
		/// path gives the scene's name in this stub, unlike Unity, where it is the asset path of
		/// the scene file.
		/// </summary>
		public string path { get { return name; } }
		public int buildIndex { get { SceneManager.SceneInfo i = SceneManager.Info(m_Handle); return i != null ? i.BuildIndex : -1; } }
		public bool isLoaded { get { SceneManager.SceneInfo i = SceneManager.Info(m_Handle); return i != null && i.Loaded; } }
		public int rootCount { get { return GetRootGameObjects().Length; } }
		public bool IsValid() { return SceneManager.Info(m_Handle) != null; }

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.transform.parent == null && go.m_SceneHandle == m_Handle) list.Add(go);
			return list.ToArray();
		}

		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
		public override int GetHashCode() { return m_Handle; }
	}

	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		internal sealed class SceneInfo
		{
			public string Name;
			public int BuildIndex;
			public bool Loaded;
		}

		sealed class PendingLoad
		{
			public string Name;
			public LoadSceneMode Mode;
			public AsyncOperation Operation;
		}

		internal const int DontDestroyOnLoadHandle = 1;
		static readonly Dictionary<int, SceneInfo> s_Scenes = new Dictionary<int, SceneInfo>();
		static readonly List<KeyValuePair<string, Action>> s_Builders = new List<KeyValuePair<string, Action>>();
		static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
		static int s_NextHandle = 2;
		internal static int s_ActiveHandle;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		static SceneManager() { Reset(); }

		internal static void Reset()
		{
			s_Builders.Clear();
			s_Scenes.Clear();
			s_Pending.Clear();
			s_Scenes[DontDestroyOnLoadHandle] = new SceneInfo { Name = "DontDestroyOnLoad", BuildIndex = -1, Loaded = true };
			s_NextHandle = 2;
			s_ActiveHandle = NewScene("Untitled", -1);
		}

		static int NewScene(string name, int buildIndex)
		{
			int h = s_NextHandle++;
			s_Scenes[h] = new SceneInfo { Name = name, BuildIndex = buildIndex, Loaded = true };
			return h;
		}

		internal static SceneInfo Info(int handle)
		{
			SceneInfo i;
			return s_Scenes.TryGetValue(handle, out i) ? i : null;
		}

		internal static Scene SceneByHandle(int handle) { Scene s = new Scene(); s.m_Handle = handle; return s; }

		internal static void Register(string name, Action builder)
		{
			int i = s_Builders.FindIndex(p => p.Key == name);
			if (i >= 0) s_Builders[i] = new KeyValuePair<string, Action>(name, builder);
			else s_Builders.Add(new KeyValuePair<string, Action>(name, builder));
		}

		public static int sceneCount { get { int n = 0; foreach (KeyValuePair<int, SceneInfo> p in s_Scenes) if (p.Key != DontDestroyOnLoadHandle && p.Value.Loaded) n++; return n; } }
		public static int sceneCountInBuildSettings { get { return s_Builders.Count; } }

		public static Scene GetActiveScene() { return SceneByHandle(s_ActiveHandle); }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.IsValid()) return false;
			Scene old = GetActiveScene();
			s_ActiveHandle = scene.m_Handle;
			if (activeSceneChanged != null) activeSceneChanged(old, scene);
			return true;
		}

		public static Scene GetSceneByName(string name)
		{
			foreach (KeyValuePair<int, SceneInfo> p in s_Scenes)
				if (p.Value.Loaded && p.Value.Name == name) return SceneByHandle(p.Key);
			return new Scene();
		}

		public static Scene GetSceneAt(int index)
		{
			int n = 0;
			foreach (KeyValuePair<int, SceneInfo> p in s_Scenes)
			{
				if (p.Key == DontDestroyOnLoadHandle || !p.Value.Loaded) continue;
				if (n++ == index) return SceneByHandle(p.Key);
			}
			return new Scene();
		}

		static string NameOf(int buildIndex)
		{
			return buildIndex >= 0 && buildIndex < s_Builders.Count ? s_Builders[buildIndex].Key : null;
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			PendingLoad p = Queue(sceneName, mode);
			return p != null ? p.Operation : null;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return Unload(GetSceneByName(sceneName)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return Unload(scene); }
		public static bool UnloadScene(string sceneName) { return Unload(GetSceneByName(sceneName)) != null; }

		static AsyncOperation Unload(Scene scene)
		{
			SceneInfo info = Info(scene.m_Handle);
			// Here the scene's root objects are destroyed at once and the operation is returned
			// already complete, unlike Unity, which unloads over later frames and refuses to
			// unload the last loaded scene.
			if (info == null || scene.m_Handle == DontDestroyOnLoadHandle) return null;
			foreach (GameObject go in scene.GetRootGameObjects()) Engine.DestroyNow(go);
			info.Loaded = false;
			s_Scenes.Remove(scene.m_Handle);
			if (sceneUnloaded != null) sceneUnloaded(scene);
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		static PendingLoad Queue(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null || s_Builders.FindIndex(p => p.Key == sceneName) < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			PendingLoad load = new PendingLoad { Name = sceneName, Mode = mode, Operation = new AsyncOperation() };
			// Progress jumps straight to 0.9 in this stub, the value at which Unity's operation
			// waits while activation is held back; in Unity it climbs there over the loading
			// frames.
			load.Operation.m_Progress = 0.9f;
			s_Pending.Add(load);
			return load;
		}

		// At the end of a frame: the scenes asked for are loaded (an async one once its activation is allowed).
		internal static void RunPendingLoads()
		{
			foreach (PendingLoad p in s_Pending.ToArray())
			{
				if (!p.Operation.allowSceneActivation) continue;
				s_Pending.Remove(p);
				LoadNow(p.Name, p.Mode);
				p.Operation.Complete();
			}
		}

		internal static Scene LoadNow(string sceneName, LoadSceneMode mode)
		{
			int index = s_Builders.FindIndex(p => p.Key == sceneName);
			if (index < 0) throw new ArgumentException("No scene builder registered for '" + sceneName + "'");
			Scene old = GetActiveScene();
			if (mode == LoadSceneMode.Single)
			{
				List<int> handles = new List<int>(s_Scenes.Keys);
				foreach (int h in handles)
				{
					if (h == DontDestroyOnLoadHandle) continue;
					Scene s = SceneByHandle(h);
					foreach (GameObject go in s.GetRootGameObjects()) Engine.DestroyNow(go);
					s_Scenes.Remove(h);
					if (sceneUnloaded != null) sceneUnloaded(s);
				}
			}
			int handle = NewScene(sceneName, index);
			int previous = s_ActiveHandle;
			s_ActiveHandle = handle;
			Scene scene = SceneByHandle(handle);
			// The scene's objects are all made before any of them wakes, as when a scene file loads.
			Engine.Suspend();
			try { s_Builders[index].Value(); }
			finally
			{
				if (mode == LoadSceneMode.Additive && s_Scenes.ContainsKey(previous)) s_ActiveHandle = previous;
				Engine.Resume();
			}
			Time.LevelLoaded();
			if (mode == LoadSceneMode.Single && activeSceneChanged != null) activeSceneChanged(old, scene);
			if (sceneLoaded != null) sceneLoaded(scene, mode);
			return scene;
		}
	}
}
