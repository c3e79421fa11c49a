/*
 * Every m_Interval seconds, starting immediately, checks whether the UTC time has passed the
 * player's serverOverDayTimeStamp. The first time it has, it asks GameLobbyUI to refresh and stops
 * checking until StartTimer is called again.
 */
using UnityEngine;

public class OverDayChecker : MonoBehaviour
{
    public static OverDayChecker Inst;
    public float m_Interval = 5;

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        StartTimer();
    }

    void CheckOverDay()
    {
        var playerInfo = LocalPlayerDatabase.PlayerInfo;
        if (playerInfo != null && UtcTimeStamp.Now > playerInfo.serverOverDayTimeStamp)
        {
            GameLobbyUI.Inst.RefreshOverDayInfo();
            CancelInvoke("CheckOverDay");
        }
    }

    public void StartTimer()
    {
        InvokeRepeating("CheckOverDay", 0, m_Interval);
    }
}
