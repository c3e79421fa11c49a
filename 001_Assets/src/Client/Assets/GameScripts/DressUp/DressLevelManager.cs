/*
 * Tracks the player's dress level, charm value and dress rank, and stores which award levels can
 * still be claimed. A baseline snapshot is taken from the first player info seen. Each charm
 * change then updates a second snapshot. TryShowLevelUpAnimation compares the two snapshots. When
 * the value or level has risen, it fetches the nearby rank list and hands both snapshots to the
 * level-up animation UI, then moves the baseline forward. Award state is loaded separately by
 * RefreshAwards and read by CanReceive and FirstLevelCanReceive. SetReceived updates that state
 * locally.
 */
#define LOG_CORE
using UnityEngine;
using System.Linq;
using GameMessages;

public class DressLevelManager : MonoBehaviour
{
    /// <summary>
    /// Mutable snapshot of level, charm value and rank. Copy returns an independent instance, so
    /// later Set calls on the manager's fields do not alter snapshots already handed to a request.
    /// </summary>
    public class DressLevel
    {
        public int level;
        public int value;
        public int rank;

        public DressLevel() { }
        public DressLevel(int l, int v, int r) { Set(l, v, r); }
        public void Set(int l, int v, int r) { level = l; value = v; rank = r; }
        public void Set(DressLevel info) { level = info.level; value = info.value; rank = info.rank; }
        public DressLevel Copy() { return new DressLevel(this.level, this.value, this.rank); }
    }

    public static Delegates.VoidCallback OnAwardsChanged;
    public static Delegates.VoidCallback OnShow;
    public static Delegates.VoidCallback OnHide;

    private static DressLevelManager _inst;
    /// <summary>
    /// Lazily builds a GameObject that carries the one instance and keeps it across scene loads.
    /// _inst is assigned only here.
    /// </summary>
    public static DressLevelManager Inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject();
                go.name = "DressLevelManager";
                _inst = go.AddComponent<DressLevelManager>();

                DontDestroyOnLoad(go);
            }

            return _inst;
        }
    }

    private DressLevel m_LastDressLevel;
    private DressLevel m_NewDressLevel;
    private int[] m_CanReceiveLevels;

    /// <summary>
    /// Seeds the baseline before subscribing, so later changes are measured against the state at
    /// startup.
    /// </summary>
    void Start()
    {
        OnPlayerInfoChanged();

        LocalPlayerDatabase.OnCharmValueChanged += OnCharmChanged;
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnCharmValueChanged -= OnCharmChanged;
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
    }

    void OnPlayerInfoChanged()
    {
        HttpResponsePlayerInfo info = LocalPlayerDatabase.PlayerInfo;

        // Seeds only once. Later player-info refreshes leave the baseline alone until Reset nulls
        // it.
        if (m_LastDressLevel == null && info != null)
        {
            m_LastDressLevel = new DressLevel();
            m_LastDressLevel.Set(LocalDataCenter.GetParam(info.publicInfo, PublicParamType.DressLevel),
                info.charmValue, LocalDataCenter.GetParam(info.publicInfo, PublicParamType.DressRank));
        }
    }

    /// <summary>
    /// Records the latest state on every charm change. If no baseline exists yet, this first
    /// reading becomes the baseline too, so that change alone never shows an animation.
    /// </summary>
    void OnCharmChanged()
    {
        HttpResponsePlayerInfo info = LocalPlayerDatabase.PlayerInfo;

        if (m_NewDressLevel == null)
        {
            m_NewDressLevel = new DressLevel();
        }

        m_NewDressLevel.Set(LocalDataCenter.GetParam(info.publicInfo, PublicParamType.DressLevel),
            info.charmValue, LocalDataCenter.GetParam(info.publicInfo, PublicParamType.DressRank));

        if (m_LastDressLevel == null)
        {
            m_LastDressLevel = new DressLevel();
            m_LastDressLevel.Set(m_NewDressLevel.level, m_NewDressLevel.value, m_NewDressLevel.rank);
        }
    }

    /// <summary>
    /// Returns true when a rank request was sent. Example: baseline {level 2, value 100} and new
    /// {level 2, value 150}; the value rose, so the request goes out. The baseline then becomes {2,
    /// 150}, so an immediate second call returns false.
    /// </summary>
    public bool TryShowLevelUpAnimation(Delegates.VoidCallback onComplete = null)
    {
        bool flag = false;

        if (m_LastDressLevel != null && m_NewDressLevel != null)
        {
            if (m_LastDressLevel.value < m_NewDressLevel.value || m_LastDressLevel.level < m_NewDressLevel.level)
            {
                RequestRankList(m_LastDressLevel.Copy(), m_NewDressLevel.Copy(), onComplete);

                flag = true;
            }
        }

        // onComplete runs here only when nothing was requested. Otherwise the request's callbacks
        // invoke it.
        if (!flag && onComplete != null)
        {
            onComplete.Invoke();
        }

        // The baseline advances whether or not an animation ran, so the same gain is not shown
        // twice. Copies were passed above, so the pending request still holds the old values.
        if (m_LastDressLevel != null && m_NewDressLevel != null)
        {
            m_LastDressLevel.Set(m_NewDressLevel);
        }

        return flag;
    }

    public void Reset()
    {
        // With both cleared, the next player-info event reseeds the baseline and the next charm
        // event sets the new snapshot.
        m_LastDressLevel = m_NewDressLevel = null;
    }

    /// <summary>
    /// Each outcome ends by invoking onComplete: after the animation closes, on an empty list, or
    /// on error. OnShow and OnHide bracket only the animated case.
    /// </summary>
    void RequestRankList(DressLevel lastInfo, DressLevel newInfo, Delegates.VoidCallback onComplete = null)
    {
        var cmd = new HttpRequestDressLevelRanksNearMe();

        GameHttpManager.Inst.Send(cmd,
            response =>
            {
                // With an empty rank list there is no animation, only a warning and the completion
                // callback.
                if (response.ranks.Length > 0)
                {
                    DressLevelUpAnimationUI.StartAnimation(lastInfo, newInfo, response.ranks,
                        () =>
                        {
                            if (onComplete != null)
                            {
                                onComplete.Invoke();
                            }

                            if (OnHide != null)
                            {
                                OnHide.Invoke();
                            }
                        });

                    if (OnShow != null)
                    {
                        OnShow.Invoke();
                    }

                    // The status tip is refreshed only when the level rose, not for a value gain
                    // alone.
                    if (lastInfo.level < newInfo.level)
                    {
                        ModuleStatusTip.Inst.RefreshStatus();
                    }
                }
                else
                {
                    Debugger.LogWarning("没有装扮值新排行值！");

                    if (onComplete != null)
                    {
                        onComplete.Invoke();
                    }
                }
            },
            null,
            () =>
            {
                Debugger.LogWarning("装扮值新排行拉取错误！");

                if (onComplete != null)
                {
                    onComplete.Invoke();
                }
            });
    }

    /// <summary>
    /// Replaces the claimable-level array with the server's copy and notifies listeners.
    /// </summary>
    public void RefreshAwards()
    {
        var cmd = new HttpRequestDressLevelAwards();

        GameHttpManager.Inst.Send(cmd,
            response =>
            {
                m_CanReceiveLevels = response.canReceiveLevels;

                if (OnAwardsChanged != null)
                {
                    OnAwardsChanged.Invoke();
                }
            });
    }

    /// <summary>
    /// Returns false until a RefreshAwards response has arrived.
    /// </summary>
    public bool CanReceive(int level)
    {
        if (m_CanReceiveLevels != null)
        {
            return ArrayUtility.Contains(m_CanReceiveLevels, level);
        }

        return false;
    }

    /// <summary>
    /// 获取第一个可领取的等级
    /// </summary>
    public int FirstLevelCanReceive()
    {
        // Entries zeroed by SetReceived fail p > 0, so claimed levels are skipped. Returns 0 when
        // no award data is loaded.
        if (m_CanReceiveLevels != null)
        {
            return ArrayUtility.Find(m_CanReceiveLevels, p => p > 0);
        }

        return 0;
    }

    /// <summary>
    /// Zeroes the first matching entry instead of removing it, which keeps the array length. The
    /// event fires only when a match is found.
    /// </summary>
    public void SetReceived(int level)
    {
        if (m_CanReceiveLevels != null)
        {
            for (int i = 0; i < m_CanReceiveLevels.Length; ++i)
            {
                if (m_CanReceiveLevels[i] == level)
                {
                    m_CanReceiveLevels[i] = 0;

                    if (OnAwardsChanged != null)
                    {
                        OnAwardsChanged.Invoke();
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// CurLevel, CurValue and CurRank read the live player info, not the snapshots, and return 0
    /// when no player info is loaded.
    /// </summary>
    public int CurLevel
    {
        get
        {
            if (LocalPlayerDatabase.PlayerInfo != null)
            {
                return LocalDataCenter.GetParam(LocalPlayerDatabase.PlayerInfo.publicInfo, PublicParamType.DressLevel);
            }

            return 0;
        }
    }

    public int CurValue
    {
        get
        {
            if (LocalPlayerDatabase.PlayerInfo != null)
            {
                return LocalPlayerDatabase.PlayerInfo.charmValue;
            }

            return 0;
        }
    }

    public int CurRank
    {
        get
        {
            if (LocalPlayerDatabase.PlayerInfo != null)
            {
                return LocalDataCenter.GetParam(LocalPlayerDatabase.PlayerInfo.publicInfo, PublicParamType.DressRank);
            }

            return 0;
        }
    }
}
