/*
 * Keeps markers over slithers that have at least five kills or are the current enemy. Each Update
 * first recycles markers for last frame's IDs whose slither is gone. It then walks all slithers,
 * and for each qualifying one it fetches or creates a marker, sets its kill sign and enemy icon,
 * places it under the head, and records the ID for the next frame. The local player's kill count
 * comes from the player info; other counts come from a cache filled by minimap sync messages.
 * Markers are keyed by slither ID and returned to a queue pool instead of being destroyed.
 */
using System.Collections.Generic;
using System.Collections;
using System;

using UnityEngine;

public class InGameBattleMarksUI : GameNetBehaviour
{
    [SerializeField]
    private RectTransform m_AnchorRoot;
    [SerializeField]
    private InGameBattleMarksItem m_MarksItemPrefab;

    /// <summary>
    /// The marker currently carrying the enemy icon, or null.
    /// </summary>
    private InGameBattleMarksItem m_EnemyItem;

    private Dictionary<uint, InGameBattleMarksItem> m_MarkItemDict = new Dictionary<uint, InGameBattleMarksItem>();
    private Queue<InGameBattleMarksItem> m_Pool = new Queue<InGameBattleMarksItem>();

    [SerializeField]
    private Vector2 m_Offset = new Vector2(0, -1);
    [SerializeField]
    private float m_HeadScaleOffset = 0.5f;

    /// <summary>
    /// Last known kill totals per slither, written by OnMiniMapSync and read for every slither
    /// except the player. The cache is cleared only in Awake.
    /// </summary>
    private Dictionary<uint, int> m_KillCountCache = new Dictionary<uint, int>(); 

    protected override void Awake()
    {
        base.Awake();
        // The prefab is deactivated, so its copies start inactive; GetActiveItem activates each
        // one it hands out.
        m_MarksItemPrefab.gameObject.SetActive(false);
        m_KillCountCache.Clear();
        m_PrevSlithersID.Clear();
    }

    void Update()
    {
        // A tracked ID is recycled here only when FindSlither no longer finds its slither.
        for (int i = 0; i < m_PrevSlithersID.Count; i++)
        {
            var id = m_PrevSlithersID[i];
            if (InGameSceneMP.Inst.FindSlither(id) == null)
            {
                InGameBattleMarksItem item;
                if(m_MarkItemDict.TryGetValue(id, out item))
                {
                    Recycle(item);
                }
            }
        }
        m_PrevSlithersID.Clear();

        for (int i = 0; i < InGameSceneMP.Inst.Slithers.Count; i++)
        {
            var slither = InGameSceneMP.Inst.Slithers[i];
            int totalKill = 0;

            if (slither.ID == InGameSceneMP.Inst.PlayerID)
            {
                if (InGameSceneMP.Inst.PlayerInfo != null)
                {
                    totalKill = InGameSceneMP.Inst.PlayerInfo.totalKillCount;
                }
            }
            else
            {
                // TryGetValue leaves totalKill at 0 when no sync has arrived yet for this slither.
                m_KillCountCache.TryGetValue(slither.ID, out totalKill);
            }

            if (totalKill >= 5 || InGameSceneMP.Inst.EnemyID == slither.ID)
            {
                var item = GetActiveItem(slither.ID);
                item.Show(slither.ID);
                item.SetSerialKillSigns(totalKill);

                CheckEnemy(item);
                
                UpdateItemPostion(slither, item);
                m_PrevSlithersID.Add(slither.ID);
            }
        } 
        // Runs after the loop so the enemy mark is dropped once the enemy ID is 0 or its slither
        // is gone. That marker is recycled unless it still shows a kill sign.
        ClearCheckEnemy();
    }

    void ClearCheckEnemy()
    {
        if (m_EnemyItem != null)
        {
            if (InGameSceneMP.Inst.EnemyID == 0 || InGameSceneMP.Inst.FindSlither(InGameSceneMP.Inst.EnemyID) == null)
            {
                m_EnemyItem.ClearEnemy();
                if (!m_EnemyItem.IsShowKill)
                {
                    Recycle(m_EnemyItem);
                }
                m_EnemyItem = null;
            }
        }
    }

    private InGameBattleMarksItem GetActiveItem(uint slitherID)
    {
        InGameBattleMarksItem item;
        if (m_MarkItemDict.TryGetValue(slitherID, out item))
        {
            return item;
        }
        // A pooled marker is reused when available. The dictionary Add would throw on a duplicate
        // ID, which the lookup above rules out.
        item = m_Pool.Count > 0 ? m_Pool.Dequeue() : Instantiate(m_MarksItemPrefab);
        item.gameObject.SetActive(true);
        item.transform.SetParent(m_AnchorRoot, false);
        m_MarkItemDict.Add(slitherID, item);
        return item;
    }

    private bool CheckEnemy(InGameBattleMarksItem newTarget)
    {
        // Only the current enemy qualifies, and never the local player. When the enemy changes,
        // the previous marker loses its icon and is recycled unless it still shows kills.
        if (newTarget.ID != InGameSceneMP.Inst.EnemyID || newTarget.ID == InGameSceneMP.Inst.PlayerID)
        {
            return false;
        }
        newTarget.MarkEnemy();

        if (m_EnemyItem != null)
        {
            if (m_EnemyItem.ID != newTarget.ID)
            {
                m_EnemyItem.ClearEnemy();
                if (!m_EnemyItem.IsShowKill)
                {
                    Recycle(m_EnemyItem);
                }
                m_EnemyItem = newTarget;
            }
        }
        else
        {
            m_EnemyItem = newTarget;
        }

        return true;
    }

    void Recycle(InGameBattleMarksItem outItem)
    {
        // Removal uses the marker's own ID, so this runs before Hide resets that ID to 0. The
        // Contains check keeps a marker from being queued twice.
        m_MarkItemDict.Remove(outItem.ID);
        outItem.Hide();
        if (!m_Pool.Contains(outItem))
        {
            m_Pool.Enqueue(outItem);
        }
    }

    void UpdateItemPostion(Slither slither, InGameBattleMarksItem item)
    {
        // The offset is added in world units, then the head offset scaled by width lowers the
        // point further. For example, head (10, 5), offset (0, −1), head offset 0.5 and width 2
        // give (10, 3).
        var pos = (Vector2)slither.Body.m_Head.position + m_Offset;
        pos.y -= m_HeadScaleOffset * slither.Width;
        var viewPos = (Vector2)Camera.main.WorldToViewportPoint(pos);
        item.m_RectTransform.anchoredPosition = MathUtility.Lerp(m_AnchorRoot.rect.min, m_AnchorRoot.rect.max, viewPos);
    }

    public override void OnMiniMapSync(GameMessages.RpcMiniMapSync msg)
    {
        if (InGameScene.Inst == null)
        {
            return;
        }

        for (int i = 0; i < msg.slithers.Length; i++)
        {
            var slither = InGameSceneMP.Inst.FindSlither(msg.slithers[i].id);
            if (slither != null)
            {
                // For the local player, the slither's own total replaces the message value;
                // slithers not found locally are skipped.
                m_KillCountCache[slither.ID] = slither.ID == InGameSceneMP.Inst.PlayerID ? slither.TotalKill : msg.slithers[i].totalKill;
            }
        }
    }

    /// <summary>
    /// Static, so the tracked IDs are shared by all instances and outlive them; Awake clears the
    /// list.
    /// </summary>
    static List<uint> m_PrevSlithersID = new List<uint>();
}
