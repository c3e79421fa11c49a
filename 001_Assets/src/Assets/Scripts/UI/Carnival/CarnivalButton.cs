/*
 * Drives the lobby entry button for the carnival wheel. The button stays disabled until the first
 * carnival info refresh returns, and a highlight effect appears while the event is open and spins
 * remain. It listens to two static LocalPlayerDatabase events: login changes trigger a refresh,
 * and carnival info changes re-evaluate the state. OnDestroy unsubscribes both.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarnivalButton : MonoBehaviour
{
    public GameObject m_Effect;
    /// <summary>
    /// Latches after the first highlight, so the effect is shown at most once per component
    /// lifetime.
    /// </summary>
    private bool m_TipsShowed;

    private void Start()
    {
        Button btn = GetComponentInChildren<Button>();
        btn.interactable = false;
        m_Effect.SetActive(false);
        LocalPlayerDatabase.OnCarnivalInfoChanged += CheckState;
        LocalPlayerDatabase.RefreshCarnivalInfo(() =>
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // late callback does nothing after destruction.
            if (this != null)
            {
                btn.interactable = true;
            }
        });
        LocalPlayerDatabase.OnLoginInfoChanged += RefreshCarnivalInfo;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnCarnivalInfoChanged -= CheckState;
        LocalPlayerDatabase.OnLoginInfoChanged -= RefreshCarnivalInfo;
    }

    private void RefreshCarnivalInfo()
    {
        if (this == null)
        {
            return;
        }
        LocalPlayerDatabase.RefreshCarnivalInfo(null);
    }

    private void CheckState()
    {
        if (this == null)
        {
            return;
        }
        if (LocalPlayerDatabase.CarnivalInfo != null)
        {
            int now = UtcTimeStamp.Now;
            // The event window is inclusive at both ends, and at least one remaining spin is also
            // required.
            if (LocalPlayerDatabase.CarnivalInfo.startTime <= now && now <= LocalPlayerDatabase.CarnivalInfo.endTime
            && LocalPlayerDatabase.CarnivalInfo.remainTimes > 0)
            {
                if (!m_TipsShowed)
                {
                    m_Effect.SetActive(true);
                    m_TipsShowed = true;
                }
            }
            else if (m_Effect.activeSelf)
            {
                m_Effect.SetActive(false);
            }
        }
    }
}
