/*
 * Toggles a child red point from ModuleStatusTip's dress-level-awards status, rechecking on enable
 * and on every OnModuleStatusRefreshed.
 */
using GameMessages;
using UnityEngine;

public class DressLevelButton : MonoBehaviour
{
    private RedPointScript m_RedPoint;

    private void Awake()
    {
        this.m_RedPoint = base.GetComponentInChildren<RedPointScript>(true);
    }

    private void OnDisable()
    {
        if (this.m_RedPoint != null)
        {
            ModuleStatusTip.OnModuleStatusRefreshed -= new Delegates.VoidCallback(this.OnModuleChanged);
        }
    }

    private void OnEnable()
    {
        // Without a red point child nothing is subscribed, and OnDisable skips the removal to
        // match.
        if (this.m_RedPoint != null)
        {
            ModuleStatusTip.OnModuleStatusRefreshed += new Delegates.VoidCallback(this.OnModuleChanged);
            this.OnModuleChanged();
        }
    }

    private void OnModuleChanged()
    {
        if (ModuleStatusTip.Inst != null)
        {
            // No change while ModuleStatusTip.Inst is unset.
            this.m_RedPoint.gameObject.SetActive(ModuleStatusTip.Inst.GetRedPoint(GameMessages.ModuleType.DRESS_LEVEL_AWARDS, 0));
        }
    }
}
