/*
 * Builds the self-analysis summary panel from the results of the finished game. On start it passes
 * the reward coin count to the coin item and reads up to four cup values from the game-over
 * message. It then reveals the matching cup entries one at a time on a repeating timer. If any cup
 * is positive, the reward widgets are shown; otherwise the no-reward tip is shown. A cup above 2
 * allows TryShowShareButton to show the share button later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InGameSelfAnalysisUI : MonoBehaviour
{
    public InGameSummaryCoinItem m_CoinItem;
    public InGameSummaryBoxItem m_BoxItem;
    public GameObject m_NoRewardTips;
    public Button m_ShareButton;
    public UIPopup m_PreviewUI;
    public Transform m_CupsLayout;

    /// <summary>
    /// Cup values for four slots, index-aligned with the children of m_CupsLayout. Slots past the
    /// end of the server array stay 0.
    /// </summary>
    private int[] m_Cups;
    private bool m_Showed;
    private bool m_CanShowShareButton;
    /// <summary>
    /// Cursor into m_Cups that TryShowCups keeps between timer ticks.
    /// </summary>
    private int m_Idx;

    void Start()
    {
        GameMessages.HttpResponseGameRewards rewards = GameRuntimeMP.GameRewards;

        m_CoinItem.SetRewardCoins(rewards.rewardCoins);

        InitCups();

        m_Idx = 0;
        // The first tick comes after 0.2 s, then one every 0.16 s, so InitCups must fill m_Cups
        // first. Example: cups {0,3,0,1} reveal slot 1 on the first tick, and slot 3 on the second
        // tick, which also cancels the timer.
        InvokeRepeating("TryShowCups", 0.2f, 0.16f);
    }

    void OnEnable()
    {
        if (!m_Showed)
        {
            m_Showed = true;
        }
    }

    void InitCups()
    {
        m_ShareButton.gameObject.SetActive(false);
        GameMessages.RpcGameOver gameOver = GameRuntimeMP.GameOver;
        m_Cups = new int[4];
        bool newbie = false;
        // The loop is bounded by both lengths, so a shorter medal array leaves the trailing slots
        // at 0 and a longer one is cut at four.
        for (int i = 0; i < m_Cups.Length && i < gameOver.medalCurInfos.Length; i++)
        {
            m_Cups[i] = gameOver.medalCurInfos[i].cup;
            // The flag only lets TryShowShareButton act; the button stays hidden here.
            if (m_Cups[i] > 2)
            {
                m_CanShowShareButton = true;
            }

            if(m_Cups[i] > 0)
            {
                newbie = true;
            }
        }

        // When every cup is 0, only the no-reward tip is shown.
        m_NoRewardTips.SetActive(!newbie);
        m_CoinItem.gameObject.SetActive(newbie);
        m_BoxItem.transform.parent.gameObject.SetActive(newbie);
    }

    void TryShowCups()
    {
        // Zero-cup slots are skipped within the same tick, so each tick reveals at most one cup.
        while (m_Idx < m_Cups.Length)
        {
            if (m_Cups[m_Idx] > 0)
            {
                InGameAnalysisItem analysisItem = m_CupsLayout.GetChild(m_Idx).GetComponent<InGameAnalysisItem>();
                analysisItem.ShowCup();
                m_Idx++;
                break;
            }
            m_Idx++;
        }

        if (m_Idx >= m_Cups.Length)
        {
            CancelInvoke("TryShowCups");
        }
    }

    public void TryShowShareButton()
    {
        if (m_CanShowShareButton)
        {
            // Even with a qualifying cup, the button shows only outside team mode and with in-game
            // sharing enabled; otherwise it is hidden.
            m_ShareButton.gameObject.SetActive(!GameRuntimeMP.TeamMode && GameRuntimeMP.EnableShareInGame);
        }
    }

    public void OnShare()
    {
        LocalPlayerDatabase.OnFbShare();
    }

    public void Popup(UIPopup popup)
    {
        UILobby.Current.Popup(popup);
    }
}
