/*
 * Keeps one InGameFlowerItem per sender id from flower witness messages, parked under
 * m_HideContent, and shows at most m_ListCount of them under m_ShowContent. A later flower from a
 * known id calls AddNum on the existing item. Every 0.5 s, UpdateContent moves items with pending
 * count animations into view. When the list is full, it swaps out the first shown item that is not
 * the local player's own. Update destroys items flagged IsOver and drops them from both m_Msgs and
 * dic.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameFlowerPanel : GameNetBehaviour
{
    public static InGameFlowerPanel Inst;
    uint m_LastPlayerID;

    public GameObject m_FlowerItem;

    public int m_ListCount = 3;

    List<InGameFlowerItem> m_Msgs = new List<InGameFlowerItem>();
    /// <summary>
    /// Keyed by message id, matching each item's m_ID; entries leave it only in Update, together
    /// with m_Msgs.
    /// </summary>
    Dictionary<uint, InGameFlowerItem> dic = new Dictionary<uint, InGameFlowerItem>();

    public Transform m_ShowContent, m_HideContent;
    void Start()
    {
        Inst = this;
        m_FlowerItem.SetActive(false);
        InvokeRepeating("UpdateContent", 0, 0.5f);
        PlayerController.OnPlayerRespawn += OnPlayerRespawn;

    }

    void OnDestroy()
    {
        PlayerController.OnPlayerRespawn -= OnPlayerRespawn;
        CancelInvoke();
    }

    void OnPlayerRespawn()
    {
        if (m_LastPlayerID==0)
        {
            m_LastPlayerID = InGameSceneMP.Inst.PlayerID;
        }

        if (m_LastPlayerID != InGameSceneMP.Inst.PlayerID)
        {
            Clear();
            m_LastPlayerID = InGameSceneMP.Inst.PlayerID;
        }
    }

    /// <summary>
    /// Items are only flagged through RemoveSelf; Update destroys them on its next pass.
    /// </summary>
    void Clear()
    {
        for (int i = 0; i < m_Msgs.Count; i++)
        {
            if (m_Msgs[i] != null)
            {
                m_Msgs[i].RemoveSelf();
            }
        }
    }


    /// <summary>
    /// Returns the num-th shown item in list order, skipping the local player's own when ignoreSelf
    /// is true; num 1 gives the first such item, and null means there are fewer.
    /// </summary>
    InGameFlowerItem FindShowingItem(int num, bool ignoreSelf=true)
    {
        for (int i = 0; i < m_Msgs.Count; i++)
        {

            var item = m_Msgs[i];
            if (IsShowing(item))
            {
                if (ignoreSelf)
                {
                    if (item.m_ID==LocalPlayerDatabase.LoginInfo.roleID)
                        continue;
                }
                num--;
                if (num==0)
                {
                    return m_Msgs[i];
                }
                
            }
        }
        return null;
    }


    int ShowingCount
    {
        get
        {
            int num = 0;
            for (int i = 0; i < m_Msgs.Count; i++)
            {
                if (m_Msgs[i].transform.parent == m_ShowContent)
                {
                    num++;
                }
            }
            return num;
        }
    }

    bool IsShowing(InGameFlowerItem item)
    {
        return item.transform.parent == m_ShowContent;
    }

    /// <summary>
    /// Ready means not yet shown and holding at least one pending count animation.
    /// </summary>
    bool IsReadyToShow(InGameFlowerItem item)
    {
        return item.transform.parent != m_ShowContent && item.NeedTween();
    }

    void ShowItem(InGameFlowerItem item)
    {
        item.transform.SetParent(m_ShowContent, false);
    }

    /// <summary>
    /// 显示item并弹出最上面的已经结束的item
    /// </summary>   
    void ShowItemAndPopTop(InGameFlowerItem item)
    {
        var temp = FindShowingItem(1);

        temp.transform.SetParent(m_HideContent, false);

        // Moving the hidden item to the end of m_Msgs puts it behind the others in later scans.
        m_Msgs.Remove(temp);
        m_Msgs.Add(temp);

        ShowItem(item);
    }

    void UpdateContent()
    {

        if (m_Msgs.Count == 0 || !gameObject.activeInHierarchy)
            return;

        // Fullness is measured once before the loop, so a full list gets a single swap per call.
        var isBusy = ShowingCount == m_ListCount;
        for (int i = 0; i < m_Msgs.Count; i++)
        {      
            if (IsReadyToShow(m_Msgs[i]))
            {               
                if (isBusy)
                {
                    ShowItemAndPopTop(m_Msgs[i]);
                    return;
                }

                if(ShowingCount < m_ListCount)
                    ShowItem(m_Msgs[i]);
            }
           
        }


    }

    void Update()
    {
        if (m_Msgs.Count > 0)
        {
            // Backwards iteration keeps RemoveAt from skipping entries.
            for (int i = m_Msgs.Count - 1; i >= 0; i--)
            {
                var item = m_Msgs[i];
                if (item.IsOver)
                {
                    m_Msgs.RemoveAt(i);
                    dic.Remove(item.m_ID);
                    DestroyImmediate(item.gameObject);
                   
                }else if (!item.IsShow)
                {
                    if (IsReadyToShow(item) && ShowingCount < m_ListCount)
                    {
                        ShowItem(item);                        
                    }
                }
            }
        }

    }

    public override void OnRpcWitnessWords(GameMessages.RpcWitnessWords msg)
    {
        if (msg.wordID == 0)
        {
            if (dic.ContainsKey(msg.id))
            {
                dic[msg.id].AddNum();
            }
            else
            {
                var obj = Instantiate(m_FlowerItem);
                obj.SetActive(true);
                var item = obj.GetComponent<InGameFlowerItem>();
                item.InitData(msg.id, msg.name, 1);

                item.transform.SetParent(m_HideContent, false);

                dic[msg.id] = item;
                m_Msgs.Add(item);
            }
        }
    }
}
