/*
 * Controls the lobby's activity entry button. On Awake it hides the button and, if settings are
 * loaded, builds a list of activities with their time windows plus a matching list of red-point
 * modules. It then schedules a Show at the start and a Hide at the end of each window.
 * m_ShowAmount counts the windows currently open, so the button stays visible while at least one
 * activity is live. Start and OnDestroy subscribe and unsubscribe the red-point and diamond-change
 * handlers, and UpdateStatus lights the red dot when any listed module reports one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityLobbyButton : MonoBehaviour
{
    public GameObject m_RedPoint = null;
    /// <summary>
    /// Only the time window is read, in Awake. The type and sub-module id are stored alongside it.
    /// </summary>
    private class Activity
    {
        public GameMessages.ActivityTime time;
        public ActivityLobby.ActivityType type;
        public int subModuleID;
    }
    /// <summary>
    /// Key for one red-point query. The id defaults to 0 for activities that have a single
    /// instance.
    /// </summary>
    public class SubModule
    {
        public GameMessages.ModuleType type;
        public int subModuleID;

        public SubModule(GameMessages.ModuleType _type, int _subModuleID = 0)
        {
            type = _type;
            subModuleID = _subModuleID;
        }
    }
    /// <summary>
    /// Stays null until Setting runs, which Awake calls only when settings exist.
    /// </summary>
    List<Activity> m_Activities = null;
    /// <summary>
    /// Filled alongside m_Activities. If settings were missing it stays empty, and UpdateStatus
    /// then hides the red dot.
    /// </summary>
    List<SubModule> moduleList = new List<SubModule>();
    /// <summary>
    /// Number of activity windows currently open.
    /// </summary>
    private int m_ShowAmount = 0;
    private void Awake()
    {
        gameObject.SetActive(false);
        m_ShowAmount = 0;
        // Without settings, no window is scheduled and the button stays hidden.
        if (LocalPlayerDatabase.Settings != null)
        {
            Setting();
            foreach (Activity a in m_Activities)
            {
                TryShowButton(a.time.beginDate, a.time.endDate);
            }
        }
    }
    private void Start()
    {
        UpdateStatus();
        ModuleStatusTip.OnModuleStatusRefreshed += UpdateStatus;
        // Diamond changes trigger the diamond-shoot red-point refresh. OnDestroy removes this
        // handler again.
        LocalPlayerDatabase.OnPlayerDiamondChanged += LocalPlayerDatabase.TryRefreshDiamondShootRedPoint;
    }

    private void OnDestroy()
    {
        ModuleStatusTip.OnModuleStatusRefreshed -= UpdateStatus;
        LocalPlayerDatabase.OnPlayerDiamondChanged -= LocalPlayerDatabase.TryRefreshDiamondShootRedPoint;
    }

    private void Setting()
    {
        m_Activities = new List<Activity>();
        GameMessages.HttpResponseSettings Settings = LocalPlayerDatabase.Settings;
        // Below the unlock grade, the collect-word window and both collect-word red points are
        // left out. The two red-point modules share this single time window.
        if (LocalPlayerDatabase.PlayerInfo.bestGrade >= Settings.springUnlockGrade)
        {
            Activity activity = new Activity();
            activity.time = Settings.collectActivityTime;
            activity.type = ActivityLobby.ActivityType.COLLECT_WORD;
            activity.subModuleID = 0;
            m_Activities.Add(activity);
            moduleList.Add(new SubModule(GameMessages.ModuleType.DAILY_COLLECT_WORD));
            moduleList.Add(new SubModule(GameMessages.ModuleType.POINT_COLLECT_WORD));
        }
        Activity microPay = new Activity();
        microPay.time = Settings.microPaymentTime;
        microPay.type = ActivityLobby.ActivityType.MICRO_PAYMENT;
        microPay.subModuleID = 0;
        m_Activities.Add(microPay);
        moduleList.Add(new SubModule(GameMessages.ModuleType.MICROPAYMENT_REDPOINT));
        Activity cumulationRecharge = new Activity();
        cumulationRecharge.time = Settings.cumulationRechargeTime;
        cumulationRecharge.type = ActivityLobby.ActivityType.CUMULATION_RECHARGE;
        cumulationRecharge.subModuleID = 0;
        m_Activities.Add(cumulationRecharge);
        moduleList.Add(new SubModule(GameMessages.ModuleType.CUMULATION_RECHARGE));
        Activity groupBuy = new Activity();
        groupBuy.time = Settings.groupBuyTime;
        groupBuy.type = ActivityLobby.ActivityType.GROUPBUY_WORD;
        groupBuy.subModuleID = 0;
        m_Activities.Add(groupBuy);
        moduleList.Add(new SubModule(GameMessages.ModuleType.GROUPBUY_REDPOINT));
        Activity goldTree = new Activity();
        goldTree.time = LocalPlayerDatabase.Settings.goldTreeTime;
        goldTree.type = ActivityLobby.ActivityType.GOLD_TREE;
        goldTree.subModuleID = 0;
        m_Activities.Add(goldTree);
        moduleList.Add(new SubModule(GameMessages.ModuleType.GOLD_TREE));
        Activity weekMonth = new Activity();
        weekMonth.time = LocalPlayerDatabase.Settings.weekMonthTime;
        weekMonth.type = ActivityLobby.ActivityType.WEEKMONTH_CARD;
        weekMonth.subModuleID = 0;
        m_Activities.Add(weekMonth);
        moduleList.Add(new SubModule(GameMessages.ModuleType.WEEKMONTH_CARD));
        Activity diamondShoot = new Activity();
        diamondShoot.time = LocalPlayerDatabase.Settings.diamondShootTime;
        diamondShoot.type = ActivityLobby.ActivityType.DIAMOND_SHOOT;
        diamondShoot.subModuleID = 0;
        m_Activities.Add(diamondShoot);
        moduleList.Add(new SubModule(GameMessages.ModuleType.DIAMONDSHOOT_TASK));

        // One window and one red-point key per configured time-limited task, keyed by its
        // moduleID.
        foreach (GameMessages.ActivityTime sTask in LocalPlayerDatabase.Settings.timeLimitedTaskTime)
        {
            Activity activity = new Activity();
            activity.time = new GameMessages.ActivityTime();
            activity.time.beginDate = sTask.beginDate;
            activity.time.endDate = sTask.endDate;

            activity.type = ActivityLobby.ActivityType.TIME_LIMITED_TASK;
            activity.subModuleID = sTask.moduleID;
            m_Activities.Add(activity);
            moduleList.Add(new SubModule(GameMessages.ModuleType.TIME_LIMITED_TASK, sTask.moduleID));
        }

        foreach (GameMessages.ActivityTime eTask in LocalPlayerDatabase.Settings.exchangeTaskTime)
        {
            Activity activity = new Activity();
            activity.time = new GameMessages.ActivityTime();
            activity.time.beginDate = eTask.beginDate;
            activity.time.endDate = eTask.endDate;

            activity.type = ActivityLobby.ActivityType.EXCHANGE_TASK;
            activity.subModuleID = eTask.moduleID;
            m_Activities.Add(activity);
            moduleList.Add(new SubModule(GameMessages.ModuleType.EXCHANGE_TASK, eTask.moduleID));
        }
    }
    private void UpdateStatus()
    {
        // True as soon as any listed module reports a red point, and the loop stops at that first
        // match.
        bool showRed = false;
        foreach (SubModule item in moduleList)
        {
            if (ModuleStatusTip.Inst.GetRedPoint(item.type, item.subModuleID))
            {
                showRed = true;
                break;
            }

        }
        m_RedPoint.SetActive(showRed);
    }
    /// <summary>
    /// The timestamp differences are passed straight to Invoke, whose delay is in seconds. With now
    /// = 1000, start = 1060 and end = 1600, Show runs after 60 s and Hide after 600 s. With now =
    /// 1200, Show runs at once and Hide runs after 400 s. When end ≤ now, nothing is scheduled.
    /// </summary>
    public void TryShowButton(int startTime, int endTime)
    {
        int t = UtcTimeStamp.Now;
        if (startTime > t)
        {
            Invoke("Show", startTime - t);
            Invoke("Hide", endTime - t);
        }
        else if (endTime > t)
        {
            Show();
            Invoke("Hide", endTime - t);
        }
    }
    /// <summary>
    /// Each window gives one Show and one later Hide, keeping the counter balanced.
    /// </summary>
    protected virtual void Show()
    {
        ++m_ShowAmount;
        gameObject.SetActive(true);
    }
    protected virtual void Hide()
    {
        // With two windows open the count is 2. The first Hide drops it to 1 and the button stays
        // visible.
        --m_ShowAmount;
        if (m_ShowAmount <= 0)
            gameObject.SetActive(false);
    }
}
