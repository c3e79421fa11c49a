/*
 * Shows the local player's end-of-game rank. Four rank entries (length, eat, kill and destroy)
 * fill the cup container's children in that order, and each child is visible only with a positive
 * cup. The length rank drives the rank text, the shadow width and the rank effect state. If any
 * cup is positive, the cups panel and m_RankTextFirst8 are shown; otherwise only m_RankText is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameSummaryOver : MonoBehaviour
{
    public UIRankText m_RankTextFirst8;
    public UIRankText m_RankText;
    public RectTransform m_Shadow;
    public Transform m_CupsContainer;
    public GameObject m_Light;

    UIStateItem m_RankEffect;

    void Start()
    {
        // Must be fetched before SetInfo, which sets its state.
        m_RankEffect = m_RankTextFirst8.GetComponent<UIStateItem>();
        if (Application.isPlaying)
        {
            SetInfo(GameRuntimeMP.GameOverSelfRank);
        }
    }

    void SetInfo(GameMessages.RpcGameOverSelfRank selfRanks)
    {
        if (selfRanks == null)
        {
            return;
        }

        bool newbie = false;

        GameMessages.PlayerSummaryRankInfo[] ranks = new GameMessages.PlayerSummaryRankInfo[]
        {
            selfRanks.lengthRank, selfRanks.eatRank, selfRanks.killRank, selfRanks.destroyRank
        };
        // The loop runs over the container's children while ranks holds four entries, so the
        // container must not have more than four children.
        for (int pos = 0, cnt = m_CupsContainer.childCount; pos < cnt; pos++)
        {
            GameMessages.PlayerSummaryRankInfo rank = ranks[pos];
            Transform item = m_CupsContainer.GetChild(pos);
            InGameMedalItem medalItem = item.GetComponent<InGameMedalItem>();
            if (item != null && medalItem != null)
            {
                medalItem.SetInfo(rank.cup,rank.rank,0);
                item.gameObject.SetActive(rank.cup > 0);
            }

            if(rank.cup > 0)
            {
                newbie = true;
            }
        }

        short r = selfRanks.lengthRank.rank;
        m_RankTextFirst8.gameObject.SetActive(newbie);
        m_RankText.gameObject.SetActive(!newbie);
        m_RankTextFirst8.text = r.ToString();
        m_RankText.text = r.ToString();

        // Ranks below 10 use a 258-wide shadow at x 0; any other rank uses a 349-wide shadow
        // shifted to x 12.
        if(r < 10)
        {
            m_Shadow.sizeDelta = new Vector2(258f, m_Shadow.sizeDelta.y);
            m_Shadow.localPosition = new Vector3(0 , m_Shadow.localPosition.y , 0);
        }
        else
        {
            m_Shadow.sizeDelta = new Vector2(349f, m_Shadow.sizeDelta.y);
            m_Shadow.localPosition = new Vector3(12f, m_Shadow.localPosition.y, 0);
        }

        m_CupsContainer.parent.gameObject.SetActive(newbie);

        // Rank 1 gives state 0, ranks 2–3 give state 1 and ranks 4–8 give state 2, all with the
        // light on. Any other value gives state 3 with the light off.
        switch (r)
        {
            case 1:
                m_RankEffect.State = 0;
                m_Light.gameObject.SetActive(true);
                break;
            case 2:
            case 3:
                m_RankEffect.State = 1;
                m_Light.gameObject.SetActive(true);
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                m_RankEffect.State = 2;
                m_Light.gameObject.SetActive(true);
                break;
            default:
                m_RankEffect.State = 3;
                m_Light.gameObject.SetActive(false);
                break;
        }
    }
}
