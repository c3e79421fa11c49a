/*
 * Buffers incoming witness messages in three queues (preset words, custom words and flower
 * notices) and gives InGameBulletScreenArea one formatted line per DequeueWords call. Flowers from
 * the same id are first gathered in m_FlowerItemList so that repeats add to one count. Update
 * moves each of these entries into the flower queue once its window has passed. A change of
 * PlayerID on respawn, or switching the bullet screen off, empties the queues and the area's
 * items.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 从service获取的信息缓存
/// </summary>
public class BulletData : GameNetBehaviour
{
    /// <summary>
    /// One pending flower notice per sender id; count grows while the entry is in m_FlowerItemList,
    /// and startTime (unscaled) opens its collection window.
    /// </summary>
    private class FlowerWords
    {
        public uint id;
        public string name;
        public int wordID;
        public int count;
        public float startTime;
    }
    /// <summary>
    /// Zero means no player has been recorded yet; the first respawn stores the scene's PlayerID
    /// here.
    /// </summary>
    uint m_LastPlayerID;
    public int m_FlowerSetInterval = 2;
    
    /// <summary>
    /// Cap for m_Msgs and m_CustomMsgs; with the default 100, the 101st enqueue drops the oldest
    /// entry.
    /// </summary>
    public int m_WordsCacheLength = 100;

    public float m_AppearProb = 0.75f;


    Queue<GameMessages.RpcWitnessWords> m_Msgs = new Queue<GameMessages.RpcWitnessWords>();
    Queue<GameMessages.RpcCustomWitnessWords> m_CustomMsgs = new Queue<GameMessages.RpcCustomWitnessWords>();
    Queue<FlowerWords> m_FlowerMsgs = new Queue<FlowerWords>();
    List<FlowerWords> m_FlowerItemList = new List<FlowerWords>();

    void Start()
    {
        PlayerController.OnPlayerRespawn += OnPlayerRespawn;
        if (GameSettings.Inst != null)
            GameSettings.Inst.OnBulletScreenChanged += UpdateSettings;
    }

    void OnDestroy()
    {
        PlayerController.OnPlayerRespawn -= OnPlayerRespawn;
        if (GameSettings.Inst != null)
            GameSettings.Inst.OnBulletScreenChanged -= UpdateSettings;
    }


    void Update()
    {
        if (m_FlowerItemList.Count==0)
        {
            return;
        }
        // Walks backwards so RemoveAt does not shift unchecked entries; with the default interval
        // of 2, an entry started at 10.0s is queued on the first frame after 12.0s.
        for (int i = m_FlowerItemList.Count-1; i >=0; i--)
        {
            if ((Time.unscaledTime - m_FlowerItemList[i].startTime)> m_FlowerSetInterval)
            {
                m_FlowerMsgs.Enqueue(m_FlowerItemList[i]);
                m_FlowerItemList.RemoveAt(i);
            }

        }

    }

    void OnPlayerRespawn()
    {

        if (m_LastPlayerID == 0)
        {
            m_LastPlayerID= InGameSceneMP.Inst.PlayerID;
        }

        // Only a different PlayerID clears the buffers; respawns of the same player keep them.
        if (m_LastPlayerID != InGameSceneMP.Inst.PlayerID)
        {
            Clear();
            m_LastPlayerID = InGameSceneMP.Inst.PlayerID;
        }
    }

    void Clear()
    {
        m_Msgs.Clear();
        m_CustomMsgs.Clear();
        m_FlowerMsgs.Clear();

        InGameBulletScreenArea area = gameObject.GetComponent<InGameBulletScreenArea>();
        if (area!=null)
        {
            area.Clear();
        }
    }

    void UpdateSettings()
    {
        if (!GameSettings.Inst.BulletScreenStatus)
        {
            Clear();
        }
    }

    public string DequeueWords()
    {
        
        var result = string.Empty;
        // Priority is flower, then custom, then preset. Each of the first two is taken when a roll
        // falls below m_AppearProb or when every queue after it is empty, so any non-empty buffer
        // yields a line and an empty result means all three are empty.
        if (m_FlowerMsgs.Count>0)
        {
            if (Random.Range(0,1f)< m_AppearProb
                || (m_CustomMsgs.Count==0&&m_Msgs.Count==0))
            {
                var msg = m_FlowerMsgs.Dequeue();
                // When the scene's PlayerID is not the logged-in roleID, PlayerNameInfo.name
                // replaces Localization.You as the receiver.
                var myname = Localization.You;
                if (InGameSceneMP.Inst.PlayerID != LocalPlayerDatabase.LoginInfo.roleID)
                    myname = string.Format("{0}", InGameSceneMP.Inst.PlayerNameInfo.name);//指定玩家
                result = string.Format(LocalResources.BulletScreenTable.Get(msg.wordID).ContentOther, 
                   msg.name, myname, msg.count);
                return result;
            }
        }
        if (m_CustomMsgs.Count>0)
        {
            if (Random.Range(0, 1f) < m_AppearProb
                || m_Msgs.Count == 0)
            {
                var msg = m_CustomMsgs.Dequeue();
                result = string.Format(LocalResources.BulletScreenTable.Get(7).ContentOther, msg.name,  msg.words);
                return result;
            }
        }
        if (m_Msgs.Count > 0)
        {
            var msg = m_Msgs.Dequeue();
            
            result =string.Format(LocalResources.BulletScreenTable.Get(msg.wordID).ContentOther, msg.name);
            
        }
        return result;
    }

    public override void OnRpcCustomWitnessWords(GameMessages.RpcCustomWitnessWords msg)
    {
        if (!gameObject.activeInHierarchy)
            return;
        m_CustomMsgs.Enqueue(msg);
        if (m_CustomMsgs.Count > m_WordsCacheLength)
            m_CustomMsgs.Dequeue();
    }

    public override void OnRpcWitnessWords(GameMessages.RpcWitnessWords msg)
    {
        if (!gameObject.activeInHierarchy)
            return;
        // Only type 1 is handled: wordID 0 adds a flower to the sender's open entry, and any other
        // wordID is queued as a preset line.
        if (msg.type == 1 && msg.wordID==0)
        {
            var word = FindFlowerItem(msg);
            word.count++;
        }else if (msg.type==1)
        {
            m_Msgs.Enqueue(msg);
            if (m_Msgs.Count > m_WordsCacheLength)
                m_Msgs.Dequeue();
        }
    }
    private FlowerWords FindFlowerItem(GameMessages.RpcWitnessWords msg)
    {
        // If no entry is open for the id, a new one starts at count 0, so the caller's increment
        // makes the first flower count 1.
        for (int i = 0; i < m_FlowerItemList.Count; i++)
        {
            if (m_FlowerItemList[i].id == msg.id)
            {
                return m_FlowerItemList[i];
            }
        }
        FlowerWords item = new FlowerWords();
        item.count = 0;
        item.id = msg.id;
        item.name = msg.name;
        item.wordID = msg.wordID;
        item.startTime = Time.unscaledTime;
        m_FlowerItemList.Add(item);
        return item;
    }

}
