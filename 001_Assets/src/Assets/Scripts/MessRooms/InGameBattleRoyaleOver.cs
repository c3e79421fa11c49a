/*
 * Drives the battle royale result screen. Start reads the over message to fill in the rank, kill
 * count, score, title, daily cups and player info, then shows the mess-room box award and any
 * extra reward. GotoNextPage steps through the completion, promotion and rank pages. Each step
 * hides the continue button, and the promotion page's callback shows it again. The box award is
 * refreshed on every mess-info change until OnDestroy unsubscribes, and DelayShowButton later
 * reveals the play-again, witness and share buttons based on the stored rank.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;
using System;
using DG.Tweening;

public class InGameBattleRoyaleOver : MonoBehaviour
{
    public UIRankText m_RankTextFirst8;//1-8名
    public UIRankText m_RankText;//9名以上
    public RectTransform m_Shadow;//背景阴影
    public GameObject m_Light;//背景光亮
    public Text m_KillText;
    public GameObject m_CanClickTips;
    public Transform m_CupsLayout;
    public GameObject m_PlayAgain;
    public GameObject m_Witness;
    public GameObject m_ShareButton;
    public UIStateItem m_OtherAwardTips;
    public DropItemUI m_OtherAward;
    public AudioItem m_Audio;
    public Text m_Title;
    public BoxAwardItem m_BoxAwardItem;
    public Text m_ScoreTips;
    public UIPopup m_MatchUI;
    public GameObject m_ChildProtectedTips;
    public GameObject m_GradeUpPage;//晋升页面
    public GameObject m_RankPage;//排位页面
    public InGameOtherResultItem m_ResultItem;

    public GameObject m_ContiueButton;

    private UIStateItem m_RankEffect;
    private int m_Rank;
    private int m_PageIdx;

    void Awake()
    {
        // Both pages and the share button start hidden; GotoNextPage and DelayShowButton switch
        // them on.
        m_RankPage.SetActive(false);
        m_GradeUpPage.SetActive(false);
        m_ShareButton.SetActive(false);
    }

    void Start()
    {
        m_RankEffect = m_RankTextFirst8.GetComponent<UIStateItem>();
        m_OtherAwardTips.transform.parent.gameObject.SetActive(false);
        // Game data and the mess-info subscription are used only in play mode, so the object can
        // sit in the editor without a finished match.
        if (Application.isPlaying)
        {
            m_PlayAgain.transform.parent.gameObject.SetActive(false);
            m_CanClickTips.SetActive(false);
            GameMessages.RpcBattleRoyaleOver msg = GameRuntimeMP.BattleRoyaleOver;
            m_Rank = msg.rank;
            SetInfo(msg.rank, msg.kill, msg.score);
            m_ResultItem.SetPlayerInfo(GameRuntimeMP.BattleRoyaleOver.nameInfo);
            // Called once directly so the award shows without waiting for the first change event.
            OnMessAwardInfoChanged();

            SetOtherAward();

            LocalPlayerDatabase.OnMessInfoChanged += OnMessAwardInfoChanged;
            SoundManager.PlayOnce(m_Audio);
        }
        m_PageIdx = 0;

    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnMessInfoChanged -= OnMessAwardInfoChanged;
    }
    public void GotoNextPage()
    {
        switch (m_PageIdx)
        {
            case 0://completion page 完成页面
                if (GameRuntimeMP.WitnessMode)
                {
                    m_PageIdx = 2; //直接进入下SUMMARY下个页面（幸存者页面）
                    m_RankPage.SetActive(true);
                }
                else
                {
                    m_PageIdx = 1;//晋升页面
                    m_GradeUpPage.SetActive(true);
                    // The promotion page calls this back when it is ready. That shows the continue
                    // button again, which is hidden at the end of this method.
                    m_GradeUpPage.GetComponent<InGameSummaryPageUI>().m_ReadyShowNextButtonCallback = delegate ()
                    {
                        DelayShowNextPage();
                    };
                }
                break;

            case 1://晋升页面
                m_GradeUpPage.SetActive(false);
                m_RankPage.gameObject.SetActive(true);
                // When the checker reports zero proceeds, the child-protection tip is shown and
                // the other-award tip switches to state 2, replacing whatever state SetOtherAward
                // chose.
                if (ChildProtectedChecker.Inst.proceeds == 0)
                {
                    m_ChildProtectedTips.SetActive(true);
                    m_OtherAwardTips.transform.parent.gameObject.SetActive(true);
                    m_OtherAwardTips.State = 2;

                }
                else
                {
                    m_ChildProtectedTips.SetActive(false);
                }
                m_PageIdx++;
                break;

            // This is the last page, so nothing advances. The continue button is still hidden
            // below.
            case 2://排位页面（幸存者页面）
                break;
        }
        // The button is hidden after every step, and only the promotion page's callback shows it
        // again. Reaching the rank page straight from page 0 in witness mode therefore leaves it
        // hidden.
        m_ContiueButton.SetActive(false);

    }

    private void DelayShowNextPage()
    {
        m_ContiueButton.SetActive(true);
    }



    public void DelayShowButton()
    {
        m_PlayAgain.SetActive(!GameRuntimeMP.WitnessMode);
        // The witness button needs a player who is not already a witness and a rank above 2, which
        // means third place or worse.
        m_Witness.SetActive(!GameRuntimeMP.WitnessMode && m_Rank > 2);
        // The share button is offered only to the winner, and only when sharing is enabled.
        if (GameRuntimeMP.EnableShareInGame && m_Rank == 1)
        {
            m_ShareButton.SetActive(true);
        }
        m_PlayAgain.transform.parent.gameObject.SetActive(true);
    }

    private void OnMessAwardInfoChanged()
    {
        if (GameRuntimeMP.WitnessMode || LocalPlayerDatabase.MessInfo == null)
        {
            m_BoxAwardItem.gameObject.SetActive(false);
            return;
        }

        MessAwardInfo[] infos = LocalPlayerDatabase.MessInfo.awards;
        // The last award is the default, and the loop replaces it with the first award whose type
        // is not 2. For example, types [2, 1, 0] pick the type-1 entry, while [2, 2] keeps the
        // last one.
        MessAwardInfo msgAwardInfo = infos[infos.Length - 1];
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].awardType != 2)
            {
                msgAwardInfo = infos[i];
                break;
            }
        }
        // The tap hint shows only for award type 1.
        m_CanClickTips.SetActive(msgAwardInfo.awardType == 1);
        m_BoxAwardItem.SetInfo(msgAwardInfo);
    }

    private void SetOtherAward()
    {
        if (GameRuntimeMP.GameRewards == null)
        {
            return;
        }
        ItemInfo itemInfo = GameRuntimeMP.GameRewards.otherAward;
        // With no reward item, the tip shows state 0 for the winner and 1 for everyone else. A
        // real item is filled in only for rank 1; other ranks show nothing extra.
        if (itemInfo == null || itemInfo.itemID == 0)
        {
            m_OtherAwardTips.State = m_Rank == 1 ? 0 : 1;
            m_OtherAwardTips.transform.parent.gameObject.SetActive(true);
        }
        else if (m_Rank == 1)
        {
            
            m_OtherAward.SetInfo(itemInfo.itemID, itemInfo.itemCount, 0, 0, null, null);
        }
    }

    

    private void SetInfo(int rank, int killCount, int score)
    {
        m_Title.text = rank == 1 ? Localization.BattleRoyaleWin : Localization.BattleRoyaleLose;
        m_ScoreTips.text = string.Format(Localization.BattleRoyaleScoreFormat, score);
        // Ranks 1 to 8 use the first-eight text with its rank effect, and rank 9 and above use the
        // plain text. Both texts receive the number.
        bool lessThan11 = rank < 9;
        m_RankTextFirst8.gameObject.SetActive(lessThan11);
        m_RankText.gameObject.SetActive(!lessThan11);
        m_RankTextFirst8.text = rank.ToString();
        m_RankText.text = rank.ToString();
        m_KillText.text = killCount.ToString();

        // The shadow width switches at 10, not 9. Ranks up to 9 get a width of 258 at x 0; ranks
        // of 10 and above get 349, shifted to x 12.
        if (rank < 10)
        {
            m_Shadow.sizeDelta = new Vector2(258, m_Shadow.sizeDelta.y);
            m_Shadow.localPosition = new Vector3(0, m_Shadow.localPosition.y, 0);
        }
        else
        {
            m_Shadow.sizeDelta = new Vector2(349, m_Shadow.sizeDelta.y);
            m_Shadow.localPosition = new Vector3(12, m_Shadow.localPosition.y, 0);
        }
        // Effect states are 0 for first, 1 for second and third, 2 for fourth to eighth, and 3
        // otherwise, with the background light turned off.
        switch (rank)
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

        // Each child slot takes the daily cup at the same index, or 0 past the end of the list,
        // and slots with no cup are hidden. For example, 3 slots with cups [2, 0] show only the
        // first slot.
        for (int i = 0; i < m_CupsLayout.childCount; i++)
        {
            InGameMedalItem item = m_CupsLayout.GetChild(i).GetComponent<InGameMedalItem>();
            int cup = 0;
            if (i < GameRuntimeMP.DailyMedalCups.Count)
            {
                cup = GameRuntimeMP.DailyMedalCups[i];
            }
            item.SetInfo((byte)cup, rank);
            item.gameObject.SetActive(cup > 0);
        }
    }

    public void BackToLobdy()
    {
        // Runtime state is reset before the scene goes back to the lobby.
        GameRuntimeMP.Reset(true);
        InGameScene.Inst.BackToLobby();
    }

    public void PlayAgain()
    {
        // This works only while the mess rooms UI is open. Player info is refreshed first, and the
        // match popup opens in its callback.
        if (MessRoomsUI.IsOpen())
        {
            LocalPlayerDatabase.RefreshPlayerInfo(() =>
            {
                UILobby.Current.Popup(m_MatchUI);
            });
        }
    }

    public void Witness()
    {
        // Rejoins the same team order and room as a witness. Nothing happens without a stored
        // start-game response.
        if (GameRuntimeMP.ResponseStartGame != null)
        {
            EnterMainGame.Inst.StartGame((uint)GameRuntimeMP.ResponseStartGame.teamOrderID, JoinType.JOIN_WITNESS, null, 0, 0, GamePlayMode.BATTLEROYALE, null, null, GameRuntimeMP.ResponseStartGame.areaIP.room);
        }
    }

    private void SetShareInfo()
    {
        LocalPlayerDatabase.OnFbShare();
    }


}
