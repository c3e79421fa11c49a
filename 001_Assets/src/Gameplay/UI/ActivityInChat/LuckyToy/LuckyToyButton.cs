/*
 * Drives the lucky-toy entry button's New mark, its red point and a New animation that plays once.
 * Start uses newThemeTime to decide whether the mark shows and whether the animation is armed,
 * then subscribes to two refresh sources. Both sources set m_RedPoint, so whichever fires last
 * decides it. TryTriggerPlay is public and plays the armed animation at most once.
 */
using UnityEngine;

public class LuckyToyButton : MonoBehaviour {
    public GameObject m_NewMark;
    public GameObject m_RedPoint;
    public Animation m_Animation;
    public GameObject m_NewFX;

    private bool m_TriggerPlay;
    private string m_NewThemeKey = "NewTheme";

    void Start () {
        m_RedPoint.SetActive(false);
        m_NewFX.SetActive(false);
        // 上线时间小于可领取时间的时候 显示New图
        if (UtcTimeStamp.Now < LocalPlayerDatabase.Settings.newThemeTime)
        {
            m_NewMark.SetActive(true);
            m_TriggerPlay = HasNewTheme();
        }
        else
        {
            m_NewMark.SetActive(false);
        }
        ModuleStatusTip.OnModuleStatusRefreshed += UpdateStatus;
        LocalPlayerDatabase.OnLuckyToyInfoChanged += OnLockyToyInfoChanged;
    }

    void OnDestroy()
    {
        ModuleStatusTip.OnModuleStatusRefreshed -= UpdateStatus;
        LocalPlayerDatabase.OnLuckyToyInfoChanged -= OnLockyToyInfoChanged;
    }

    void UpdateStatus()
    {
        if (ModuleStatusTip.Inst != null)
        {
            m_RedPoint.SetActive(ModuleStatusTip.Inst.GetRedPoint(GameMessages.ModuleType.POINT_LUCKY_TOY, 0));
        }
    }

    private bool HasNewTheme()
    {
        // Returns true only the first time a given newThemeTime is seen, because it stores that
        // value before returning; later calls with the same value return false.
        if (LocalPlayerDatabase.GetPrefValueInt(m_NewThemeKey, 0) != LocalPlayerDatabase.Settings.newThemeTime)
        {
            LocalPlayerDatabase.SetPrefValue(m_NewThemeKey, LocalPlayerDatabase.Settings.newThemeTime);
            return true;
        }
        return false;
    }

    public void TryTriggerPlay()
    {
        // After one play the flag clears, so later calls only hide the effect.
        if (m_TriggerPlay)
        {
            Debug.Log("<color=red>新主题上线</color>");
            m_Animation.CrossFade("New");
            m_TriggerPlay = false;
            m_NewFX.SetActive(true);
        }
        else
        {
            m_NewFX.SetActive(false);
        }
    }

    void OnLockyToyInfoChanged()
    {
        if (LocalPlayerDatabase.LuckyToyInfo != null)
        {
            bool show = false;
            int total = 0;
            int coinFreeCount = 0;
            // Sums tickets and remaining free draws over every theme entry.
            for (int i = 0; i < LocalPlayerDatabase.LuckyToyInfo.infos.Length; i++)
            {
                total += LocalPlayerDatabase.LuckyToyInfo.infos[i].ticketCount;
                coinFreeCount += LocalPlayerDatabase.LuckyToyInfo.infos[i].coinFreeReaminCount;
            }
            // infos[0] is read only when coinFreeCount > 0, which means the array is not empty;
            // only its coinFreeTime gates the free-draw case.
            if (coinFreeCount > 0 && UtcTimeStamp.Now >= LocalPlayerDatabase.LuckyToyInfo.infos[0].coinFreeTime)
            {
                show = true;
            }
            else if (!LocalPlayerDatabase.Settings.examineStatus)
            {
                // When examineStatus is false, any ticket lights the point: tickets 0 and 2 with
                // no free draws give a total of 2 and show it.
                show = total > 0;
            }
            m_RedPoint.SetActive(show);
        }
    }
}
