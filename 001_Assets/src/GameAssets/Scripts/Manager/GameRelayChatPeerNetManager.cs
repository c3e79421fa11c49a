/*
 * Keeps one private chat manager in Inst. A duplicate destroys its GameObject in Awake and never
 * runs the base setup.
 */
using GameMessages;
using LightNet;

/// <summary>
/// 中转聊天私聊管理
/// </summary>
public class GameRelayChatPeerNetManager : LightNetManager<GameRelayChatPeerNetBehaviour>
{
    public static GameRelayChatPeerNetManager Inst;

    private void Awake()
    {
        if (Inst != null)
        {
            Destroy(gameObject);
            return;
        }

        Inst = this;

        base.Awake();
    }
}
