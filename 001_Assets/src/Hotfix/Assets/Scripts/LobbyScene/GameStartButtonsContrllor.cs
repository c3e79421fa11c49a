/*
 * Controls the lobby's mess-mode and more-modes buttons. Awake wires the clicks. Start shows all
 * three buttons, hides the combined one when messUnlockGrade is above 999999, and fetches
 * single-arena info while that activity is running. A mess click below the unlock grade shows a
 * tip. Otherwise it refreshes in-game status and lets GameLobbyUI.TryContinueIngame decide,
 * passing a callback that opens the rooms popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartButtonsContrllor : MonoBehaviour
{
    public static GameStartButtonsContrllor Inst;

    void Awake()
    {
        Inst = this;
        m_MessStartButton_Half.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick_MessButton);
        m_MoreGameModeButton_Half.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick_MoreGameMode);
    }

    void Start()
    {
        RefreshUI();

        if (LocalPlayerDatabase.IsDuringActivity(LocalPlayerDatabase.Settings.singleArenaTime))
        {
            LocalPlayerDatabase.GetSingleArenaInfo();
        }
    }

    void RefreshUI()
    {
        if (Application.isPlaying)
        {
            m_MessStartButton_MoreGameModeButton.SetActive(true);
            m_MessStartButton_Half.SetActive(true);
            m_MoreGameModeButton_Half.SetActive(true);

            // A grade above 999999 keeps the combined button hidden while the half-size buttons
            // stay visible.
            if (LocalPlayerDatabase.Settings.messUnlockGrade > 999999)
            {
                m_MessStartButton_MoreGameModeButton.SetActive(false);
            }
        }
    }

    public void TryTriggerPlay()
    {
        // The unlock effect is triggered only when the half-size mess button is active.
        if (m_MessStartButton_Half.activeSelf)
        {
            m_MessStartButton_Half.GetComponent<ButtonEffectUnLock>().TryTriggerPlay();
        }
    }

    public void SetUnlockGrade()
    {
        m_MessStartButton_Half.GetComponent<ButtonEffectUnLock>().SetUnlockGrade(LocalPlayerDatabase.Settings.messUnlockGrade);
    }




    void OnClick_MessButton()
    {
        int playerGrade = LocalPlayerDatabase.PlayerInfo.bestGrade;
        // For example, bestGrade 5 with unlock grade 8 shows a tip naming grade 8's name and the
        // battle-royale mode.
        if (playerGrade < LocalPlayerDatabase.Settings.messUnlockGrade)
        {
            // The new instance is replaced by the out argument of GetGradeInfo.
            GradeMappingInfo gradeMappingInfo = new GradeMappingInfo();
            string gradeName = LocalResources.GetGradeInfo(LocalPlayerDatabase.Settings.messUnlockGrade, out gradeMappingInfo).Name;
            string content = string.Format(Localization.TeamplayGradeNotMatch, gradeName, LocalResources.GetPlayModeName(GameMessages.GamePlayMode.BATTLEROYALE));
            var lobbyUI = UILobby.Current;      //防止显示完对话框后销毁
            lobbyUI.ShowTips(content);
            return;
        }
        LocalPlayerDatabase.RefreshIngameStatus(delegate()
        {
            GameLobbyUI.TryContinueIngame(GameMessages.GamePlayMode.NONE, delegate() { 
                UILobby.Current.Popup(m_MessRoomsUI); 
                return; }, GameLobbyUI.OnAutoStartGame, GameLobbyUI.OnAutoMatch);
            return;
        });
    }

    void OnClick_MoreGameMode()
    {
        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.MoreGameMode);
        // The click is reported with event ID "55".
        LocalPlayerDatabase.ReportClickEvent(55.ToString());
    }

    public GameObject m_MessStartButton_MoreGameModeButton;
    public GameObject m_MessStartButton_Half;
    public UIPopup m_MessRoomsUI;

    public GameObject m_MoreGameModeButton_Half;
}
