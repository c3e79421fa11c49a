/*
 * Base for components that handle relay chat channel messages; each instance's Awake adds itself
 * to GameRelayChatChannelNetManager.Inst through AddListener.
 */
using GameMessages;

/// <summary>
/// 中转聊天通道接口
/// </summary>
public abstract class GameRelayChatChannelNetBehaviour : LightNet.LightNetBehaviour
{
    public abstract void OnConversationPend(RpcRelayChatPeerPend msg);

    public abstract void OnChannelReceive(RpcRelayChatChannelReceive msg);

    public abstract void OnChannelForbid(RpcRelayChatChannelForbid msg);

    protected virtual void Awake()
    {
        // A component that wakes before the manager has set Inst is not added, and nothing here
        // retries later.
        if (GameRelayChatChannelNetManager.Inst != null)
        {
            GameRelayChatChannelNetManager.Inst.AddListener(this);
        }
    }
}
