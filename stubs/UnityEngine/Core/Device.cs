// Stand-in for UnityEngine's device classes (Input, Screen, SystemInfo, Microphone, Handheld): a phone
// with no touch, no key down, a microphone that hears silence.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// No key is down, but the one the host presses (PlayerLoopHost.PressKey): down for one frame, up the next.
		static readonly List<KeyCode> s_Pending = new List<KeyCode>();
		static readonly List<KeyCode> s_Down = new List<KeyCode>();
		static readonly List<KeyCode> s_Up = new List<KeyCode>();

		internal static void Press(KeyCode key) { lock (s_Pending) s_Pending.Add(key); }

		internal static void NextFrame()
		{
			s_Up.Clear();
			s_Up.AddRange(s_Down);
			s_Down.Clear();
			lock (s_Pending)
			{
				s_Down.AddRange(s_Pending);
				s_Pending.Clear();
			}
		}

		static KeyCode Parse(string name)
		{
			KeyCode key;
			if (name != null && name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			// An unknown name gives KeyCode.None here, so GetKey with that name is just false,
			// whereas Unity throws an ArgumentException for an unknown key name.
			return name != null && Enum.TryParse(name.Replace(" ", ""), true, out key) ? key : KeyCode.None;
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		/// <summary>
		/// Keys are down for only one frame here, so anyKey always matches anyKeyDown.
		/// </summary>
		public static bool anyKey { get { return s_Down.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool mousePresent { get { return false; } }
		public static string inputString { get { return ""; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool backButtonLeavesApp { get; set; }

		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		/// <summary>
		/// GetKey is true only in the frame a key is pressed in this stub, whereas in Unity it
		/// stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(string name) { return s_Down.Contains(Parse(name)); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyDown(string name) { return s_Down.Contains(Parse(name)); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKeyUp(string name) { return s_Up.Contains(Parse(name)); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static void ResetInputAxes() { }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public float pressure { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get { return 320f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "00000000-0000-0000-0000-000000000000"; } }
		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string deviceName { get { return "phone"; } }
		public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
		public static string processorType { get { return "ARM64"; } }
		/// <summary>
		/// This is the host machine's real processor count, whereas the other values in this class
		/// are fixed.
		/// </summary>
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int processorFrequency { get { return 2000; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
		public static string graphicsDeviceVendor { get { return ""; } }
		public static string graphicsDeviceVersion { get { return "OpenGL ES 3.0"; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static int maxTextureSize { get { return 4096; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsVibration { get { return true; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// The system clipboard: kept here, there is no device.
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	// One microphone that records silence: Start gives a silent clip of the asked length, the position runs with
	// the frame clock until End or the clip's end.
	public static class Microphone
	{
		static AudioClip s_Clip;
		static float s_Start;

		public static string[] devices { get { return new string[] { "Microphone" }; } }
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			s_Start = Time.realtimeSinceStartup;
			return s_Clip;
		}
		public static void End(string deviceName) { s_Clip = null; }
		public static bool IsRecording(string deviceName) { return s_Clip != null; }
		public static int GetPosition(string deviceName)
		{
			if (s_Clip == null) return 0;
			// The position stops at the clip's last sample even when loop was asked for, so a
			// 1-second clip at 44100 Hz reads 44100 after 1.5 seconds, whereas a looping Unity
			// recording wraps back to the start.
			return Math.Min(s_Clip.samples, (int)((Time.realtimeSinceStartup - s_Start) * s_Clip.frequency));
		}
		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) { minFreq = 0; maxFreq = 0; }
	}

}
