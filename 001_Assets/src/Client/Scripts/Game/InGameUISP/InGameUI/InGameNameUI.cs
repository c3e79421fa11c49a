/*
 * Places a name label over every visible snake's head each frame, reusing label objects. Update
 * first frees labels whose snake has left the scene list. For each snake with an active head, it
 * then fetches or creates that snake's label and refreshes its name, VIP and area info. Finally it
 * converts the head's world position to a position inside this RectTransform. Freed labels wait in
 * a queue and are reused before new ones are cloned from the hidden prefab.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class InGameNameUI : MonoBehaviour
{
    public Vector2 m_Offset = new Vector2(0, -0.5f);
    public InGameNameItem m_NameItemPrefab;
    public float m_HeadScaleOffset = 0.5f;          // 头部缩放位置偏移
    public float m_PlayerSelfHideDelay = 3f;        // 玩家自己名字显示消失时间

    new RectTransform rectTransform;

    /// <summary>
    /// Holds pairs of a snake and its label, searched linearly, with an initial capacity of 50.
    /// </summary>
    List<KeyValuePair<Slither, InGameNameItem>> m_NameItemCache = new List<KeyValuePair<Slither, InGameNameItem>>(50);
    Queue<InGameNameItem> m_FreeNameItems = new Queue<InGameNameItem>();

    PlayerController m_LastPlayer;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // The prefab stays inactive, and clones are activated explicitly when they are handed out.
        m_NameItemPrefab.gameObject.SetActive(false);
    }

    void Update()
    {
        var slithers = InGameScene.Inst.Slithers;
        // Must run before AcquireItem, so labels of removed snakes are back in the free queue and
        // can be reused this frame.
        ValidateCache(slithers);
        Rect headRect = rectTransform.rect;
        for (int i = 0; i < slithers.Count; ++i)
        {
            Slither slither = slithers[i];
            // A snake with a hidden head gets no lookup, but a label it already holds stays cached
            // and is left where it was.
            if (!slither.Body.m_Head.gameObject.activeSelf)
            {
                continue;
            }

            InGameNameItem item = AcquireItem(slither);

            // The head position is shifted by m_Offset, then lowered by m_HeadScaleOffset times
            // the snake's width, so wider snakes push the label further down. The result is
            // converted to viewport coordinates.
            Vector2 pos = (Vector2)slither.Body.m_Head.position + m_Offset;
            pos.y -= m_HeadScaleOffset * slither.Width;
            pos = Camera.main.WorldToViewportPoint(pos);
            CanvasGroup cavasGroup = item.CanvasGroup;

            //设置玩家名字
            item.SetName(slither.name);

            //设置认证玩家
            item.SetBlueVipInfo(slither.ID);
            if (InGameSceneMP.Inst != null)
            {
                GameMessages.NameInfo info = InGameSceneMP.Inst.GetNameInfo(slither.ID);
                item.SetVipInfo(slither.ID, info == null ? null : info.publicInfo);
            }

            //设置玩家地区
            if (!item.HasAreaShown && !string.IsNullOrEmpty(slither.Area))
            {
                string area = string.Empty;
                string[] areaItems = slither.Area.Split(' ');
                if (areaItems.Length == 2)
                {
                    area = areaItems[1];
                }
                else
                {
                    area = areaItems[0];
                }

                item.SetArea(area);
            }

            //设置名字透明度
            if (slither.ID == InGameScene.Inst.PlayerID)
            {
                if (m_LastPlayer != PlayerController.Inst)
                {
                    m_LastPlayer = PlayerController.Inst;
                    cavasGroup.alpha = 1;
                }
            }
            else
            {
                cavasGroup.alpha = 1;
            }

            //设置玩家头上名字的位置
            item.RectTransform.anchoredPosition = MathUtility.Lerp(headRect.min, headRect.max, pos);
        }
    }

    InGameNameItem AcquireItem(Slither slither)
    {
        // An existing label for this snake is returned as is. Otherwise a free label is reused or
        // a new one is cloned under this transform, and the pair is cached.
        for (int i = 0; i < m_NameItemCache.Count; ++i)
        {
            if (m_NameItemCache[i].Key == slither)
            {
                return m_NameItemCache[i].Value;
            }
        }

        if (m_FreeNameItems.Count > 0)
        {
            InGameNameItem item = m_FreeNameItems.Dequeue();
            item.gameObject.SetActive(true);
            m_NameItemCache.Add(new KeyValuePair<Slither, InGameNameItem>(slither, item));
            return item;
        }
        else
        {
            InGameNameItem item = (InGameNameItem)Instantiate(m_NameItemPrefab);
            item.gameObject.SetActive(true);
            item.transform.SetParent(transform, false);
            m_NameItemCache.Add(new KeyValuePair<Slither, InGameNameItem>(slither, item));
            return item;
        }
    }

    /// <summary>
    /// Walks with a manual index so that RemoveAt does not skip the next entry. Each removed label
    /// is reset, has its CanvasGroup tweens killed and is queued for reuse.
    /// </summary>
    void ValidateCache(List<Slither> slithers)
    {
        int i = 0;
        while (i < m_NameItemCache.Count)
        {
            var pair = m_NameItemCache[i];
            if (!slithers.Contains(pair.Key))
            {
                pair.Value.SetFree();
                pair.Value.CanvasGroup.DOKill();
                m_FreeNameItems.Enqueue(pair.Value);
                m_NameItemCache.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
    }

}
