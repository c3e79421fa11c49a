using UnityEngine;
#if UNITY_IPHONE
using System.Security;
#endif
using GameMessages;


public class GameJackpotNetBehaviour : LightNet.LightNetBehaviour
{
    protected virtual void Awake()
    {
        if (GameJackpotNetManager.Inst != null)
        {
            GameJackpotNetManager.Inst.AddListener(this);
        }
    }

    // 通知用户匹配中的技能
    public virtual void OnJackpotSkill(RpcJackpotSkill msg) { }

    // 匹配成功
    public virtual void OnJackpotMatchSuccess(RpcJackpotMatchSuccess msg) { }

    // 匹配客户端心跳
    public virtual void OnJackPotHeartBeat(RpcJackpotHeartBeat msg) { }

    public virtual void OnJackPotCancelled(RpcJackpotCancelled msg) { }

    public virtual void OnRemoteError(RpcError msg) { }
}
