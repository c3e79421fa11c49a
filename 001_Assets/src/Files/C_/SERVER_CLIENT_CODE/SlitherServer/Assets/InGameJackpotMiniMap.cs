/*
 * Draws a jackpot-contest minimap: the local player's marker each frame, markers for other snakes
 * from minimap sync messages, and markers for multiplier beans. A respawn message supplies the
 * player's name info and contest index, and name sync messages build a cache of name info by id;
 * minimap sync needs both before it can sort each other snake into a contestant (same teamOrderID)
 * or a plain participant. Markers are created once per id, kept in dictionaries and moved by
 * tween. A kill message shows a death marker that fades out after a delay.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DG.Tweening;

/// <summary>
/// Raised once per minimap sync with the number of multiplier beans first seen in that sync.
/// </summary>
[Serializable]
public class MultiplierEmergeEvent : UnityEvent<int> { }

public class InGameJackpotMiniMap : GameNetBehaviour
{
    /// <summary>
    /// Markers for snakes in the player's contest, keyed by snake id and reused across syncs.
    /// </summary>
    private Dictionary<uint, UIStateImage> m_ContestantIndLookup;
    private Dictionary<uint, Image> m_ParticipantIndLookup;
    /// <summary>
    /// Multiplier bean markers keyed by bean id; an entry is removed and its object destroyed when
    /// that bean is devoured.
    /// </summary>
    private Dictionary<uint, Image> m_MultiplierIndLookup;

    private RectTransform m_rectTransform;

    private GameMessages.NameInfo m_PlayerNameInfo;
    private List<GameMessages.NameInfo> m_CachedNameInfo;

    /// <summary>
    /// Stays -1 until a respawn arrives, and SyncSlithers does nothing while it is negative.
    /// </summary>
    private int m_CurrentContestIndex = -1;

    [SerializeField]
    private Image m_PlayerIndicator;

    [SerializeField]
    private UIStateImage m_ContestantIndicator;

    [SerializeField]
    private Image m_ParticipantIndicator;

    [SerializeField]
    private CanvasGroup m_PlayerDeathIndicator;

    [SerializeField]
    private InGameRankingNetBehaviour m_RankingNet;

    private int m_FreshMultiplierCount = 0;

    public MultiplierEmergeEvent onFreshMultiplierEmerge;

    /// <summary>
    /// Divides world position by the map diameter and scales it to the rect, flipping y so it grows
    /// downward from the top edge; e.g. Radius 100, world (50,150), map 200x200 gives pos
    /// (0.25,0.75) and result (50,-50).
    /// </summary>
    public static Vector2 GetMiniMapPosition(Vector2 worldPos, Vector2 mapSize)
    {
        Vector2 pos = worldPos / (InGameScene.Inst.Radius * 2.0f);
        Vector2 translated = Vector2.zero;

        translated.x = pos.x * mapSize.x;
        translated.y = (1.0f - pos.y) * mapSize.y * -1.0f;

        return translated;
    }

    /// <summary>
    /// Parents without keeping world position so the prefab's local layout holds, and moves it last
    /// so it draws above earlier markers.
    /// </summary>
    public static T CreateIndicator<T>(T prefab, Transform parent) where T : Component
    {
        T instance = Instantiate(prefab);
        instance.transform.SetParent(parent, false);
        instance.transform.SetAsLastSibling();
        return instance;
    }
    protected override void Awake()
    {
        base.Awake();
        m_rectTransform = (RectTransform)transform;
        m_CachedNameInfo = new List<GameMessages.NameInfo>();

        m_ContestantIndLookup = new Dictionary<uint, UIStateImage>();
        m_ParticipantIndLookup = new Dictionary<uint, Image>();
        m_MultiplierIndLookup = new Dictionary<uint, Image>();
    }
    private void Start()
    {
        // Makes sure the player marker starts visible even if the prefab was saved inactive.
        if (!m_PlayerIndicator.gameObject.activeSelf)
        {
            m_PlayerIndicator.gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        // Hides the marker while the player is dead, copies head position and rotation, and keeps
        // it on top of the other markers.
        if(m_PlayerIndicator != null && PlayerController.Inst != null)
        {
            m_PlayerIndicator.gameObject.SetActive(!PlayerController.Inst.SlitherBody.Dead);
            m_PlayerIndicator.transform.localPosition = GetMiniMapPosition(PlayerController.Inst.SlitherBody.m_Head.position, m_rectTransform.sizeDelta);
            m_PlayerIndicator.transform.eulerAngles = PlayerController.Inst.SlitherBody.m_Head.eulerAngles;
            m_PlayerIndicator.transform.SetAsLastSibling();
        }
    }

    public override void OnReSpawn(GameMessages.RpcReSpawn msg)
    {
        if (!enabled)
            return;

        m_PlayerNameInfo = msg.playerNameInfo;
        // The player's teamOrderID picks which contest's snakes and beans count as contestants.
        m_CurrentContestIndex = m_PlayerNameInfo.teamOrderID;
    }
    public override void OnNameSync(GameMessages.RpcNameSync msg)
    {
        if (!enabled)
            return;

        // Inserts or replaces each name by id, so the cache keeps only the latest info per snake;
        // each lookup is a linear scan.
        for (int i = 0; i < msg.names.Length; ++i)
        {
            int cachedIndex = m_CachedNameInfo.FindIndex(x => x.id == msg.names[i].id);
            if (cachedIndex < 0)
            {
                m_CachedNameInfo.Add(msg.names[i]);
            }
            else
            {
                m_CachedNameInfo[cachedIndex] = msg.names[i];
            }
        }
    }
    public override void OnFlyBeanDevoured(GameMessages.RpcFlyBeanDevoured msg)
    {
        FlyBeanConfigInfo info = LocalResources.FlyBeanTypeConfigTable.Find(msg.flyBeanType);
        // Only multiplier beans that have a marker are removed; other types are ignored.
        if (info != null && info.IsMultiplier && m_MultiplierIndLookup.ContainsKey(msg.flyBeanID))
        {
            Image unlinked = m_MultiplierIndLookup[msg.flyBeanID];
            m_MultiplierIndLookup.Remove(msg.flyBeanID);
            Destroy(unlinked.gameObject);
        }
    }
    public override void OnMiniMapSync(GameMessages.RpcMiniMapSync msg)
    {
        if (!enabled)
            return;

        // Snakes are synced before beans.
        SyncSlithers(msg);
        SyncFlyBeans(msg);
    }
    private void SyncFlyBeans(GameMessages.RpcMiniMapSync msg)
    {
        for (int i = 0; i < msg.flyBeans.Length; ++i)
        {
            GameMessages.MiniFlyBeanInfo beanInfo = msg.flyBeans[i];

            FlyBeanConfigInfo config = LocalResources.FlyBeanTypeConfigTable.Find(beanInfo.type);
            if (config == null)
                continue;

            // Beans belonging to another contest get no marker.
            if (beanInfo.teamOrderId != m_CurrentContestIndex)
                continue;

            // Only ids not seen before count as fresh.
            if (config.IsMultiplier && !m_MultiplierIndLookup.ContainsKey(beanInfo.id))
            {
                GameObject prefab = PrefabSource.Inst.FindPrefab(config.MiniMapPrefabName);
                if (prefab != null)
                {
                    GameObject miniMapMul = Instantiate(prefab);
                    miniMapMul.transform.SetParent(transform, false);
                    miniMapMul.gameObject.SetActive(false);

                    m_MultiplierIndLookup.Add(beanInfo.id, miniMapMul.GetComponent<Image>());
                }

                ++m_FreshMultiplierCount;
            }
        }

        // Reports the total for this sync once, then resets the counter for the next sync.
        if(m_FreshMultiplierCount > 0)
        {
            onFreshMultiplierEmerge.Invoke(m_FreshMultiplierCount);
            m_FreshMultiplierCount = 0;
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance; it holds the previous sync's snakes so their
    /// markers can be hidden before the new ones are shown.
    /// </summary>
    private static List<GameMessages.MiniSlitherInfo> numbContestantList = new List<GameMessages.MiniSlitherInfo>();

    private void SyncSlithers(GameMessages.RpcMiniMapSync msg)
    {
        // Until both a respawn and a name sync have arrived, the minimap cannot tell contestants
        // apart, so nothing is drawn.
        if (m_PlayerNameInfo == null || m_CurrentContestIndex < 0)
            return;

        if (m_CachedNameInfo == null || m_CachedNameInfo.Count == 0)
            return;


        // Hides every marker from the last sync; snakes missing from this message stay hidden,
        // while present ones are shown again below.
        for(int i = 0; i < numbContestantList.Count; ++i)
        {
            GameMessages.MiniSlitherInfo c = numbContestantList[i];

            if(m_ContestantIndLookup.ContainsKey(c.id))
                m_ContestantIndLookup[c.id].gameObject.SetActive(false);

            if(m_ParticipantIndLookup.ContainsKey(c.id))
                m_ParticipantIndLookup[c.id].gameObject.SetActive(false);
        }

        numbContestantList.Clear();
        numbContestantList.AddRange(msg.slithers);

        for (int i = 0; i < msg.slithers.Length; ++i)
        {
            GameMessages.MiniSlitherInfo contestant = msg.slithers[i];
            // The local player is drawn by Update instead.
            if (contestant.id == m_PlayerNameInfo.id)
            {
                continue;
            }

            // A snake counts as a contestant only if its cached name info has the player's
            // teamOrderID.
            bool isContestant = m_CachedNameInfo.Exists(x => x.id == contestant.id && x.teamOrderID == m_CurrentContestIndex);
            if(isContestant)
            {
                if(!m_ContestantIndLookup.ContainsKey(contestant.id))
                {
                    UIStateImage n = CreateIndicator(m_ContestantIndicator, transform);
                    n.gameObject.SetActive(true);
                    m_ContestantIndLookup.Add(contestant.id, n);
                }


                // The snake's position in the ranking list becomes the image state; the leader
                // (index 0) is drawn 1.2 times larger, and a snake not in the list keeps its old
                // state at normal scale.
                int recordIndex = m_RankingNet.sortedRankInfo.FindIndex(x => x.id == contestant.id);
                if (recordIndex >= 0)
                {
                    m_ContestantIndLookup[contestant.id].State = recordIndex;
                }

                float scaleModifier = (recordIndex == 0) ? 1.2f : 1.0f;
                m_ContestantIndLookup[contestant.id].transform.localScale = new Vector3(Vector3.one.x * scaleModifier, Vector3.one.y * scaleModifier, Vector3.one.z);

                TweenMiniMapPosition(m_ContestantIndLookup[contestant.id].transform, GetMiniMapPosition(contestant.head, m_rectTransform.sizeDelta));
                m_ContestantIndLookup[contestant.id].transform.SetAsLastSibling();
                m_ContestantIndLookup[contestant.id].gameObject.SetActive(true);
            }
            else if(m_ParticipantIndicator != null)
            {
                if (!m_ParticipantIndLookup.ContainsKey(contestant.id))
                {
                    Image p = CreateIndicator(m_ParticipantIndicator, transform);
                    p.gameObject.SetActive(true);
                    m_ParticipantIndLookup.Add(contestant.id, p);
                }

                TweenMiniMapPosition(m_ParticipantIndLookup[contestant.id].transform, GetMiniMapPosition(contestant.head, m_rectTransform.sizeDelta));
                m_ParticipantIndLookup[contestant.id].gameObject.SetActive(true);
            }
        }
    }


    private void TweenMiniMapPosition(Transform target, Vector3 pos)
    {
        // A move of more than about 17.3 units (squared distance 300) snaps straight there, such
        // as after a respawn; shorter moves tween linearly over one second.
        if((target.localPosition - pos).sqrMagnitude > 300.0f)
        {
            target.localPosition = pos;
        }
        else
        {
            target.DOLocalMove(pos, 1.0f).SetEase(Ease.Linear);
        }
    }

    public override void OnRpcKiller(GameMessages.RpcKiller msg)
    {
        if (!enabled)
            return;

        // Resets alpha and stops any running fade, then places the death marker where the player
        // marker last was.
        m_PlayerDeathIndicator.alpha = 1.0f;
        m_PlayerDeathIndicator.DOKill();
        m_PlayerDeathIndicator.transform.localPosition = m_PlayerIndicator.transform.localPosition;
        m_PlayerDeathIndicator.gameObject.SetActive(true);

        // A second kill restarts the five-second timer rather than adding another call.
        if (IsInvoking("ResetDeathIndicator"))
            CancelInvoke("ResetDeathIndicator");

        Invoke("ResetDeathIndicator", 5.0f);
    }
    private void ResetDeathIndicator()
    {
        // Stops earlier tweens, fades over two seconds, then deactivates the marker.
        m_PlayerDeathIndicator.DOKill();
        m_PlayerDeathIndicator.DOFade(0.0f, 2.0f).OnComplete(() =>
        {
            m_PlayerDeathIndicator.gameObject.SetActive(false);
        });
    }
}
