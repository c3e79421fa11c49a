/*
 * Reuses the MessRoomsUI dirty/update flow for a second mode. It reads
 * LocalPlayerDatabase.SkillMessInfo, Settings.skillMessTime and skillMessUnlockGrade instead of
 * the base fields, and uses its own title. Its time label names the begin and end weekdays as well
 * as the hours. Joining checks only the unlock grade and then hands off to GameLobbyUI. The base
 * class's IsOpen time window and match popup are not used on this path.
 */
using GameMessages;
using System;

public class SkillMessRoomUI : MessRoomsUI
{
    public override void OnEnterUI(int param)
    {
        if (LocalPlayerDatabase.SkillMessInfo == null)
            LocalPlayerDatabase.RefreshSkillMessInfo();
        else
            MarkDirty();
    }
    /// <summary>
    /// Same steps as the base UpdateContent; only the data source and the title differ.
    /// </summary>
    protected override void UpdateContent()
    {
        HttpResponseSkillMessInfo message = LocalPlayerDatabase.SkillMessInfo;
        if (message == null)
            return;
        ShowSkills(message.skills);
        CheckAward();
        if (!string.IsNullOrEmpty(message.rule))
            ShowRule(message.rule);
        m_Title.text = Localization.SkillMessTitle;
    }
    protected override void CheckAward()
    {
        // Uses the skill-mode award check; a pending award opens m_MessAwardUI after 0.5 s, as in
        // the base.
        m_RedPoint.SetActive(LocalPlayerDatabase.CheckSkillMessAward());
        if (m_RedPoint.activeSelf)
            this.Invoke("OnOpenAward", 0.5f);
    }
    protected override void ShowTime()
    {
        // The full DateTime is kept here because the weekday is needed as well as the hour.
        DateTime beginDateTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.skillMessTime.beginDate);
        DateTime endDateTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.skillMessTime.endDate);

        int beginHour = beginDateTime.Hour;
        int endHour = endDateTime.Hour;

        m_Time.transform.parent.gameObject.SetActive(true);
        // The format receives four values in order: begin weekday, end weekday, begin hour, end
        // hour.
        m_Time.text = string.Format(Localization.SkillMessTimeFormat,
            UtcTimeStamp.GetChineseDayOfWeek(beginDateTime.DayOfWeek), UtcTimeStamp.GetChineseDayOfWeek(endDateTime.DayOfWeek),beginHour, endHour);
    }
    protected override bool CheckIsLock()
    {
        int grade = LocalPlayerDatabase.PlayerInfo.bestGrade;
        // Same rule as the base check but against skillMessUnlockGrade: a grade equal to it
        // unlocks.
        if (grade < LocalPlayerDatabase.Settings.skillMessUnlockGrade)
        {
            GradeMappingInfo gradeInfo;
            string info = string.Format(Localization.TeamplayGradeNotMatch, LocalResources.GetGradeInfo(LocalPlayerDatabase.Settings.skillMessUnlockGrade, out gradeInfo).Name, LocalResources.GetPlayModeName(m_GameMode));
            UILobby.Current.ShowTips(info);
            return true;
        }
        else
            return false;
    }
    public override void OnJoinGame()
    {
        if (CheckIsLock())
            return;
        // Skips the base class's IsOpen time check and popup, so any time-window rule is left to
        // OnStartMessGameClicked.
        GameLobbyUI.Inst.OnStartMessGameClicked();
    }
}
