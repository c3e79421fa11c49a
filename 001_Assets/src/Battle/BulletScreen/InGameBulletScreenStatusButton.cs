/*
 * Button that flips GameSettings.Inst.BulletScreenStatus, saves the settings, refreshes its two
 * labels and shows a tip naming the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameBulletScreenStatusButton : MonoBehaviour {
    public Text m_BulletScreenOnText;
    public Text m_BulletScreenOffText;

    void Start()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnBulletScreenChanged += UpdateSettings;
            UpdateSettings();
        }
    }
    
    void OnDestroy()
    {
        if (GameSettings.Inst != null)
            GameSettings.Inst.OnBulletScreenChanged -= UpdateSettings;
    }

    public void OnBulletScreenSwitchChange()
    {
        if (GameSettings.Inst==null)
        {
            return;
        }
        // The flip is saved at once, and the labels are refreshed directly here instead of waiting
        // for the change event.
        GameSettings.Inst.BulletScreenStatus = GameSettings.Inst.BulletScreenStatus?false:true ;

        GameSettings.Inst.SavePlayerSettings();
        UpdateSettings();
        var tips = GameSettings.Inst.BulletScreenStatus ? Localization.BulletScreenOn : Localization.BulletScreenOff;
        UILobby.Current.ShowTips(tips);
    }

    void UpdateSettings()
    {
        // The on label is visible while the screen is off and vice versa, so the label names what
        // a click switches to.
        m_BulletScreenOnText.gameObject.SetActive(!GameSettings.Inst.BulletScreenStatus);
        m_BulletScreenOffText.gameObject.SetActive(GameSettings.Inst.BulletScreenStatus);
    }

}
