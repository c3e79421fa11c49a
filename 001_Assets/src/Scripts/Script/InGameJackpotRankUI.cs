/*
 * Fills a fixed set of jackpot rows from the rank init message and colours the local player's row
 * differently. The local player is found by comparing each roleID with the name info from the
 * latest respawn message. Name syncs are cached by id, and init entries are kept in a list. Every
 * handler returns at once while the component is disabled. Awake hides all rows until data
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameJackpotRankUI : GameNetBehaviour
{
	/// <summary>
	/// Null until the first respawn message, so an init before then colours no row as the player's.
	/// </summary>
	private GameMessages.NameInfo m_PlayerNameInfo;
    private Dictionary<uint, GameMessages.NameInfo> m_CachedNameInfo;
    private List<GameMessages.RankInitInfo> m_CachedRankInitInfo;

    [SerializeField] private InGameJackpotRankItem[] m_Items;
    [SerializeField] private Color m_PlayerNameColor;
    [SerializeField] private Color m_OtherNameColor;

    protected override void Awake()
    {
        base.Awake();

        m_CachedNameInfo = new Dictionary<uint, GameMessages.NameInfo>();
        m_CachedRankInitInfo = new List<GameMessages.RankInitInfo>();
        for(int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].gameObject.SetActive(false);
        }
    }
    
    public override void OnJackpotRankInit(GameMessages.RpcJackpotRankInit msg)
    {
        if(!enabled)
        {
            return;
        }

        for(int i = 0; i < m_Items.Length; i++)
        {
            // Rows beyond the number of ranks are hidden; ranks beyond the number of rows are
            // ignored.
            if(i < msg.ranks.Length)
            {
                var rank = msg.ranks[i];
                if(m_PlayerNameInfo != null && rank.roleID == m_PlayerNameInfo.id)
                {
                    // Rows start with a score of 0 and a multiplier of 1.
                    m_Items[i].Set(rank.accountName, m_PlayerNameColor, 0.0f, 1, rank.sugarBean);
                }
                else
                {
                    m_Items[i].Set(rank.accountName, m_OtherNameColor, 0.0f, 1, rank.sugarBean);
                }
                m_Items[i].gameObject.SetActive(true);
                
                // The list is never cleared here, so repeated init messages add to it.
                m_CachedRankInitInfo.Add(msg.ranks[i]);
            }
            else
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }
    }

    public override void OnRankSync(GameMessages.RpcRankSync msg)
    {
        if(!enabled)
        {
            return;
        }
    }

    public override void OnReSpawn(GameMessages.RpcReSpawn msg)
    {
        if(!enabled)
        {
            return;
        }

		m_PlayerNameInfo = msg.playerNameInfo;
    }

    public override void OnNameSync(GameMessages.RpcNameSync msg)
    {
        if(!enabled)
        {
            return;
        }

        for(int i = 0; i < msg.names.Length; i++)
        {
            // Indexing by id means a later entry for the same id replaces the earlier one.
            m_CachedNameInfo[msg.names[i].id] = msg.names[i];
        }
    } 
}
