/*
 * A lobby button that enters jackpot mode. It hides itself at start when the unlock level is 999
 * or more, and clears the cached JackpotInfo on every login-info change. A click checks the
 * player's level, then grade, showing a tip if either is too low. Otherwise it refreshes the
 * in-game status and lets GameLobbyUI resume an unfinished game. If nothing is resumed, it opens
 * the rooms page or the intro popup depending on a saved preference flag.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class JackpotStartButton : MonoBehaviour
{
    public UIPage m_JackpotRoomsUI;
    public UIPage m_JackpotMatchUI;
    public UIPopup m_IntroPopup;
    public string m_IntroGuideKey;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void Start()
    {
        // Checked only here, so a later settings change does not show the button again. The login
        // subscription below is still made while it is hidden.
        if (LocalPlayerDatabase.Settings.jackpotUnlockLevel >= 999)
        {
            gameObject.SetActive(false);
        }

        LocalPlayerDatabase.OnLoginInfoChanged += OnLoginInfoChanged;
        // Called once at start so the cached JackpotInfo is cleared right away, not only on the
        // next login change.
        OnLoginInfoChanged();
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnLoginInfoChanged -= OnLoginInfoChanged;
    }

    void OnLoginInfoChanged()
    {
        LocalPlayerDatabase.JackpotInfo = null;
    }

    void OnClick()
    {
        int level = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;
        if (level < LocalPlayerDatabase.Settings.jackpotUnlockLevel)
        {
            var tips = string.Format(Localization.TeamplayLevelNotMatch, LocalPlayerDatabase.Settings.jackpotUnlockLevel, LocalResources.GetPlayModeName(GamePlayMode.JACKPOT));
            UILobby.Current.ShowTips(tips);
            return;
        }
        int grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
        if (grade < LocalPlayerDatabase.Settings.jackpotUnlockGrade)
        {
            GradeMappingInfo mappingInfo = new GradeMappingInfo();
            // The new GradeMappingInfo is overwritten by the out parameter. Only the grade's Name
            // is used.
            var tips = string.Format(Localization.TeamplayGradeNotMatch, LocalResources.GetGradeInfo(LocalPlayerDatabase.Settings.jackpotUnlockGrade, out mappingInfo).Name, LocalResources.GetPlayModeName(GamePlayMode.JACKPOT));
            UILobby.Current.ShowTips(tips);
            return;
        }
        LocalPlayerDatabase.RefreshIngameStatus(delegate ()
        {
            GameLobbyUI.TryContinueIngame(GamePlayMode.NONE, delegate ()
            {
                // Once the intro guide key is set, the intro popup is skipped and the rooms page
                // opens directly.
                if (LocalPlayerDatabase.GetPrefValue(m_IntroGuideKey))
                {
                    UILobby.Current.GoToPage(m_JackpotRoomsUI);
                }
                else
                {
                    UILobby.Current.Popup(m_IntroPopup);
                }
            }, GameLobbyUI.OnAutoStartGame, GameLobbyUI.OnAutoMatch, null, null);
        });

    }

}
