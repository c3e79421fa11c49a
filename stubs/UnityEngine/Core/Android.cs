// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJNI): there is no device; each call is logged with its arguments and returns the type's default.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Log("new " + className, args);
		}

		internal AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

		protected static void Log(string what, object[] args)
		{
			string a = args == null ? "" : string.Join(", ", args.Select(x => x == null ? "null" : x.ToString()));
			Debug.Log("[Android] " + what + "(" + a + ")");
		}

		internal static T Default<T>(string className, string member)
		{
			// A call typed as AndroidJavaObject never gets null here but a fresh unlogged object
			// named class.member, where a device gives null for a null Java result.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member, true);
			if (typeof(T) == typeof(string)) return (T)(object)null;
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Log(m_ClassName + "." + methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log(m_ClassName + "." + methodName, args); return Default<T>(m_ClassName, methodName); }
		public void CallStatic(string methodName, params object[] args) { Log(m_ClassName + "." + methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Log(m_ClassName + "." + methodName, args); return Default<T>(m_ClassName, methodName); }
		public T Get<T>(string fieldName) { Log(m_ClassName + ".get " + fieldName, null); return Default<T>(m_ClassName, fieldName); }
		public void Set<T>(string fieldName, T val) { Log(m_ClassName + ".set " + fieldName, new object[] { val }); }
		public T GetStatic<T>(string fieldName) { Log(m_ClassName + ".get " + fieldName, null); return Default<T>(m_ClassName, fieldName); }
		public void SetStatic<T>(string fieldName, T val) { Log(m_ClassName + ".set " + fieldName, new object[] { val }); }
		/// <summary>
		/// Both pointers are zero, since no JNI reference exists, and Dispose frees nothing.
		/// </summary>
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { Log("class " + className, null); }
	}

}
