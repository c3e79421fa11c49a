/*
 * Lobby button for the turntable activity. Once settings are loaded, it passes the award time
 * window and unlock grade to the base class's TryShowButton. A click opens the Carnival module. A
 * red point shows while ModuleStatusTip reports a positive TURNTABLE status, checked again on each
 * refresh event and on enable.
 */
using GameMessages;
using UnityEngine;

public class TurnTableActivityButton : ActivityBaseButton
{
    public GameObject m_RedPoint;

    void Awake()
    {
        if (LocalPlayerDatabase.Settings != null)
        {
            var setting = LocalPlayerDatabase.Settings;
            var timer = setting.turnTableAwardTime;
            TryShowButton(timer.beginDate, timer.endDate, setting.turnTableUnlockGrade, 0);
        }

        m_RedPoint.SetActive(false);
        ModuleStatusTip.OnModuleStatusRefreshed += SetRedPointState;
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClicked);
    }

    void OnEnable()
    {
        SetRedPointState();
    }

    void OnDestroy()
    {
        // Removes the handler from the static event so it no longer calls this destroyed button.
        ModuleStatusTip.OnModuleStatusRefreshed -= SetRedPointState;
    }


    private void OnClicked()
    {
        JumpModuleManager.Inst.JumpModule(OpenModuleType.Carnival, null);
    }

    private void SetRedPointState()
    {
        // Hidden first, so it stays off when ModuleStatusTip.Inst is null.
        m_RedPoint.SetActive(false);
        if(ModuleStatusTip.Inst!=null)
        {
            var status = ModuleStatusTip.Inst.GetValue(GameMessages.ModuleType.TURNTABLE);
            m_RedPoint.SetActive(status > 0 ? true : false);
        }        
    }
}
