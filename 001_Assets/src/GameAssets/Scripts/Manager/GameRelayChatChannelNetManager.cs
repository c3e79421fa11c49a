/*
 * Keeps one channel chat manager in Inst. The first Awake claims it; any later instance destroys
 * its own GameObject and skips the base Awake.
 */
using GameMessages;
using LightNet;

/// <summary>
/// 中转聊天网络管理
/// </summary>
public class GameRelayChatChannelNetManager : LightNetManager<GameRelayChatChannelNetBehaviour>
{
    public static GameRelayChatChannelNetManager Inst;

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
