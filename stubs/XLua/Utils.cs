// Stand-in for the XLua runtime: the register helpers the generated wraps call (grown by the XLua issue).
namespace XLua
{
	public static partial class Utils
	{
	}
}
