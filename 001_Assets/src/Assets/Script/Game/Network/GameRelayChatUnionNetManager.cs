/*
 * Keeps the first GameRelayChatUnionNetManager as Inst; any later one destroys its own GameObject
 * before base setup runs.
 */
using UnityEngine;

public class GameRelayChatUnionNetManager : LightNet.LightNetManager<GameRelayChatChannelNetBehaviour>
{
	public static GameRelayChatUnionNetManager Inst;
	
	private void Awake()
	{
		if (Inst != null)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		Inst = this;
		base.Awake();
	}
}
