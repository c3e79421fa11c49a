/*
 * Keeps a copy of the server's top ranks, sorted by score from highest to lowest, for other code
 * to read through sortedRankInfo. Syncs are ignored while the component is disabled.
 */
using System.Collections.Generic;

public class InGameRankingNetBehaviour : GameNetBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        m_SortedRankInfo = new List<GameMessages.RankInfo>(12);
    }

    /// <summary>
    /// 从服务端收到RPC更新排名
    /// </summary>
    public override void OnRankSync(GameMessages.RpcRankSync msg)
    {
        if (enabled == false)
        {
            return;
        }
        // The same list is refilled in place, so a reference taken from sortedRankInfo changes
        // with each sync.
        m_SortedRankInfo.Clear();
        m_SortedRankInfo.AddRange(msg.topRanks);
        m_SortedRankInfo.Sort((r1, r2) => r2.score.CompareTo(r1.score));
    }

    public List<GameMessages.RankInfo> sortedRankInfo
    {
        get { return m_SortedRankInfo; }
    }

    /// <summary>
    /// 排序后的场景内玩家排行数据
    /// </summary>
    private List<GameMessages.RankInfo> m_SortedRankInfo;
}
