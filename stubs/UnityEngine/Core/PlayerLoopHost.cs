// The host's door into the engine stand-in (Unity's player has no such class): the player program and
// the tests register scene builders, load a scene, step frames and run the loop until the game quits.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoopHost
	{
		/// <summary>Registers the builder of a scene: it creates the scene's root objects. The order of
		/// registration is the build index.</summary>
		public static void RegisterScene(string sceneName, Action builder) { SceneManager.Register(sceneName, builder); }

		/// <summary>Loads a scene now (Single): the other scenes' objects go, the builder runs, sceneLoaded fires.</summary>
		public static Scene LoadScene(string sceneName) { return SceneManager.LoadNow(sceneName, LoadSceneMode.Single); }

		/// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame
		/// coroutines, Destroy, scene loads; the clocks advance by deltaTime.</summary>
		public static void Step(float deltaTime) { Engine.Frame(deltaTime); }

		/// <summary>Steps frames of the given length until the game time has advanced by seconds.</summary>
		public static void Advance(float seconds, float deltaTime = 1f / 30f)
		{
			float end = Time.unscaledTime + seconds - deltaTime * 0.01f;
			while (Time.unscaledTime < end && !Engine.s_QuitRequested) Step(deltaTime);
		}

		/// <summary>Registers what Resources.Load(path) gives for a path that has no file: the loader builds
		/// it (a GameObject with its components and children, as the prefab has them) once, as an asset.</summary>
		public static void RegisterResource(string path, Func<Object> loader) { Resources.Register(path, loader); }

		/// <summary>Presses a key: Input.GetKeyDown and GetKey are true for it in the next frame,
		/// GetKeyUp in the frame after.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested { get { return Engine.s_QuitRequested; } }

		/// <summary>Runs frames at a steady rate, in real time, until the game quits; betweenFrames runs
		/// before each frame on the loop's thread (the host's commands).</summary>
		public static void RunUntilQuit(int framesPerSecond, Action betweenFrames)
		{
			float dt = 1f / framesPerSecond;
			Stopwatch clock = Stopwatch.StartNew();
			long frame = 0;
			while (!Engine.s_QuitRequested)
			{
				if (betweenFrames != null) betweenFrames();
				if (Engine.s_QuitRequested) break;
				Step(dt);
				frame++;
				long wait = (long)(frame * dt * 1000.0) - clock.ElapsedMilliseconds;
				if (wait > 0) Thread.Sleep((int)wait);
			}
			Engine.SendToAll("OnApplicationQuit", null);
		}

		/// <summary>Every live root object, of every loaded scene and of DontDestroyOnLoad.</summary>
		public static GameObject[] GetRootObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.transform.parent == null) list.Add(go);
			return list.ToArray();
		}

		/// <summary>Sends a message by name to every live script (OnApplicationPause, OnApplicationFocus...).</summary>
		public static void SendToAll(string methodName, object argument) { Engine.SendToAll(methodName, argument); }

		/// <summary>A fresh start, as after a restart of the program: every object is destroyed as on quit
		/// (OnDisable, OnDestroy), the scene builders are forgotten (register them again), the clocks return to zero,
		/// PlayerPrefs is read again from its file on next use.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GetRootObjects())
				Engine.DestroyNow(go);
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			Engine.Reset();
			SceneManager.Reset();
			Time.Reset();
			Input.NextFrame();
			Input.NextFrame();
			PlayerPrefs.Forget();
		}
	}
}
