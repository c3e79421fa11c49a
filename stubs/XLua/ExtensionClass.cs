// Stand-in, beside the XLua runtime, for the project's extension class the generated wraps call (IsNull on UnityEngine objects).
public static class ExtensionClass
{
	public static bool IsNull(this UnityEngine.Object o)
	{
		return o == null;
	}
}
