// Stand-in for UnityEngine.HorizontalWrapMode: whether a Text wraps or overflows sideways.
namespace UnityEngine
{
	public enum HorizontalWrapMode
	{
		Wrap,
		Overflow
	}
}
