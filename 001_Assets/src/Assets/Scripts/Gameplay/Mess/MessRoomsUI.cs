/*
 * Drives a lobby room panel for a play mode. It shows a skill list, an award red point, rule text
 * and a title, and checks the open hours and unlock grade before joining. Data changes and
 * OnEnterUI only set a dirty flag, and the next Update rebuilds everything from
 * LocalPlayerDatabase.MessInfo. Opening hours come from Settings.messTime and are compared by time
 * of day only. Subclasses override the virtual steps to read another data source, time window and
 * unlock grade while keeping the same dirty/update flow.
 */
using GameMessages;
using System;
using UnityEngine;
using UnityEngine.UI;

// 繁花 & 技能 房间UI
public class MessRoomsUI : UIEventListener
{
    public GameObject m_RedPoint;
    public UIPopup m_MessAwardUI;
    public UIPopup m_BattleRoyaleMatchUI;

    public Text m_Time;
    public Text m_Rule;
    public Text m_Title;

    public MessSkillItem m_SkillItemPrefab;
    public UIBlockBatching m_Batching;
    public MessModeGuide m_Guide;

    [SerializeField]
    protected GamePlayMode m_GameMode;
    public GamePlayMode GameMode { get { return m_GameMode; } }

    /// <summary>
    /// Set by MarkDirty and cleared in Update, so several change notifications in one frame cause a
    /// single rebuild.
    /// </summary>
    bool m_Dirty = false;

    private void Awake()
    {
        // Subscribed here and removed in OnDestroy so a destroyed panel is never called back.
        LocalPlayerDatabase.OnMessInfoChanged += OnMessInfoChanged;
        // The prefab is only a template; hiding it keeps it out of view while clones made by
        // m_Batching are shown.
        m_SkillItemPrefab.gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        LocalPlayerDatabase.OnMessInfoChanged -= OnMessInfoChanged;
    }
    private void Start()
    {
        // Settings may not be loaded yet, and ShowTime reads Settings.messTime directly.
        if (LocalPlayerDatabase.Settings != null)
            ShowTime();
    }

    public override void OnEnterUI(int param)
    {
        // With no cached info a refresh is requested instead of drawing; the OnMessInfoChanged
        // subscription is what marks the panel dirty afterwards.
        if (LocalPlayerDatabase.MessInfo == null)
            LocalPlayerDatabase.RefreshMessInfo();
        else
            MarkDirty();
    }

    protected void MarkDirty()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            // The flag is cleared only after UpdateContent returns, so an exception inside it
            // leaves the flag set and the rebuild is retried next frame.
            m_Dirty = false;
        }
    }
    void OnMessInfoChanged()
    {
        MarkDirty();
    }

    protected virtual void UpdateContent()
    {
        HttpResponseMessInfo message = LocalPlayerDatabase.MessInfo;
        // Info can still be missing if the panel was marked dirty before any data arrived; the
        // flag is still cleared and the panel waits for the next change.
        if (message == null)
            return;
        ShowSkills(message.skills);
        CheckAward();
        if (!string.IsNullOrEmpty(message.rule))
            ShowRule(message.rule);
        m_Title.text = Localization.BattleRoyaleTitle;
    }
    protected void ShowRule(string rule)
    {
        // The rule text marks line breaks as "<br>", which a UI Text does not render, so they
        // become newlines.
        m_Rule.text = rule.Replace("<br>", "\n");
    }
    protected void ShowSkills(int[] skills)
    {
        // Arrange leaves exactly skills.Length active clones, so m_ActiveObjects[i] lines up with
        // skills[i] in the loop below.
        m_Batching.Arrange(skills.Length, m_SkillItemPrefab.gameObject);

        for (int i = 0; i < skills.Length; ++i)
        {
            // If the table has no entry, SetInfo receives null and leaves that item showing
            // whatever it held before.
            SkillInfo skillInfo = LocalResources.SkillTable.Get(skills[i]);
            MessSkillItem item = m_Batching.m_ActiveObjects[i].GetComponent<MessSkillItem>();
            item.SetInfo(skillInfo);
        }
    }
    protected virtual void CheckAward()
    {
        m_RedPoint.SetActive(LocalPlayerDatabase.CheckMessAward());
        // A pending award also opens the award popup after 0.5 s; the call is by method name, so
        // renaming OnOpenAward would silently stop it.
        if (m_RedPoint.activeSelf)
            this.Invoke("OnOpenAward", 0.5f);
    }
    /// <summary>
    /// Only the time of day of each timestamp is compared, so the window repeats every day.
    /// Example: begin 20:00, now 18:00 shows the time label and hides it 7200 s later, when the
    /// mode opens.
    /// </summary>
    void CheckTime(int beginTimeStamp, int endTimeStamp)
    {
        TimeSpan begin = UtcTimeStamp.GetDate(beginTimeStamp).TimeOfDay;
        TimeSpan end = UtcTimeStamp.GetDate(endTimeStamp).TimeOfDay;
        TimeSpan now = UtcTimeStamp.NowDateTime.TimeOfDay;
        // CancelInvoke with no argument drops every pending Invoke on this component, including a
        // scheduled OnOpenAward.
        CancelInvoke();
        if (begin > now)
        {
            ShowTime();
            // The cast truncates fractional seconds, so the switch can fire up to a second early.
            this.Invoke("HideTime", (int)begin.Subtract(now).TotalSeconds);
        }
        else if(end>now)
        {
            HideTime();
            this.Invoke("ShowTime", (int)end.Subtract(now).TotalSeconds);
        }
        else
            ShowTime();
    }
    protected virtual void ShowTime()
    {
        // Only the hour of each setting is shown, so minutes in the configured window are not
        // displayed.
        int beginHour = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.messTime.beginDate).Hour;
        int endHour = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.messTime.endDate).Hour;

        // The parent is toggled, so the label's container appears and disappears along with the
        // text.
        m_Time.transform.parent.gameObject.SetActive(true);
        m_Time.text = string.Format(Localization.MessOpenTimeFormat, beginHour, endHour);
    }
    void HideTime()
    {
        m_Time.transform.parent.gameObject.SetActive(false);
    }
    public static bool IsOpen()
    {
        return CheckIsOpen(LocalPlayerDatabase.Settings.messTime.beginDate, LocalPlayerDatabase.Settings.messTime.endDate);
    }
    /// <summary>
    /// Returns true only when begin &lt;= now &lt;= end by time of day, and shows a tip otherwise.
    /// Example: begin 19:00, end 21:00, now 22:00 takes the end &lt; now branch.
    /// </summary>
    protected static bool CheckIsOpen(int beginDate,int endDate)
    {
        TimeSpan begin = UtcTimeStamp.GetDate(beginDate).TimeOfDay;
        TimeSpan end = UtcTimeStamp.GetDate(endDate).TimeOfDay;
        TimeSpan now = UtcTimeStamp.NowDateTime.TimeOfDay;
        if (begin > now)
        {// if is not open . hour tips
            UILobby.Current.ShowTips(string.Format(Localization.MessWillOpenFormat, begin.Hours));
            return false;
        }
        else if (end < now)
        {
            // UtcTimeStamp.IsCrossDay on the end date chooses between the "opens tomorrow at hour"
            // tip and the plain time-over tip.
            if (UtcTimeStamp.IsCrossDay(UtcTimeStamp.Now, endDate, 1))
                UILobby.Current.ShowTips(string.Format(Localization.MessWillOpenTomorrowFormat, begin.Hours));
            else
                UILobby.Current.ShowTips(Localization.MessTimeOver);
            return false;
        }
        return true;
    }

    public virtual void OnJoinGame()
    {
        // The grade check runs first, so a locked player sees the grade tip and never the time
        // tip.
        if (CheckIsLock())
            return;
        if (IsOpen())
            UILobby.Current.Popup(m_BattleRoyaleMatchUI);
    }
    public void OnOpenAward()
    {
        UILobby.Current.Popup(m_MessAwardUI);
    }
    public void OpenGuide()
    {
        // StartGuide is called before SetGuide.
        m_Guide.StartGuide();
        m_Guide.SetGuide();
    }
    protected virtual bool CheckIsLock()
    {
        int grade = LocalPlayerDatabase.PlayerInfo.bestGrade;
        // The comparison is strict, so a best grade equal to messUnlockGrade is unlocked; the tip
        // names the required grade and this panel's mode.
        if (grade < LocalPlayerDatabase.Settings.messUnlockGrade)
        {
            GradeMappingInfo gradeInfo;
            string info = string.Format(Localization.TeamplayGradeNotMatch, LocalResources.GetGradeInfo(LocalPlayerDatabase.Settings.messUnlockGrade, out gradeInfo).Name, LocalResources.GetPlayModeName(m_GameMode));
            UILobby.Current.ShowTips(info);
            return true;
        }
        else
            return false;
    }
}
