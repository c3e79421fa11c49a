/*
 * Singleton network manager for GameNetBehaviour listeners that survives scene loads. It also lets
 * game code inject messages locally: LocalRpc queues them under a lock, and each Update delivers
 * them through OnReceiveMessage before base.Update runs.
 */
using UnityEngine;
using System.Collections.Generic;

using LightNet;
using GameMessages;

public class GameNetManager : LightNetManager<GameNetBehaviour> {
    public static GameNetManager Inst;

    private List<object> m_LocalRpcMsgs = new List<object>();

    #region MonoMethod
    /// <summary>
    /// A second manager destroys itself and returns before base.Awake, so only the first instance
    /// ever initializes.
    /// </summary>
    void Awake()
    {
        if (Inst != null)
        {
            Destroy(gameObject);
            return;
        }

        Inst = this;
        DontDestroyOnLoad(gameObject);     
        base.Awake();
    }
    void Update()
    {
        lock (m_LocalRpcMsgs)
        {
            // Delivers every queued message, oldest first. The lock is reentrant, so a handler
            // that calls LocalRpc on this thread adds to the same list, and that message is
            // delivered in this same loop.
            while (m_LocalRpcMsgs.Count > 0)
            {
                object rpc = m_LocalRpcMsgs[0];
                m_LocalRpcMsgs.RemoveAt(0);
                OnReceiveMessage(rpc);
            }
        }
        base.Update();
    }
    #endregion

    #region Local RPC
    public void LocalRpc<T>(T rpc) where T : CmdOrRpc
    {
        lock (m_LocalRpcMsgs)
        {
            m_LocalRpcMsgs.Add(rpc);
        }
    }
    /// <summary>
    /// Drops messages that were queued but not yet delivered.
    /// </summary>
    public void ClearLocalRpc()
    {
        lock (m_LocalRpcMsgs)
        {
            m_LocalRpcMsgs.Clear();
        }
    }
    #endregion
    
}
