/*
 * Builds and queries per-skin evolution configuration. On first access, the lazy EvolutionDict
 * groups the rows of LocalResources.m_SkinEvolutionTable by SkinId in table order. It also chains
 * each row's minimum enter and respawn lengths on from the previous row's maxima. GetEvolutionInfo
 * finds the row whose level range holds a given level and turns it into an EvolutionInfo carrying
 * the accumulated length bonuses and the cost of the next level-up. The other helpers answer
 * whether a skin has evolution at all, whether it is open, and its top level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Result built by GetEvolutionInfo for one skin at one level: the accumulated length bonuses, the
/// pieces and coins for the next step, and the level range of the matched row.
/// </summary>
public class EvolutionInfo
{
    public int skinId;

    public int level;

    public int AppendEnterLengthTotal;

    public int AppendRespawnLengthTotal;

    public int CostPieces;

    public int CostCoins;

    public int MinLevel;

    public int MaxLevel;
}

public class EvolutionData
{
    private static Dictionary<int, List<SkinEvolutionInfo>> m_EvolutionDict;

    static Dictionary<int, List<SkinEvolutionInfo>> EvolutionDict
    {
        // The dictionary is built once, on first read; the setter lets the cached table be
        // replaced or set to null so that the next read rebuilds it.
        get { return m_EvolutionDict ?? (m_EvolutionDict = InitDict()); }
        set { m_EvolutionDict = value; }
    }

    //初始化转换数据
    public static Dictionary<int, List<SkinEvolutionInfo>> InitDict()
    {

        Dictionary<int, List<SkinEvolutionInfo>> dict = new Dictionary<int, List<SkinEvolutionInfo>>();

        // Each row chains from the last row already added for the same skin, so the table's order
        // decides the chain.
        foreach (var item in LocalResources.m_SkinEvolutionTable)
        {
            List<SkinEvolutionInfo> list;
            if (dict.TryGetValue(item.SkinId, out list))
            {
                var lastItem = list.Last();
                // Rows of the shared table are modified in place. A previous EnterLengthMax of 30
                // and this row's growth of 5 give an EnterLengthMin of 35.
                item.EnterLengthMin = lastItem.EnterLengthMax + item.EnterLengthGrowth;
                item.RespawnLengthMin = lastItem.RespawnLengthMax + item.RespawnLengthGrowth;
                list.Add(item);
            }
            else
            {
                list = new List<SkinEvolutionInfo>();
                // The first row of a skin starts at one step of growth.
                item.EnterLengthMin = item.EnterLengthGrowth;
                item.RespawnLengthMin = item.RespawnLengthGrowth;
                list.Add(item);
                dict.Add(item.SkinId, list);
            }
        }
        return dict;
    }

    /// <summary>
    /// 获取转换信息
    /// </summary>
    /// <param name="skinId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static EvolutionInfo GetEvolutionInfo(int skinId, int level)
    {
        EvolutionInfo info = new EvolutionInfo();
        info.skinId = skinId;
        info.level = level;

        var ret = GetEvolutionInfoBase(skinId, level);
        info.MaxLevel = ret.MaxLevel;
        info.MinLevel = ret.MinLevel;
        // A matched row always has MaxLevel >= level, so the else branch runs only when no row
        // covered the level and the last row came back, with the level past its range. In that
        // case the row's maxima and its own costs are used.
        if (ret.MaxLevel >= level)
        {
            // With row MinLevel 3, EnterLengthMin 35, growth 5 and level 5, value is 2 and the
            // total is 35 + 2 * 5 = 45.
            int value = level - ret.MinLevel;
            info.AppendEnterLengthTotal = ret.EnterLengthMin + value * ret.EnterLengthGrowth;
            info.AppendRespawnLengthTotal = ret.RespawnLengthMin + value * ret.RespawnLengthGrowth;
            // Below the row's top level the cost comes from this row. At its top level the cost of
            // the row found for level + 1 is used instead.
            if (ret.MaxLevel > level)
            {
                info.CostPieces = ret.CostPieces;
                info.CostCoins = ret.CostCoins;
            }
            else
            {
                // At the skin's final level no row holds level + 1, so the fallback returns the
                // last row again and its costs are reused.
                var nextTable = GetEvolutionInfoBase(skinId, level + 1);
                //获取下一阶段的合成计算
                info.CostPieces = nextTable.CostPieces;
                info.CostCoins = nextTable.CostCoins;
            }
        }
        else
        {
            info.AppendEnterLengthTotal = ret.EnterLengthMax;
            info.AppendRespawnLengthTotal = ret.RespawnLengthMax;
            info.CostPieces = ret.CostPieces;
            info.CostCoins = ret.CostCoins;
        }

        return info;
    }

    public static List<SkinEvolutionInfo> GetSkinEvolutionInfos(int skinId)
    {
        List<SkinEvolutionInfo> list;
        // For an unknown skin this logs an error and returns null.
        if (!EvolutionDict.TryGetValue(skinId, out list))
        {
            UnityEngine.Debug.LogError("找不到指定皮肤id升级配置:" + skinId);
        }
        return list;
    }

    /// <summary>
    /// 获取对应进化点的升级信息
    /// </summary>
    /// <param name="skinId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    private static SkinEvolutionInfo GetEvolutionInfoBase(int skinId, int level)
    {
        SkinEvolutionInfo ret = null;
        var list = GetSkinEvolutionInfos(skinId);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // The first row whose inclusive range holds the level wins. With rows 1-5 and
                // 6-10, level 6 picks the second.
                if (list[i].MinLevel <= level && list[i].MaxLevel >= level)
                {
                    ret = list[i];
                    break;
                }
            }
            if (ret == null)
            {
                ret = list.Last();//皮肤的最后一组（进度点）配置
            }
        }
        else
        {
            UnityEngine.Debug.LogError("list == null");
        }

        return ret;
    }

    public static bool IsOpenEvolution(int skinId)
    {
        if (EvolutionDict.ContainsKey(skinId))
        {
            // Only the first row's IsOpen flag decides for the whole skin.
            var info = EvolutionDict[skinId].First();
            return info.IsOpen;
        }
        else
        {
            return false;
        }
    }

    public static bool SupportEvolution(int skinId)
    {
        // True for any skin with at least one table row, whether or not it is open.
        return EvolutionDict.ContainsKey(skinId);
    }

    public static int GetSkinMaxLevel(int skinId)
    {
        return GetSkinEvolutionInfos(skinId).Last().MaxLevel;
    }
}
