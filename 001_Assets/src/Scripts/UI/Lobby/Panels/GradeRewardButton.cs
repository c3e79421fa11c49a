/*
 * Drives the red dot on the lobby's grade reward button from ModuleStatusTip and resets
 * GloryRoadUI's shared grade on login changes. Info changes clear module status when nothing is
 * claimable, and status refreshes recompute the dot for whichever of the two features are open in
 * settings.
 */
using GameMessages;
using UnityEngine;

public class GradeRewardButton : MonoBehaviour
{
    public GameObject m_RedPoint;

    private void Awake()
    {
        m_RedPoint.SetActive(false);
        LocalPlayerDatabase.OnGloryRoadInfoChanged += UpdateStatus;
        LocalPlayerDatabase.OnGradeActivityInfoChanged += UpdateStatus;
        ModuleStatusTip.OnModuleStatusRefreshed += UpdateRedPoint;
        LocalPlayerDatabase.OnLoginInfoChanged += Clear;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnGloryRoadInfoChanged -= UpdateStatus;
        LocalPlayerDatabase.OnGradeActivityInfoChanged -= UpdateStatus;
        ModuleStatusTip.OnModuleStatusRefreshed -= UpdateRedPoint;
        LocalPlayerDatabase.OnLoginInfoChanged -= Clear;
    }

    private void Start()
    {
        UpdateRedPoint();
        // Seeds the shared grade so GloryRoadUI's first grade-up comparison starts from the
        // player's own grade.
        if (GloryRoadUI.m_MyGradeInfo == null)
        {
            GradeMappingInfo gradeMapping;
            GloryRoadUI.m_MyGradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.PlayerInfo.publicInfo.grade, out gradeMapping);
        }
    }

    private void Clear()
    {
        GloryRoadUI.m_MyGradeInfo = null;
    }

    private void UpdateStatus()
    {
        // Status is only cleared here, never set.
        if (!LocalPlayerDatabase.CanReceivedGloryRoadRewards())
        {
            ModuleStatusTip.Inst.ClearStatus(ModuleType.POINT_GLORY);
        }
        if (!LocalPlayerDatabase.CanReceivedGradeActivityRewards())
        {
            ModuleStatusTip.Inst.ClearStatus(ModuleType.POINT_GRADE_ACTIVITY);
        }
    }

    private void UpdateRedPoint()
    {
        // The dot combines both features when both are open; with neither open it keeps its
        // current state.
        if (LocalPlayerDatabase.Settings.isOpenGloryRoad && LocalPlayerDatabase.Settings.isOpenGradeActivity)
        {
            m_RedPoint.SetActive(ModuleStatusTip.Inst.GetRedPoint(ModuleType.POINT_GLORY) || ModuleStatusTip.Inst.GetRedPoint(ModuleType.POINT_GRADE_ACTIVITY));
        }
        else if (LocalPlayerDatabase.Settings.isOpenGloryRoad)
        {
            m_RedPoint.SetActive(ModuleStatusTip.Inst.GetRedPoint(ModuleType.POINT_GLORY));
        }
        else if (LocalPlayerDatabase.Settings.isOpenGradeActivity)
        {
            m_RedPoint.SetActive(ModuleStatusTip.Inst.GetRedPoint(ModuleType.POINT_GRADE_ACTIVITY));
        }
    }
}
