/*
 * Shows the gift bag entry button only when the settings report rechargeStatus 2, then keeps its
 * image, red point and visibility in step with the player's firstChargeStatus through three
 * database events. If Settings is null in Awake, nothing is subscribed and the object keeps its
 * scene state.
 */
using UnityEngine;

/// <summary>
/// 礼包按钮
/// </summary>
public class GiftBagButton : MonoBehaviour
{
    public GameObject m_BoxEffect;
    public UIStateImage m_StateImg;
    public GameObject m_RedPoint;

    void Awake()
    {
        if (LocalPlayerDatabase.Settings == null)
        {
            return;
        }
        // For any other rechargeStatus the button is hidden and no events are subscribed; the
        // removals in OnDestroy are then harmless, because removing a handler that was never added
        // does nothing.
        if (LocalPlayerDatabase.Settings.rechargeStatus != 2)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (m_BoxEffect != null)
            {
                m_BoxEffect.SetActive(true);
            }
            LocalPlayerDatabase.OnRechargeRecordChanged += UpdateStatus;
            LocalPlayerDatabase.OnFirstRechargeStatesChanged += UpdateStatus;
            LocalPlayerDatabase.OnPlayerInfoChanged += UpdateStatus;
            UpdateStatus();
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged -= UpdateStatus;
        LocalPlayerDatabase.OnFirstRechargeStatesChanged -= UpdateStatus;
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdateStatus;
    }

    void UpdateStatus()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            int firstChargeStatus = LocalPlayerDatabase.PlayerInfo.firstChargeStatus;
            // Statuses above 2 use image state 1, e.g. status 4 gives 1 and status 1 gives 0.
            m_StateImg.State = firstChargeStatus > 2 ? 1 : 0;
            // The red point uses the same 1-or-4 test that GiftSkinItem uses for its award mark.
            m_RedPoint.SetActive(firstChargeStatus == 1 || firstChargeStatus == 4);
            // if box is opened then hide, else show
            if (firstChargeStatus == 2 || firstChargeStatus == 5)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            // Without player info the button is hidden.
            gameObject.SetActive(false);
        }
    }
}
