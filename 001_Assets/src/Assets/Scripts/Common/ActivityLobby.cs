/*
 * Builds and runs the activity lobby screen. On Awake it reads the configured activity list from
 * LocalResources and turns each entry into one or more Activity records, each holding a time
 * window, red-point module, tab and title text, page prefab and sort priority. It then sorts them
 * by priority. Each time the UI is entered, it spawns one pooled tab for every activity that is
 * live now and still flagged, fills that tab with the activity's data, and selects either a
 * remembered page or the first tab. Changing tabs updates the title and reports a click event, and
 * leaving the UI resets the tabs and forgets the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ActivityLobby : UIEventListener
{
    /// <summary>
    /// Values start at 1 and rise by one in declared order. They drive the switches in InitActivity
    /// and OnChangeTabPage and the lookups in m_PagePrefabs.
    /// </summary>
    [Serializable]
    public enum ActivityType
    {
        COLLECT_WORD = 1,
        DAILY_COLLECT_WORD,
        CUMULATION_RECHARGE,
        MICRO_PAYMENT,
        GROUPBUY_WORD,
        GOLD_TREE,
        WEEKMONTH_CARD,
        TIME_LIMITED_TASK,
        EXCHANGE_TASK,
        DIAMOND_SHOOT,
    }

    /// <summary>
    /// Set in Awake, so it points at whichever lobby woke last.
    /// </summary>
    public static ActivityLobby Inst;
    public Text m_Title;

    /// <summary>
    /// Maps an activity type to the module whose prefab ResourcePrefabsManager loads as that
    /// activity's page. GoToPage(OpenModuleType) also reads it in the opposite direction.
    /// </summary>
    [Serializable]
    public class PagePrefab
    {
        public ActivityType type;
        public GameMessages.OpenModuleType activity;
    }
    /// <summary>
    /// Lookups use the first entry with a matching type or module. A type with no entry gets a null
    /// page.
    /// </summary>
    public List<PagePrefab> m_PagePrefabs;

    /// <summary>
    /// Pool of tab objects. Because tabs are added to it and to m_PageContent in the same loop,
    /// index i refers to the same tab in both m_ActiveObjects and m_PageContent.m_Buttons.
    /// </summary>
    public UIBlockBatching m_BlockBatching;
    public ActivityLobbyTabItem m_TabPrefab;
    public UITabPage m_PageContent;
    public Delegates.VoidCallback OnComeBack;
    /// <summary>
    /// Filled once. Init rebuilds it only when it is empty, so later entries to the UI reuse the
    /// records built in Awake.
    /// </summary>
    private List<Activity> m_Activity = new List<Activity>();
    /// <summary>
    /// Tab to open on the next OnEnterUI. GoToPage(OpenModuleType) sets it, and OnExitUI resets it
    /// to -1.
    /// </summary>
    private int m_NowPageIndex = -1;
    /// <summary>
    /// Last index passed to GoToPage(int), kept so that repeated requests for the same tab are
    /// skipped.
    /// </summary>
    private int m_NowEnteringPage = -1;

    private void Awake()
    {
        Inst = this;
        Init();
    }

    private void Init()
    {
        // Guards against adding duplicate records when Init is called again from OnEnterUI or
        // GoToPage.
        if (m_Activity == null || m_Activity.Count <= 0)
        {
            foreach (ActivityLobbyInfo e in LocalResources.ActivityLobby)
            {
                InitActivity(e.Type, e.Name, e.TitleName);
            }

            // Orders tabs by ascending showPriority. List.Sort is not stable, so records with
            // equal priority, such as several time-limited tasks of one type, may end up in any
            // order among themselves.
            m_Activity.Sort(new myComparer());
        }
    }
    /// <summary>
    /// Data for one tab. A flag of false keeps the tab out of OnEnterUI even while its time window
    /// is open.
    /// </summary>
    public class Activity
    {
        public ActivityType type;
        public int moduleID;
        public GameMessages.ActivityTime activityTime;
        public GameMessages.ModuleType redPoint;
        public GameObject page;
        public string name;
        public string titleName;
        public int showPriority;
        public bool flag = true;
    }
    /// <summary>
    /// Ascending comparison: a record with priority 1 sorts before one with priority 3.
    /// </summary>
    public class myComparer : IComparer<Activity>
    {
        public int Compare(Activity x, Activity y)
        {
            return x.showPriority.CompareTo(y.showPriority);
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        // Added here and removed in OnExitUI, so each enter/exit pair leaves exactly one listener.
        m_PageContent.OnTabChanged.AddListener(OnChangeTabPage);

        // i counts only the activities that are shown, so it indexes the tab just added. This
        // relies on the pool having been emptied by OnExitUI. For example, if the first activity
        // has expired and the second is live, the second gets i = 0.
        int i = 0;
        foreach (Activity l in m_Activity)
        {
            // The window is half-open. With begin 100 and end 200, the tab shows at time 100 and
            // is gone at time 200.
            if (UtcTimeStamp.Now >= l.activityTime.beginDate &&
                UtcTimeStamp.Now < l.activityTime.endDate &&
                l.flag == true)
            {
                // Adds a single tab object to the pool's active list.
                m_BlockBatching.AddRange(1, m_TabPrefab.gameObject);

                var UITabButton = m_BlockBatching.m_ActiveObjects[i].GetComponent<UITabButton>();
                // Registering the tab here makes its tab index in m_PageContent equal to i.
                this.m_PageContent.AddTab(UITabButton);

                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_TabName.text = l.name;

                // Must come before ModuleStatusChanged below, so the red point is read for this
                // activity's module type.
                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().SetModuleType(l.redPoint);

                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_TitleName = l.titleName;

                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().ModuleStatusChanged();

                // The tab keeps only the prefab and instantiates it the first time it is selected.
                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_PagePrefabs = l.page;

                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_ActivityType = l.type;

                // Lets several tabs that share one red-point type, such as multiple time-limited
                // tasks, each query their own red point and hand their own id to their page.
                m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().SetModuleID(l.moduleID);

                ++i;
            }
        }

        // A no-op unless m_Activity is empty, so the tabs built above come from the existing
        // records.
        Init();

        // Opens the page remembered by GoToPage(OpenModuleType), otherwise the first tab. Index 0
        // is passed even when no tab was shown.
        GoToPage(m_NowPageIndex >= 0 ? m_NowPageIndex : 0);
    }
    public override void OnExitUI()
    {
        m_PageContent.OnTabChanged.RemoveListener(OnChangeTabPage);

        // Each tab is reset before the pool is cleared, so the pages it instantiated are destroyed
        // while the tab objects are still reachable.
        foreach (GameObject i in m_BlockBatching.m_ActiveObjects)
        {
            i.GetComponent<ActivityLobbyTabItem>().Reset();
        }

        m_BlockBatching.Clear();

        m_PageContent.m_Buttons.Clear();
        m_PageContent.Reset();

        // Resetting to -1 lets the GoToPage(0) on the next entry pass the repeat check.
        m_NowPageIndex = -1;
        m_NowEnteringPage = -1;
    }
    public override void OnComeBackUI()
    {
        base.OnComeBackUI();

        // Optional hook for other code to react when this UI comes back into view.
        if (OnComeBack != null)
            OnComeBack();
    }

    public void GoToPage(int index)
    {
        // Ignores a request for the tab that was already requested last.
        if (m_NowEnteringPage == index)
            return;

        m_NowEnteringPage = index;
        m_PageContent.SetSelectedTabIndex(index);
    }
    public void GoToPage(GameMessages.OpenModuleType type)
    {
        Init();

        // Reverse lookup: finds the first PagePrefab whose module matches the request and takes
        // its activity type.
        ActivityType aType = m_PagePrefabs.Find(p => p.activity == type).type;

        // Searches only the tabs currently spawned, so it finds something only after OnEnterUI has
        // built them. When several tabs share the type, each is selected in turn and the last
        // match stays in m_NowPageIndex. When none match, nothing changes.
        for (int i = 0; i < m_BlockBatching.m_ActiveObjects.Count; ++i)
        {
            if (m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_ActivityType == aType)
            {
                GoToPage(i);
                m_NowPageIndex = i;
            }
        }
    }

    private void OnChangeTabPage()
    {
        // This one index is used for both m_Buttons and m_ActiveObjects, since OnEnterUI fills
        // both in the same order.
        int i = m_PageContent.GetSelectedTabIndex();

        m_Title.text = m_PageContent.m_Buttons[i].GetComponent<ActivityLobbyTabItem>().m_TitleName;

        // Each activity type reports its own fixed click-event id. TIME_LIMITED_TASK and
        // EXCHANGE_TASK report nothing.
        switch (m_BlockBatching.m_ActiveObjects[i].GetComponent<ActivityLobbyTabItem>().m_ActivityType)
        {
            case ActivityType.COLLECT_WORD:
                LocalPlayerDatabase.ReportClickEvent(40.ToString(), String.Empty);
                break;
            case ActivityType.CUMULATION_RECHARGE:
                LocalPlayerDatabase.ReportClickEvent(39.ToString(), String.Empty);
                break;
            case ActivityType.DAILY_COLLECT_WORD:
                LocalPlayerDatabase.ReportClickEvent(41.ToString(), String.Empty);
                break;
            case ActivityType.DIAMOND_SHOOT:
                LocalPlayerDatabase.ReportClickEvent(36.ToString(), String.Empty);
                break;
            case ActivityType.GOLD_TREE:
                LocalPlayerDatabase.ReportClickEvent(35.ToString(), String.Empty);
                break;
            case ActivityType.GROUPBUY_WORD:
                LocalPlayerDatabase.ReportClickEvent(37.ToString(), String.Empty);
                break;
            case ActivityType.MICRO_PAYMENT:
                LocalPlayerDatabase.ReportClickEvent(38.ToString(), String.Empty);
                break;
            case ActivityType.WEEKMONTH_CARD:
                LocalPlayerDatabase.ReportClickEvent(42.ToString(), String.Empty);
                break;

        }
    }

    /// <summary>
    /// Adds one record for most types. For TIME_LIMITED_TASK and EXCHANGE_TASK it adds one record
    /// per entry in the matching settings array, or none if that array is empty, and returns early.
    /// </summary>
    private void InitActivity(ActivityType type, string name, string titleName)
    {
        Activity activity = new Activity();
        switch (type)
        {
            case ActivityType.COLLECT_WORD:
                activity.activityTime = LocalPlayerDatabase.Settings.collectActivityTime;
                activity.redPoint = GameMessages.ModuleType.POINT_COLLECT_WORD;
                // The collect-word tabs are kept but flagged off below the unlock grade. For
                // example, with an unlock grade of 5 and a best grade of 4, the flag is false and
                // OnEnterUI skips the tab.
                if (LocalPlayerDatabase.PlayerInfo.bestGrade < LocalPlayerDatabase.Settings.springUnlockGrade)
                {
                    activity.flag = false;
                }
                break;

            case ActivityType.DAILY_COLLECT_WORD:
                activity.activityTime = LocalPlayerDatabase.Settings.collectActivityTime;
                activity.redPoint = GameMessages.ModuleType.DAILY_COLLECT_WORD;
                if (LocalPlayerDatabase.PlayerInfo.bestGrade < LocalPlayerDatabase.Settings.springUnlockGrade)
                {
                    activity.flag = false;
                }
                break;
            case ActivityType.CUMULATION_RECHARGE:
                activity.activityTime = LocalPlayerDatabase.Settings.cumulationRechargeTime;
                activity.redPoint = GameMessages.ModuleType.CUMULATION_RECHARGE;
                break;
            case ActivityType.MICRO_PAYMENT:
                activity.activityTime = LocalPlayerDatabase.Settings.microPaymentTime;
                activity.redPoint = GameMessages.ModuleType.MICROPAYMENT_REDPOINT;
                break;
            case ActivityType.GROUPBUY_WORD:
                activity.activityTime = LocalPlayerDatabase.Settings.groupBuyTime;
                activity.redPoint = GameMessages.ModuleType.GROUPBUY_REDPOINT;
                break;
            case ActivityType.GOLD_TREE:
                activity.activityTime = LocalPlayerDatabase.Settings.goldTreeTime;
                activity.redPoint = GameMessages.ModuleType.GOLD_TREE;
                break;
            case ActivityType.WEEKMONTH_CARD:
                activity.activityTime = LocalPlayerDatabase.Settings.weekMonthTime;
                activity.redPoint = GameMessages.ModuleType.WEEKMONTH_CARD;
                break;
            case ActivityType.TIME_LIMITED_TASK:
                // Each configured task gets its own record, module id and time window. The object
                // created at the top of the method is replaced on every pass.
                for (int i = 0; i < LocalPlayerDatabase.Settings.timeLimitedTaskTime.Length; ++i)
                {
                    activity = new Activity();
                    activity.activityTime = LocalPlayerDatabase.Settings.timeLimitedTaskTime[i];
                    activity.type = type;
                    ActivityLobbyInfo info = LocalResources.ActivityLobby.Find(p => p.Type == type);
                    activity.showPriority = info.ShowPriority;
                    activity.moduleID = LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].moduleID;
                    // A task's own tab name wins when it is non-empty. When it is null or empty,
                    // the configured lobby name is used.
                    activity.name = string.IsNullOrEmpty(LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].tabName) ? name : LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].tabName;
                    activity.titleName = string.IsNullOrEmpty(LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].titleName) ? titleName : LocalPlayerDatabase.Settings.timeLimitedTaskTime[i].titleName;
                    if (m_PagePrefabs.Find(x => x.type == type) != null)
                    {
                        DynamicPrefab prefab = ResourcePrefabsManager.GetOrLoadPrefab(m_PagePrefabs.Find(x => x.type == type).activity);
                        activity.page = prefab.gameObject;
                    }
                    activity.redPoint = GameMessages.ModuleType.TIME_LIMITED_TASK;
                    m_Activity.Add(activity);
                }
                // Returns so the shared tail below does not add one more record with default
                // settings.
                return;
            case ActivityType.EXCHANGE_TASK:
                for (int i = 0; i < LocalPlayerDatabase.Settings.exchangeTaskTime.Length; ++i)
                {
                    activity = new Activity();
                    activity.activityTime = LocalPlayerDatabase.Settings.exchangeTaskTime[i];
                    activity.type = type;
                    ActivityLobbyInfo info = LocalResources.ActivityLobby.Find(p => p.Type == type);
                    activity.showPriority = info.ShowPriority;
                    activity.moduleID = LocalPlayerDatabase.Settings.exchangeTaskTime[i].moduleID;
                    activity.name = string.IsNullOrEmpty(LocalPlayerDatabase.Settings.exchangeTaskTime[i].tabName) ? name : LocalPlayerDatabase.Settings.exchangeTaskTime[i].tabName;
                    activity.titleName = string.IsNullOrEmpty(LocalPlayerDatabase.Settings.exchangeTaskTime[i].titleName) ? titleName : LocalPlayerDatabase.Settings.exchangeTaskTime[i].titleName;
                    if (m_PagePrefabs.Find(x => x.type == type) != null)
                    {
                        DynamicPrefab prefab = ResourcePrefabsManager.GetOrLoadPrefab(m_PagePrefabs.Find(x => x.type == type).activity);
                        activity.page = prefab.gameObject;
                    }
                    activity.redPoint = GameMessages.ModuleType.EXCHANGE_TASK;
                    m_Activity.Add(activity);
                }
                return;
            case ActivityType.DIAMOND_SHOOT:
                activity.activityTime = LocalPlayerDatabase.Settings.diamondShootTime;
                activity.redPoint = GameMessages.ModuleType.DIAMONDSHOOT_TASK;
                break;
        }

        // The sort priority comes from the first configured lobby entry of this type.
        ActivityLobbyInfo info1 = LocalResources.ActivityLobby.Find(p => p.Type == type);
        activity.showPriority = info1.ShowPriority;

        activity.type = type;
        activity.name = name;
        activity.titleName = titleName;
        // The page stays null when no PagePrefab exists for this type.
        if (m_PagePrefabs.Find(x => x.type == type) != null)
        {
            DynamicPrefab prefab = ResourcePrefabsManager.GetOrLoadPrefab(m_PagePrefabs.Find(x => x.type == type).activity);
            activity.page = prefab.gameObject;
        }
        m_Activity.Add(activity);
    }
}
