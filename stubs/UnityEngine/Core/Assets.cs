// Stand-in for UnityEngine's asset classes (ScriptableObject, textures, sprites, materials, shaders,
// meshes, fonts, audio clips, animation curves): plain holders that keep what is set and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			MonoBehaviourMessages.Send(so, "Awake");
			MonoBehaviourMessages.Send(so, "OnEnable");
			return so;
		}
		public static ScriptableObject CreateInstance(string className)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t)) return CreateInstance(t);
			return null;
		}
	}

	internal static class MonoBehaviourMessages
	{
		internal static void Send(object target, string name)
		{
			for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				System.Reflection.MethodInfo m = t.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(target, null); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return;
			}
		}
	}

	public class Texture : Object
	{
		internal int m_Width = 2, m_Height = 2;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public int anisoLevel { get; set; }
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
		/// <summary>
		/// Always zero: nothing is uploaded, unlike Unity, which hands back the graphics API's
		/// texture handle.
		/// </summary>
		public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

		public TextureFormat format { get; private set; }
		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = Color.white; return t; } }
		public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }

		/// <summary>
		/// Coordinates outside the texture read as Color.clear here, where Unity clamps or repeats
		/// them by the wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return InBounds(x, y) ? m_Pixels[y * m_Width + x] : Color.clear; }
		/// <summary>
		/// Nearest pixel, not filtered: u=0.5 on a width of 4 gives (int)1.5, column 1, where Unity
		/// blends neighbours and wraps.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * (m_Width - 1)), (int)(v * (m_Height - 1))); }
		public void SetPixel(int x, int y, Color color) { if (InBounds(x, y)) m_Pixels[y * m_Width + x] = color; }
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
		bool InBounds(int x, int y) { return x >= 0 && y >= 0 && x < m_Width && y < m_Height; }

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = new Color[width * height]; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		/// <summary>
		/// Any non-empty data counts as loaded, but nothing is decoded, so size and pixels stay as
		/// they were.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }
		public void LoadRawTextureData(byte[] data) { }
		/// <summary>
		/// Zeros, four bytes per pixel whatever the format; the encoders give empty arrays.
		/// </summary>
		public byte[] GetRawTextureData() { return new byte[m_Pixels.Length * 4]; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public byte[] EncodeToJPG() { return new byte[0]; }
		public byte[] EncodeToJPG(int quality) { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() : this(256, 256, 0) { }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
		public int depth { get; set; }
		public int antiAliasing { get; set; } = 1;
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
		public void DiscardContents() { }
		/// <summary>
		/// Each call makes a new texture; Unity pools these, and ReleaseTemporary here does
		/// nothing.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		R16 = 9,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		ETC_RGB4 = 34,
		ETC2_RGBA8 = 47
	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;

		public Sprite() : this(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f)) { }
		Sprite(Texture2D texture, Rect rect, Vector2 pivot) { m_Texture = texture; m_Rect = rect; m_Pivot = pivot; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture, rect, pivot); }
		/// <summary>
		/// Every sprite here has 100 pixels per unit, a zero border and full-texture uv; the extra
		/// arguments are ignored.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(texture, rect, pivot); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return new Sprite(texture, rect, pivot); }

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Rect textureRect { get { return m_Rect; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public Vector4 border { get { return Vector4.zero; } }
		public float pixelsPerUnit { get { return 100f; } }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / 100f, m_Rect.height / 100f, 0f)); } }
		public Vector2[] uv { get { return new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) }; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { foreach (KeyValuePair<string, object> p in source.m_Values) m_Values[p.Key] = p.Value; }

		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		T Get<T>(string name, T fallback) { object v; return m_Values.TryGetValue(name, out v) && v is T ? (T)v : fallback; }

		/// <summary>
		/// Always true, with no shader to check against.
		/// </summary>
		public bool HasProperty(string name) { return true; }
		public void SetFloat(string name, float value) { m_Values[name] = value; }
		/// <summary>
		/// An ID is stored under its decimal text, so it never meets a value set by name, as a
		/// Shader.PropertyToID value would in Unity.
		/// </summary>
		public void SetFloat(int nameID, float value) { m_Values[nameID.ToString()] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetInt(string name, int value) { m_Values[name] = value; }
		public int GetInt(string name) { return Get(name, 0); }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public void SetColor(int nameID, Color value) { m_Values[nameID.ToString()] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST_offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_Values[name + "_ST_scale"] = value; }
		public void EnableKeyword(string keyword) { m_Values["kw:" + keyword] = true; }
		public void DisableKeyword(string keyword) { m_Values.Remove("kw:" + keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Values.ContainsKey("kw:" + keyword); }
		public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> p in mat.m_Values) m_Values[p.Key] = p.Value; }
	}

	public sealed class Mesh : Object
	{
		List<Vector3> m_Vertices = new List<Vector3>();
		List<Vector2> m_UV = new List<Vector2>();
		List<Color> m_Colors = new List<Color>();
		int[] m_Triangles = new int[0];

		public Vector3[] vertices { get { return m_Vertices.ToArray(); } set { m_Vertices = new List<Vector3>(value); } }
		public Vector2[] uv { get { return m_UV.ToArray(); } set { m_UV = new List<Vector2>(value); } }
		public Color[] colors { get { return m_Colors.ToArray(); } set { m_Colors = new List<Color>(value); } }
		public Vector3[] normals { get; set; }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public int vertexCount { get { return m_Vertices.Count; } }
		public Bounds bounds { get; set; }

		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout) { m_Vertices.Clear(); m_UV.Clear(); m_Colors.Clear(); m_Triangles = new int[0]; }
		public void SetVertices(List<Vector3> inVertices) { m_Vertices = new List<Vector3>(inVertices); }
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) m_UV = new List<Vector2>(uvs); }
		public void SetColors(List<Color> inColors) { m_Colors = new List<Color>(inColors); }
		/// <summary>
		/// The submesh index is ignored: the mesh has a single triangle list, and indices are not
		/// checked against the vertex count.
		/// </summary>
		public void SetTriangles(List<int> triangles, int submesh) { m_Triangles = triangles.ToArray(); }
		public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds) { m_Triangles = triangles.ToArray(); }
		public void SetTriangles(int[] triangles, int submesh) { m_Triangles = (int[])triangles.Clone(); }
		public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) { m_Triangles = (int[])triangles.Clone(); }
		/// <summary>
		/// Bounds and normals keep whatever was assigned; nothing is computed from the vertices.
		/// </summary>
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
	}

	public struct CharacterInfo
	{
		public int index;
		public int size;
		public FontStyle style;
		public int advance;
		public int glyphWidth;
		public int glyphHeight;
		public int minX;
		public int maxX;
		public int minY;
		public int maxY;
		public Vector2 uvBottomLeft;
		public Vector2 uvBottomRight;
		public Vector2 uvTopLeft;
		public Vector2 uvTopRight;
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }

		public Material material { get; set; } = new Material();
		public int fontSize { get { return 14; } }
		public int lineHeight { get { return 16; } }
		public bool dynamic { get { return true; } }

		public bool HasCharacter(char c) { return true; }
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 14, FontStyle.Normal); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			int s = size > 0 ? size : 14;
			// Every character reports as present: size 20 gives advance 10, a 10 by 20 glyph at
			// the origin and zero uv.
			info = new CharacterInfo { index = ch, size = s, style = style, advance = s / 2, glyphWidth = s / 2, glyphHeight = s, maxX = s / 2, maxY = s };
			return true;
		}
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
		public static string[] GetOSInstalledFontNames() { return new string[0]; }
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public sealed class AudioClip : Object
	{
		float[] m_Data;

		public AudioClip() : this("", 0, 1, 44100) { }
		AudioClip(string name, int lengthSamples, int channels, int frequency)
		{
			this.name = name;
			this.channels = channels;
			this.frequency = frequency;
			m_Data = new float[Math.Max(0, lengthSamples * channels)];
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip(name, lengthSamples, channels, frequency); }

		public int channels { get; private set; }
		public int frequency { get; private set; }
		public int samples { get { return channels > 0 ? m_Data.Length / channels : 0; } }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
			{
				// Interleaved: with 2 channels an offset of 3 starts at index 6; past the end,
				// reads give 0 and writes are dropped, where Unity wraps to the clip's start.
				int j = offsetSamples * channels + i;
				data[i] = j < m_Data.Length ? m_Data[j] : 0f;
			}
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
			{
				int j = offsetSamples * channels + i;
				if (j < m_Data.Length) m_Data[j] = data[i];
			}
			return true;
		}

		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { m_Keys.AddRange(keys); Sort(); }

		public Keyframe[] keys { get { return m_Keys.ToArray(); } set { m_Keys = new List<Keyframe>(value); Sort(); } }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		void Sort() { m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		/// <summary>
		/// A key at an existing time is added beside it; Unity refuses it and returns -1.
		/// </summary>
		public int AddKey(Keyframe key) { m_Keys.Add(key); Sort(); return m_Keys.IndexOf(key); }
		public void RemoveKey(int index) { m_Keys.RemoveAt(index); }
		public int MoveKey(int index, Keyframe key) { m_Keys[index] = key; Sort(); return m_Keys.IndexOf(key); }

		// Hermite between keys, as the curve editor's tangents give.
		public float Evaluate(float time)
		{
			if (m_Keys.Count == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Count - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i < m_Keys.Count - 1; i++)
			{
				Keyframe a = m_Keys[i], b = m_Keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float t = (time - a.time) / dt;
				float t2 = t * t, t3 = t2 * t;
				float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
				// An infinite tangent counts as flat here, where Unity makes it a step holding the
				// key's value.
				float m0 = float.IsInfinity(a.outTangent) ? 0f : a.outTangent * dt;
				float m1 = float.IsInfinity(b.inTangent) ? 0f : b.inTangent * dt;
				return h00 * a.value + h10 * m0 + h01 * b.value + h11 * m1;
			}
			return last.value;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

}
