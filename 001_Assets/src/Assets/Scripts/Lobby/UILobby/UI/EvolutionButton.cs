/*
 * Drives the red-dot badge on the evolution button. Player info change events and OnEnable only
 * set a dirty flag, and the next Update does the rebuild, so several changes in one frame cost one
 * rebuild. The rebuild collects the owned skins that support evolution. The dot shows when any of
 * them has reached a point's MaxLevel without that point being active. Otherwise it shows when the
 * best skin (ranked by quality, then level, then pieces) can pay for its next evolution step. Each
 * positive check also tells EvolutionUI which skin to show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EvolutionButton : MonoBehaviour
{
	public GameObject m_RedPoint;
	private bool m_Dirty = false;
	private List<EvolutionUI.SkinLevelInfo> m_SkinLevelInfos = new List<EvolutionUI.SkinLevelInfo>();
	private void Awake()
	{
		// This subscribes to a static event; the matching unsubscribe in OnDestroy stops a
		// destroyed object from still being called.
		LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
		m_RedPoint.SetActive(false);
	}

	private void OnDestroy()
	{
		LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
	}

	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateStatus();
			m_Dirty = false;
		}
	}

	private void OnEnable()
	{
		// Events keep setting the flag while the object is disabled, but Update does not run then;
		// marking here also covers the very first enable.
		MarkDirty();
	}

	private void UpdateStatus()
	{
		// The list is rebuilt from scratch each time. Skins without evolution config are skipped,
		// and a skin with no piece record counts 0 pieces.
		m_SkinLevelInfos.Clear();
		foreach (var item in LocalPlayerDatabase.PlayerInfo.skinsOwned)
		{
			if (EvolutionData.SupportEvolution(item.skinID))//皮肤支持进化，存储其所在信息
			{
				var skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(item.skinID);
				m_SkinLevelInfos.Add(new EvolutionUI.SkinLevelInfo()
				{
					skinId = item.skinID,
					level = item.level,
					quality = LocalResources.SkinTable.Find(item.skinID).Quality,
					ownPiece = skinPieceInfo == null ? 0 : skinPieceInfo.pieceNum//拥有的对应皮肤碎片
				});
			}
		}

		//首先先看是否存在可激活的进化点
		bool isRed = false;
		// Activatable points take priority; the piece-and-gold check on the best skin runs only
		// when none exist.
		if (ExistActivatablePoint())
		{
			isRed = true;
		}
		else if (m_SkinLevelInfos.Count > 0)//检查拥有皮肤的品质，拥有碎片的数量的情况
		{
			// The sort is ascending, so Last() is the highest quality, with ties broken by higher
			// level and then more pieces. For two quality-3 skins at levels 2 and 4, the level-4
			// skin is picked.
			m_SkinLevelInfos.Sort(CompareSkin);
			var info = m_SkinLevelInfos.Last();//最高品质的皮肤
			isRed = CheckRedPoint(info.skinId, info.level);
		}
		m_RedPoint.SetActive(isRed);
	}

	/// <summary>
	/// 检查是否存在可激活的进化点
	/// </summary>
	/// <returns></returns>
	private bool ExistActivatablePoint()
	{
		// Returns on the first skin in skinsOwned order that has any activatable point, and that
		// skin becomes the one EvolutionUI shows.
		for (int i = 0; i < m_SkinLevelInfos.Count; i++)
		{
			var skinEvolutionInfoList = EvolutionData.GetSkinEvolutionInfos(m_SkinLevelInfos[i].skinId);
			for (int j = 0; j < skinEvolutionInfoList.Count; j++)
			{
				if (CheckEvolutionPoint(skinEvolutionInfoList[j], m_SkinLevelInfos[i].level))
				{
					EvolutionUI.SetShowSkinID(m_SkinLevelInfos[i].skinId);
					return true;
				}
			}
		}
		return false;
	}

	private bool CheckEvolutionPoint(SkinEvolutionInfo evolutionInfo, int level)
	{
		// A point is activatable once the skin level is at least the point's MaxLevel and the
		// point is not yet active. With MaxLevel 5, levels 5 and 6 qualify but level 4 does not.
		if (level < evolutionInfo.MaxLevel)//未达到最大等级
		{
			return false;
		}

		//判断进化点是否处于激活
		return !LocalPlayerDatabase.CheckEvolutionPointActiveStatus(evolutionInfo.Id);
	}

	//比较皮肤
	private int CompareSkin(EvolutionUI.SkinLevelInfo a, EvolutionUI.SkinLevelInfo b)
	{
		if (a.quality == b.quality)
		{
			if (a.level == b.level)
			{
				return a.ownPiece.CompareTo(b.ownPiece);//碎片间比较
			}
			return a.level.CompareTo(b.level);
		}
		return a.quality.CompareTo(b.quality);
	}

	private bool CheckRedPoint(int skinId, int level)
	{
		// GetEvolutionInfo supplies the piece and coin cost of the next step from this level.
		var info = EvolutionData.GetEvolutionInfo(skinId, level);
		if (info != null)
		{
			if (info.MaxLevel >= level)
			{
				//如果皮肤等级已经达到顶级就不需要显示
				if (level == EvolutionData.GetSkinMaxLevel(skinId))
				{
					return false;
				}

				var skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(skinId);
				int skinPieceNum = skinPieceInfo == null ? 0 : skinPieceInfo.pieceNum;
				// Both pieces and gold must cover the step; universal pieces are not counted here.
				if (skinPieceNum >= info.CostPieces && LocalPlayerDatabase.PlayerInfo.gold >= info.CostCoins)
				{
					EvolutionUI.SetShowSkinID(skinId);
					return true;
				}
				else//数量不够
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
}
