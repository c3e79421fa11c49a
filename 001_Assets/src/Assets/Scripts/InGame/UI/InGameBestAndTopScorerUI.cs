/*
 * Fills the end-of-game panel that shows the MVP and the top player of each of four rankings,
 * taken from the game-over ranks message, and decides whether the share button may appear. Start
 * takes the first entry of the length, eat, kill and destroy rank lists, in that order, and hands
 * them with the MVP to SetInfo. SetInfo matches them by index to the children of the top layout.
 * The share button stays hidden from Awake until TryShowShareButton is called, and it appears only
 * if the local player was the MVP and sharing is enabled.
 */
using UnityEngine;
using DG.Tweening;
using GameMessages;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class InGameBestAndTopScorerUI : MonoBehaviour
{
    public InGameBestItem m_Best;
    public Transform m_TopLayout;
    public Button m_ShareButton;
    private bool m_CanShowShareButton;
    private bool m_Animated;
    public bool m_PlayOnce = true;
    void Awake()
    {
        m_ShareButton.gameObject.SetActive(false);
    }

    void Start()
    {
        RpcGameOverRanks msg = GameRuntimeMP.GameOverRanks;
        SetInfo(msg.mvp, new PlayerSummaryRankInfo[] { msg.lengthRanks[0], msg.eatRanks[0], msg.killRanks[0], msg.destroyRanks[0] });
    }

    void OnEnable()
    {
        Animator animator = m_Best.GetComponent<Animator>();
        if (animator != null)
        {

            // The first enable plays the full BestWing animation. Any later enable of the same
            // object plays only OnlyWing.
            if (!m_Animated)
            {
                m_Animated = true;
                animator.SetTrigger("BestWing");
            }
            else
            {
                animator.SetTrigger("OnlyWing");
            }
        }
    }

    void SetInfo(PlayerSummaryInfo mvp, PlayerSummaryRankInfo[] ranks)
    {
        if (mvp == null || ranks == null)
        {
            return;
        }
        m_Best.SetInfo(mvp, GameRuntimeMP.GetNameInfo(mvp.id));

        for (int i = 0; i < m_TopLayout.childCount; i++)
        {
            Transform child = m_TopLayout.GetChild(i);
            InGameOtherResultItem item = child.GetComponentInChildren<InGameOtherResultItem>();
            PlayerSummaryRankInfo info = ranks[i];
            // A slot with no rank entry or no result item is hidden rather than filled.
            if (info == null || item == null)
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                item.SetInfo(info.id, info.rank, info.param, GameRuntimeMP.GetNameInfo(info.id));
            }
        }

        // Only the MVP gets the share option; TryShowShareButton checks this flag.
        if (mvp.id == InGameScene.Inst.PlayerID)
        {
            m_CanShowShareButton = true;
        }
    }

    public void TryShowShareButton()
    {
        if (m_CanShowShareButton)
        {
            m_ShareButton.gameObject.SetActive(GameRuntimeMP.EnableShareInGame);
        }
    }

    public void OnShare()
    {
        LocalPlayerDatabase.OnFbShare();
    }
}
