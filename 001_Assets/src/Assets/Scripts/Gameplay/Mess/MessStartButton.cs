/*
 * Sets up the mode's lobby entry button. When marked as new gameplay, it shows a "new" hint until
 * the player opens the introduction, but only if the player has reached the unlock grade. It also
 * writes the opening hours from Settings.messTime into the button's time label.
 */
using UnityEngine;
using UnityEngine.UI;

// 繁花入口按钮
public class MessStartButton : MonoBehaviour
{
    public bool m_IsNewGamePlay;
    public string m_FlagKey; // 年度经典鉴赏赛 > 繁花
    public GameObject m_NewGameplayTips;

    public Text m_Time;
    private void Awake()
    {
        if (m_IsNewGamePlay)
        {
            // The pref flag records that the introduction has been seen; the hint shows only while
            // the flag is unset and the player's best grade reaches messUnlockGrade.
            bool value = LocalPlayerDatabase.GetPrefValue(m_FlagKey);
            m_NewGameplayTips.SetActive(!value && LocalPlayerDatabase.Settings.messUnlockGrade <= LocalPlayerDatabase.PlayerInfo.bestGrade);
        }

        // Without Settings the hour label keeps its authored text.
        if (LocalPlayerDatabase.Settings == null)
            return;
        int beginHour = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.messTime.beginDate).Hour;
        int endHour = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.messTime.endDate).Hour;
        m_Time.text = string.Format(Localization.MessOpenTimeFormat, beginHour, endHour);
    }
    public void OnEnterNewGameplayIntroduction()
    {
        // The same grade test as in Awake, so a player below the unlock grade keeps the flag unset
        // and still gets the hint after unlocking.
        if (m_IsNewGamePlay && LocalPlayerDatabase.Settings.messUnlockGrade <= LocalPlayerDatabase.PlayerInfo.bestGrade)
        {
            LocalPlayerDatabase.SetPrefValue(m_FlagKey, true);
            m_NewGameplayTips.SetActive(false);
        }
    }
}
