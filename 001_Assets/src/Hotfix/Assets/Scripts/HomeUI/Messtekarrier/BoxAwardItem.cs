/*
 * Shows one reward box: progress toward award.totalRound, a button state taken from awardType, and
 * a condition text that depends on the game mode of the rooms popup. awardType 1 lets the player
 * open the box, which refreshes the matching mode's info afterwards, and awardType 2 shows the box
 * already open. OnGotoFinish leaves the current screen and opens the rooms popup's guide.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxAwardItem : MonoBehaviour
{
    public BoxOpenUI m_BoxOpenUI;
    public BoxSprite m_BoxSprite;
    public Slider m_Slider;
    public Text m_ProgressValue;
    public UIStateItem m_BtnState;
    public Text m_ConditionText;        //达成条件
    public UIPopup m_MessRoomsUI;       //用于跳转

    private GameMessages.MessAwardInfo m_MessAwardInfo;
    public void SetInfo(GameMessages.MessAwardInfo award)
    {
        m_MessAwardInfo = award;
        m_BoxSprite.SetBoxId(award.boxID);
        // Outside a game scene progress is capped at the total, for example 7 of 5 shows "5 / 5".
        // Inside InGameScene the raw round count is shown.
        int curRound = award.currentRound > award.totalRound ? award.totalRound : award.currentRound;

        if (InGameScene.Inst != null)
        {
            curRound = award.currentRound;
        }

        m_Slider.value = (float)curRound / (float)award.totalRound;
        m_ProgressValue.text = curRound + " / " + award.totalRound;

        if (m_BtnState != null)
        {
            m_BtnState.State = award.awardType;
        }

        if (m_ConditionText != null)
        {
            var msg = m_MessRoomsUI.GetComponent<MessRoomsUI>();
            string content = string.Empty;
            // The condition text is chosen from MessRoomsUI's GameMode, and its {0} is replaced by
            // totalRound.
            if (msg.GameMode == GameMessages.GamePlayMode.BATTLEROYALE)
            {
                content = Localization.BattleRoyaleAwardCondition;
            }
            else
            {
                content = Localization.MessAwardCondition;
            }
            m_ConditionText.text = string.Format(content, award.totalRound);            //达成条件
        }

        if (m_MessAwardInfo.awardType == 2)                 //已达成
        {
            m_BoxSprite.OpenBox();
        }
    }

    public void OnGotoFinish()
    {
        UILobby.Current.GoBack();
        // After GoBack, the rooms popup is opened and OpenGuide is called on it through
        // CurrentPopup.
        UILobby.Current.Popup(m_MessRoomsUI);
        UILobby.Current.CurrentPopup().GetComponent<MessRoomsUI>().OpenGuide();         //活动页面的显示
    }

    public void OnOpenBox()
    {
        // Only awardType 1 opens a box. The game mode decides both the box type and whether the
        // refresh afterwards is for mess or skill-mess info.
        if (m_MessAwardInfo.awardType == 1)
        {
            var msg = m_MessRoomsUI.GetComponent<MessRoomsUI>();
            if (msg.GameMode == GameMessages.GamePlayMode.BATTLEROYALE)
            {
                BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_MessAwardInfo.boxID, GameMessages.BoxType.MessAward, delegate ()
                {
                    LocalPlayerDatabase.RefreshMessInfo();
                });
            }
            else
            {
                BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_MessAwardInfo.boxID, GameMessages.BoxType.SkillMessAward, delegate ()
                {
                    LocalPlayerDatabase.RefreshSkillMessInfo();
                });
            }
        }
    }
}
