/*
 * Static checks on the grade activity time window and on claim states. The claim-state checks read
 * the server response cached in LocalPlayerDatabase, and each returns false while that response is
 * null.
 */
using UnityEngine;

public class GradeActivityUtility {

    public static bool IsOpenActivity() {
        // Both bounds are inclusive: the activity counts as open at exactly the start or end
        // second.
        if (UtcTimeStamp.Now < LocalPlayerDatabase.Settings.gradeActivityStartTime || UtcTimeStamp.Now > LocalPlayerDatabase.Settings.gradeActivityEndTime) {
            return false;
        }
        return true;
    }

    public static bool CanReceivedDailyRewards() {
        return LocalPlayerDatabase.GradeActivityInfo != null && LocalPlayerDatabase.GradeActivityInfo.isRecive == 1;
    }

    public static bool CanReceivedAccumulateRewards() {
        // Any entry in canRecivedRewards counts, without checking it against recivedRewards.
        return LocalPlayerDatabase.GradeActivityInfo != null && LocalPlayerDatabase.GradeActivityInfo.canRecivedRewards.Length > 0;
    }

    public static bool IsReceivedRewards(int rewardId) {
        if (LocalPlayerDatabase.GradeActivityInfo == null) {
            return false;
        }
        for (int i = 0; i < LocalPlayerDatabase.GradeActivityInfo.recivedRewards.Length; i++) {
            if (LocalPlayerDatabase.GradeActivityInfo.recivedRewards[i] == rewardId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A reward is claimable when it is in canRecivedRewards and not in recivedRewards. The
    /// received list is checked first, so an id in both lists counts as not claimable.
    /// </summary>
    public static bool CanReceivedRewards(int rewardId) {
        if (LocalPlayerDatabase.GradeActivityInfo == null) {
            return false;
        }

        for (int i = 0; i < LocalPlayerDatabase.GradeActivityInfo.recivedRewards.Length; i++) {
            if (LocalPlayerDatabase.GradeActivityInfo.recivedRewards[i] == rewardId) {
                return false;
            }
        }

        for (int i = 0; i < LocalPlayerDatabase.GradeActivityInfo.canRecivedRewards.Length; i++) {
            if (LocalPlayerDatabase.GradeActivityInfo.canRecivedRewards[i] == rewardId) {
                return true;
            }
        }
        return false;
    }

}
