// Stand-in for DOTween (DG.Tweening): the enums the game's files name.
namespace DG.Tweening
{
	// OutQuad is the library's default ease; Unset means "the default".
	public enum Ease { Unset, Linear, OutQuad, InBack, OutBack, InOutQuart, InOutElastic, OutBounce }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast, FastBeyond360 }

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Full3D }
}
