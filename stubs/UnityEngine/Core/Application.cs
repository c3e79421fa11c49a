// Stand-in for UnityEngine.Application: a phone-like player whose data folders are folders of the
// working directory; OpenURL is logged, Quit ends the frame loop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{

		public static event Action quitting;

		static string Folder(string name)
		{
			// Each read makes the folder under the working directory if it's missing, instead of
			// Unity's per-app platform path.
			string path = Path.Combine(Directory.GetCurrentDirectory(), name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath { get { return Folder("PersistentData"); } }
		public static string temporaryCachePath { get { return Folder("TemporaryCache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		/// <summary>
		/// Fixed answers: Android, not the editor, focused, on a LAN, whatever the host.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isFocused { get { return true; } }
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0.0"; } }
		public static string unityVersion { get { return "2018.4.0f1"; } }
		public static string identifier { get { return "com.snake.io"; } }
		public static string bundleIdentifier { get { return identifier; } }
		public static string productName { get { return "Snake"; } }
		public static string companyName { get { return ""; } }
		public static string cloudProjectId { get { return ""; } }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static void Quit()
		{
			if (quitting != null) quitting();
			Engine.s_QuitRequested = true;
		}

		/// <summary>
		/// The exit code is dropped.
		/// </summary>
		public static void Quit(int exitCode) { Quit(); }

	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

}
