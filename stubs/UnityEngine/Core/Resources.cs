// Stand-in for UnityEngine.Resources and TextAsset: a TextAsset is read from a file under Resources/
// (copied next to the build output from 001_Assets/src/Assets/Resources); any other asset is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public byte[] bytes { get { return m_Bytes; } }
		public long dataSize { get { return m_Bytes.Length; } }

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

		static IEnumerable<string> Roots()
		{
			yield return Path.Combine(AppContext.BaseDirectory, "Resources");
			yield return Path.Combine(AppContext.BaseDirectory, "001_Assets", "src", "Assets", "Resources");
			yield return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			yield return Path.Combine(Directory.GetCurrentDirectory(), "001_Assets", "src", "Assets", "Resources");
		}

		static string FindFile(string path)
		{
			path = path.Replace('\\', '/').TrimStart('/');
			foreach (string root in Roots())
			{
				string full = Path.Combine(root, path);
				string dir = Path.GetDirectoryName(full);
				if (!Directory.Exists(dir)) continue;
				string stem = Path.GetFileName(full);
				if (File.Exists(full) && !full.EndsWith(".meta")) return full;
				foreach (string f in Directory.GetFiles(dir, stem + ".*"))
					if (!f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == stem) return f;
			}
			return null;
		}

		static Object LoadText(string path)
		{
			string file = FindFile(path);
			if (file == null) return null;
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		static readonly Dictionary<string, Func<Object>> s_Loaders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static void Register(string path, Func<Object> loader)
		{
			s_Loaders[path] = loader;
			s_Loaded.Remove(path);
		}

		static Object Registered(string path, Type type)
		{
			Object o;
			if (!s_Loaded.TryGetValue(path, out o) || o == null)
			{
				Func<Object> loader;
				if (!s_Loaders.TryGetValue(path, out loader)) return null;
				Engine.Suspend();
				try { o = loader(); }
				finally { Engine.ResumeQuietly(); }
				GameObject go = o as GameObject;
				if (go == null && o is Component) go = ((Component)o).gameObject;
				if (go != null) Engine.MakeAsset(go);
				s_Loaded[path] = o;
			}
			if (o == null || type.IsInstanceOfType(o)) return o;
			GameObject asGo = o as GameObject;
			if (asGo != null && typeof(Component).IsAssignableFrom(type)) return asGo.GetComponent(type);
			Component asComp = o as Component;
			if (asComp != null && type == typeof(GameObject)) return asComp.gameObject;
			return null;
		}

		static Object Placeholder(string path, Type type)
		{
			Object o = Registered(path, type);
			if (o != null) return o;
			string key = type.FullName + ":" + path;
			if (s_Placeholders.TryGetValue(key, out o) && o != null) return o;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject) || type == typeof(Object)) o = new GameObject(name, true);
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) o = new GameObject(name, true).AddComponent(type);
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) o = ScriptableObject.CreateInstance(type);
			else if (!type.IsAbstract) o = Prefab.Placeholder(type, name);
			if (o != null) o.name = name;
			s_Placeholders[key] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset)) return LoadText(path) ?? Registered(path, systemTypeInstance);
			if (systemTypeInstance == typeof(Object))
			{
				Object text = LoadText(path);
				if (text != null) return text;
			}
			// If no file or registered loader matches, a non-abstract type still gets a
			// placeholder here, while Unity's Load returns null for a missing path.
			return Placeholder(path, systemTypeInstance);
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			// The load runs at once, and the request is complete when it is returned, while
			// Unity's LoadAsync works in the background and may finish on a later frame.
			r.m_Asset = Load(path, type);
			r.Complete();
			return r;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			// Only TextAsset or Object requests find anything, and only the files in the first
			// root that has the folder, each read as a text asset; Unity returns every asset of
			// the type in the folder.
			if (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object)) return list.ToArray();
			foreach (string root in Roots())
			{
				string dir = Path.Combine(root, path.Replace('\\', '/').Trim('/'));
				if (!Directory.Exists(dir)) continue;
				foreach (string f in Directory.GetFiles(dir))
				{
					if (f.EndsWith(".meta")) continue;
					TextAsset asset = new TextAsset(File.ReadAllBytes(f));
					asset.name = Path.GetFileNameWithoutExtension(f);
					list.Add(asset);
				}
				break;
			}
			return list.ToArray();
		}

		/// <summary>
		/// Empty body: nothing is released, unlike Unity, which unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}
