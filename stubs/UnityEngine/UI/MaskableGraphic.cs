// Stand-in for UnityEngine.UI.MaskableGraphic: the base of Text and Image, a Graphic that a mask may clip.
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
	}
}
