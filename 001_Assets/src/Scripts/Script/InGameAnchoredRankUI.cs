/*
 * Each frame, places a rank badge over every slither found in sortedRankInfo, with the badge state
 * set to its index in that list. Badges are created on demand and kept per slither id. The ids
 * badged in the last frame are kept in m_PrevSlithersID. At the start of each frame, badges are
 * hidden for ids whose slither is gone or no longer ranked. The list is then rebuilt from the
 * current slithers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameAnchoredRankUI : InGameRankingNetBehaviour
{
    private Dictionary<uint, UIStateImage> m_RankItemLookup;

    [SerializeField] private RectTransform m_AnchorRoot;
    [SerializeField] private UIStateImage m_ItemPrefab;
    [SerializeField] private Vector2 m_Offset = new Vector2(0, -1);
    [SerializeField] private float m_HeadScaleOffset = 0.5f;


    protected override void Awake()
    {
        base.Awake();

        m_RankItemLookup = new Dictionary<uint, UIStateImage>();

        // m_PrevSlithersID is static, so this clears ids left over from an earlier instance.
        m_PrevSlithersID.Clear();
    }
    void Update()
    {

        for (int i = 0; i < m_PrevSlithersID.Count; ++i)
        {
            uint id = m_PrevSlithersID[i];

            if (InGameSceneMP.Inst.FindSlither(id) == null || !sortedRankInfo.Exists(rank => rank.id == id))
            {
                // Every id in the list was added in the same pass that created its badge, so the
                // lookup has an entry.
                m_RankItemLookup[id].gameObject.SetActive(false);
            }
        }

        m_PrevSlithersID.Clear();


        var items = InGameSceneMP.Inst.Slithers;
        for (int i = 0; i < items.Count; ++i)
        {
            var slither = items[i];
            int index = -1;
            // The slither's position in sortedRankInfo is its rank, so first place gets state 0.
            for (int j = 0; j < sortedRankInfo.Count; j++)
            {
                if (sortedRankInfo[j].id == slither.ID)
                {
                    index = j;
                    break;
                }
            }

            if (index >= 0)
            {
                var rank = sortedRankInfo[index];

                if (!m_RankItemLookup.ContainsKey(rank.id))
                {
                    var item = Instantiate(m_ItemPrefab);
                    item.transform.SetParent(m_AnchorRoot, false);
                    m_RankItemLookup.Add(rank.id, item);
                }

                m_RankItemLookup[rank.id].gameObject.SetActive(true);
                m_RankItemLookup[rank.id].State = index;

                Vector2 pos = slither.Body.m_Head.position;
                pos += m_Offset;
                // The badge sits lower for wider slithers: width 2 with the default 0.5 drops it 1
                // unit, on top of the default (0,-1) offset, 2 units below the head in all.
                pos.y -= m_HeadScaleOffset * slither.Width;


                Vector2 viewPort = Camera.main.WorldToViewportPoint(pos);
                RectTransform rectTransform = m_RankItemLookup[rank.id].transform as RectTransform;

                // The viewport point is passed as the interpolation factor between the anchor
                // root's rect min and max corners.
                rectTransform.anchoredPosition = MathUtility.Lerp(
                    m_AnchorRoot.rect.min,
                    m_AnchorRoot.rect.max,
                    viewPort
                    );

                m_PrevSlithersID.Add(rank.id);
            }
        }
    }

    
    /// <summary>
    /// Static, so all instances of this component share one list.
    /// </summary>
    private static List<uint> m_PrevSlithersID = new List<uint>();
}
