// Stand-in for the native game core (SnakeCore) that LocalServerSP drives in offline play (grown by the offline-play issue).
public static partial class SnakeCore
{
	public struct AIParams { }
	public struct SceneParams { }
	public struct SlitherInfo { }
	public struct SceneAdjustableParams { }
}
