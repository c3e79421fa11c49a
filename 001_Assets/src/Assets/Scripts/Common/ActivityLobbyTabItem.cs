/*
 * Runs one tab of the activity lobby. It keeps the tab's red dot current and, on selection,
 * creates the page from the prefab that ActivityLobby assigns and passes its module id to that
 * page. ActivityLobby fills in the name, title, red-point type, prefab, activity type and module
 * id right after spawning the tab. OnEnable and OnDisable hook the red-point refresh event and the
 * tab button's select event. Reset drops the created page before the tab goes back to the pool.
 * The micro-payment tab's red dot instead compares a per-role PlayerPrefs value with the
 * activity's begin date.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ActivityLobbyTabItem : UIMaskItem
{
    public GameObject m_RedPoint;
    public Text m_TabName;
    [HideInInspector]
    public string m_TitleName;
    [HideInInspector]
    public GameObject m_PagePrefabs;

    private int m_moduleID;
    public int m_ModuleID
    {
        get { return m_moduleID; }
    }

    /// <summary>
    /// A value of 0 means no type has been set, and ModuleStatusChanged then leaves the red dot
    /// alone.
    /// </summary>
    private GameMessages.ModuleType m_RedPointType;
    public ActivityLobby.ActivityType m_ActivityType;

    private UITabButton m_UITabButton;

    public Transform content;

    /// <summary>
    /// Page instance created by OnSelect and destroyed by Reset.
    /// </summary>
    private GameObject m_Page;

    private void Awake()
    {
        // Cached here because OnEnable and OnDisable use it to hook the select event.
        m_UITabButton = GetComponent<UITabButton>();
    }

    public void OnEnable()
    {
        ModuleStatusChanged();

        ModuleStatusTip.OnModuleStatusRefreshed += ModuleStatusChanged;

        m_UITabButton.onSelect.AddListener(OnSelect);
    }
    public void OnDisable()
    {
        ModuleStatusTip.OnModuleStatusRefreshed -= ModuleStatusChanged;

        m_UITabButton.onSelect.RemoveListener(OnSelect);
    }

    public void SetModuleType(GameMessages.ModuleType type)
    {
        m_RedPointType = type;

        // The micro-payment red dot is set straight from PlayerPrefs, not from ModuleStatusTip.
        if (type == GameMessages.ModuleType.MICROPAYMENT_REDPOINT)
        {
            MicroPaymentRedPoint();
        }
    }

    public void ModuleStatusChanged()
    {
        // OnEnable can run before SetModuleType, and this check skips that case.
        if (m_RedPointType != 0 && m_RedPoint != null)
            m_RedPoint.gameObject.SetActive(ModuleStatusTip.Inst.GetRedPoint(m_RedPointType, m_ModuleID));
    }

    void OnSelect()
    {
        // The page is created only on the first selection and reused afterwards, until Reset
        // clears it.
        if (m_UITabButton.m_TabContent == null)
        {
            m_Page = Instantiate(m_PagePrefabs, content);
            m_UITabButton.m_TabContent = m_Page;
        }

        // The prefab may lack an ActivityLobbyPage; in that case no module id is passed on.
        var page = m_UITabButton.m_TabContent.GetComponent<ActivityLobbyPage>();
        if (page)
        {
            page.SetModuleID(m_moduleID);
        }
    }

    public void Reset()
    {
        // Clearing this makes the next OnSelect build a fresh page.
        m_UITabButton.m_TabContent = null;

        if (m_Page != null)
        {
            Destroy(m_Page.gameObject);
        }
    }

    public void SetModuleID(int moduleID)
    {
        m_moduleID = moduleID;
    }
    void MicroPaymentRedPoint()
    {
        // The stored value is per role. The dot is hidden only when it equals the current begin
        // date: a stored 500 with begin 500 hides it, while a new activity beginning at 900 shows
        // it again.
        if (PlayerPrefs.HasKey("MICROPAYMENT_REDPOINT" + LocalPlayerDatabase.LoginInfo.roleID))
        {
            Int32 date = PlayerPrefs.GetInt("MICROPAYMENT_REDPOINT" + LocalPlayerDatabase.LoginInfo.roleID);
            if (date == LocalPlayerDatabase.Settings.microPaymentTime.beginDate)
            {
                m_RedPoint.gameObject.SetActive(false);
            }
            else
            {
                m_RedPoint.gameObject.SetActive(true);
            }

        }
        else
        {
            m_RedPoint.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the current micro-payment activity as seen. It saves its begin date for this role and
    /// sets the module's red-point value to 0.
    /// </summary>
    void ClearMicroPaymentRedPoint()
    {
        if (m_RedPointType == GameMessages.ModuleType.MICROPAYMENT_REDPOINT)
        {
            m_RedPoint.gameObject.SetActive(false);
            PlayerPrefs.SetInt("MICROPAYMENT_REDPOINT" + LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.Settings.microPaymentTime.beginDate);
            PlayerPrefs.Save();
            ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.MICROPAYMENT_REDPOINT, 0, 0);
        }
    }
}
