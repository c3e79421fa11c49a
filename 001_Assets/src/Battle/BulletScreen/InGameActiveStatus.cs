/*
 * Shows or hides its GameObject based on the bullet screen setting and witness mode, and checks
 * again on each OnBulletScreenChanged.
 */
using UnityEngine;

public class InGameActiveStatus : MonoBehaviour {
    public bool m_WitnessPanel;

    void Start()
    {
        if (GameSettings.Inst != null)
            GameSettings.Inst.OnBulletScreenChanged += UpdateSettings;
        UpdateSettings();
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null)
            GameSettings.Inst.OnBulletScreenChanged -= UpdateSettings;
    }

    void UpdateSettings()
    {
        // The witness panel needs witness mode, the other variant needs its absence, and both need
        // the screen on.
        if (m_WitnessPanel)
            gameObject.SetActive(GameRuntimeMP.WitnessMode && GameSettings.Inst.BulletScreenStatus);
        else
            gameObject.SetActive(!GameRuntimeMP.WitnessMode && GameSettings.Inst.BulletScreenStatus);
    }
}
