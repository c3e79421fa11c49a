/*
 * Lobby button that gates entry to team play. On click it checks the player's level and then their
 * grade against the unlock settings, and stops with a tip at the first check that falls short. If
 * both pass, it refreshes in-game status and then hands off to GameLobbyUI.TryContinueIngame,
 * giving it ShowPopup as its second argument. ShowPopup opens the target popup once the intro has
 * been seen, and otherwise jumps to the intro module. The static Inst points at the instance that
 * woke last.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public sealed class TeamplayStartButton : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so with several instances it refers to whichever woke last; it is null
    /// until one has woken.
    /// </summary>
    public static TeamplayStartButton Inst;

    public UIPopup m_TargetPopup;
    Button m_Button;
    const string m_IntroGuideKey = "TeamplayIntro";

    void Awake()
    {
        Inst = this;

        if (!m_TargetPopup)
            Debugger.LogError("Missing target popup");
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OnClick);
    }

    void Start()
    {
        // An unlock level of 999 or more hides the button as soon as it starts.
        if (LocalPlayerDatabase.Settings.teamplayUnlockLevel >= 999)
            gameObject.SetActive(false);
    }

    public void OnClick()
    {
        int currentLevel = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;

        // Level is checked before grade. With unlock level 10 and player level 8, the level tip is
        // shown and the grade check is never reached.
        if (currentLevel < LocalPlayerDatabase.Settings.teamplayUnlockLevel)
        {
            string msg = string.Format(
                Localization.TeamplayLevelNotMatch,
                LocalPlayerDatabase.Settings.teamplayUnlockLevel,
                LocalResources.GetPlayModeName(GameMessages.GamePlayMode.TEAM));
            UILobby.Current.ShowTips(msg);
            return;
        }

        int currentGrade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
        if (currentGrade < LocalPlayerDatabase.Settings.teamplayUnlockGrade)
        {
            // GetGradeInfo fills info through its out parameter, but only the Name of its return
            // value is used in the message.
            var info = new GradeMappingInfo();
            string msg = string.Format(
                Localization.TeamplayGradeNotMatch,
                LocalResources.GetGradeInfo(LocalPlayerDatabase.Settings.teamplayUnlockGrade, out info).Name,
                LocalResources.GetPlayModeName(GameMessages.GamePlayMode.TEAM));
            UILobby.Current.ShowTips(msg);
            return;
        }

        // TryContinueIngame runs only after the refresh completes, inside its callback.
        LocalPlayerDatabase.RefreshIngameStatus(() =>
        {
            GameLobbyUI.TryContinueIngame(
                   GameMessages.GamePlayMode.NONE,
                   () => { ShowPopup(); },
                   GameLobbyUI.OnAutoStartGame,
                   GameLobbyUI.OnAutoMatch);
        });
    }

    public void ShowPopup()
    {
        // The intro flag is read from player prefs under m_IntroGuideKey; until it is set, the
        // intro module is opened instead of the popup.
        if (IntroPopupShowed())
            UILobby.Current.Popup(m_TargetPopup);
        else
            JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.TeamplayIntro);
    }

    public static bool IntroPopupShowed()
    {
        return LocalPlayerDatabase.GetPrefValue(m_IntroGuideKey);
    }
}
