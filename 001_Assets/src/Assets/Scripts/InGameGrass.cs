/*
 * Builds the map's grass and stone patches and shows only those the camera can see. Awake
 * registers this as the shared instance. It then creates a lawn for each type-1 row of the grass
 * table and a stone for each type-2 row, parented under this transform; other types are skipped.
 * Each LateUpdate, unless the game is over or there is no player camera, every patch's bounds are
 * tested against the camera view box, and only overlapping patches stay active. A patch that comes
 * back into view is refreshed before activation, so its position and scale are current when it
 * reappears.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class InGameGrass : MonoBehaviour
{
    public static InGameGrass Inst;

    public TiledLawn m_TiledLawnPrefab;
    public TiledStone m_StonePrefab;

    /// <summary>
    /// Lawns fade to this alpha while the player's head is outside them.
    /// </summary>
    [HideInInspector]
    public float m_GrassAlpha = 1f;

    private List<TiledLawn> m_TiledLawns = new List<TiledLawn>(100);
    private List<TiledStone> m_Stones = new List<TiledStone>(100);

    private bool m_Initialized;

    void Awake()
    {
        Inst = this;
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // The whole table is processed in one frame; the coroutine yields only after finishing.
        if (LocalResources.GrassTable != null)
        {

            for (int i = 0; i < LocalResources.GrassTable.Count; i++)
            {
                var info = LocalResources.GrassTable[i];
                if (info.Type == 1)
                {
                    var lawn = Instantiate(m_TiledLawnPrefab) as TiledLawn;
                    lawn.transform.SetParent(transform, false);
                    // The grass radius is truncated to an int because the lawn uses it as its tile
                    // count per side; stones take it as a float.
                    lawn.Initialize(
                        new Vector2(info.CenterX, info.CenterY), 
                        (int)info.GrassRadius,
                        info.ViewRadius);
                    m_TiledLawns.Add(lawn);
                }
                else if (info.Type == 2)
                {
                    var stone = Instantiate(m_StonePrefab) as TiledStone;
                    stone.transform.SetParent(transform, false);
                    stone.Initialize(
                        new Vector2(info.CenterX, info.CenterY), 
                        info.GrassRadius, 
                        info.ViewRadius);
                    m_Stones.Add(stone);
                }
            }
        }

        m_Initialized = true;
        yield return null;
    }

    void LateUpdate()
    {
        if(InGameScene.Inst.IsGameOver || PlayerCamera.Inst == null)
        {
            return;
        }

        var viewAABB = PlayerCamera.Inst.ViewAABB;
        for (int i = 0; i < m_TiledLawns.Count; i++)
        {
            var lawnAABB = m_TiledLawns[i].AABB;
            var intersect = viewAABB.Intersect(lawnAABB);
            if(!m_TiledLawns[i].gameObject.activeSelf && intersect)
            {
                m_TiledLawns[i].UpdateLawn();
            }
            m_TiledLawns[i].gameObject.SetActive(intersect);
        }

        for (int i = 0; i < m_Stones.Count; i++)
        {
            var stoneAABB = m_Stones[i].AABB;
            var intersect = viewAABB.Intersect(stoneAABB);
            if (!m_Stones[i].gameObject.activeSelf && intersect)
            {
                m_Stones[i].UpdateLawn();
            }
            m_Stones[i].gameObject.SetActive(intersect);
        }
    }
}
