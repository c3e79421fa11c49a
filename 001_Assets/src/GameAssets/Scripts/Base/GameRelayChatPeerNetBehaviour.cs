/*
 * Base for components that handle relay private chat messages; each instance's Awake adds itself
 * to GameRelayChatPeerNetManager.Inst through AddListener.
 */
using GameMessages;

/// <summary>
/// 中转聊天私聊接口
/// </summary>
public abstract class GameRelayChatPeerNetBehaviour : LightNet.LightNetBehaviour
{
    public abstract void OnPeerPend(RpcRelayChatPeerPend msg);

    public abstract void OnPeerReceive(RpcRelayChatPeerReceive msg);

    public abstract void OnPeerServerReassign(RpcRelayChatPeerServerReassign msg);

    protected virtual void Awake()
    {
        // If the manager has not yet set Inst when this component wakes, it is never added,
        // because nothing here retries.
        if (GameRelayChatPeerNetManager.Inst != null)
        {
            GameRelayChatPeerNetManager.Inst.AddListener(this);
        }
    }
}
