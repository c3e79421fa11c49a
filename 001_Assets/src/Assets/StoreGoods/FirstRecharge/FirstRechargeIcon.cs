/*
 * Shows a first-recharge icon only when the settings' recharge status is 2 and the player's
 * first-charge status is anything but 2. It re-checks the second condition whenever the recharge
 * record, the first-recharge state or the player info changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeIcon: MonoBehaviour
{
    public GameObject m_BoxEffect;

    private void Start()
    {
        // When the status is not 2 the object is deactivated without subscribing, so OnDestroy's
        // unsubscriptions are harmless no-ops in that case.
        if (LocalPlayerDatabase.Settings.rechargeStatus != 2)
        {
            gameObject.SetActive(false);
        }
        else
        {
            m_BoxEffect.SetActive(true);
            LocalPlayerDatabase.OnRechargeRecordChanged += UpdateStatus;
            LocalPlayerDatabase.OnFirstRechargeStatesChanged += UpdateStatus;
            LocalPlayerDatabase.OnPlayerInfoChanged += UpdateStatus;
            // Called once right away because the events only fire on later changes.
            UpdateStatus();
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged -= UpdateStatus;
        LocalPlayerDatabase.OnFirstRechargeStatesChanged -= UpdateStatus;
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdateStatus;
    }

    private void UpdateStatus()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            // A status of 2 hides the icon; missing player info hides it too.
            gameObject.SetActive(LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 2);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
