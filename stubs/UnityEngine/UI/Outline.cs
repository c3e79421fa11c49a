// Stand-in for UnityEngine.UI.Outline: a text or image outline; keeps its colour (nothing is drawn).
namespace UnityEngine.UI
{
	public class Outline : Shadow
	{
	}
}
