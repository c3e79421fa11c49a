/*
 * Lobby button for the grade activity. The button starts hidden in Awake, and TryShowButton
 * schedules Show and Hide from the configured start and end times. Show refreshes the activity
 * data and reveals the effect once the data arrives. Each change to the data re-evaluates the "can
 * claim" marker through UpdateStatus. A click opens the activity page only when the player's grade
 * meets the unlock grade and the data has loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeActivityIcon : MonoBehaviour {

    public GameObject m_CanOpen;
    public GameObject m_Effect;
    public DynamicPrefab m_ActivityUI;

    /// <summary>
    /// Subscribing in Awake lets the status update even while the button is hidden; OnDestroy
    /// removes the handler from the static event.
    /// </summary>
    void Awake() {
        LocalPlayerDatabase.OnGradeActivityInfoChanged += UpdateStatus;
        gameObject.SetActive(false);
    }

    void OnDestroy() {
        CancelInvoke();
        LocalPlayerDatabase.OnGradeActivityInfoChanged -= UpdateStatus;
    }

    private void UpdateStatus() {
        // Unity's overloaded equality makes this true for a destroyed component, guarding late
        // event calls.
        if (this == null) {
            return;
        }
        if (m_CanOpen != null && IsUnlock) {
            // The marker lights if either the daily box or any tier reward is claimable.
            m_CanOpen.SetActive(GradeActivityUtility.CanReceivedDailyRewards() || GradeActivityUtility.CanReceivedAccumulateRewards());
        }
    }

    public void OnButtonClicked() {
        int grade = LocalPlayerDatabase.Settings.gradeActivityUnlockGrade;
        if (LocalPlayerDatabase.PlayerInfo.publicInfo.grade < grade) {
            GradeMappingInfo info;
            var gradeInfo = LocalResources.GetGradeInfo(grade, out info);
            string gradeName = gradeInfo.Name;
            UILobby.Current.ShowTips(string.Format(Localization.UnlockGradeFormat, gradeName));
            return;
        }
        if (LocalPlayerDatabase.GradeActivityInfo == null) {
            UILobby.Current.ShowTips(Localization.WaitInit);
            return;
        }
        UILobby.Current.GoToPage(m_ActivityUI.gameObject.GetComponent<UIPage>());
    }

    /// <summary>
    /// If the start is 100 seconds away, Show fires in 100 seconds and Hide fires at the end,
    /// provided the end comes after the start. If the activity is already running, it shows now.
    /// Otherwise it hides. CancelInvoke in OnDestroy drops any pending calls.
    /// </summary>
    public void TryShowButton() {
        int start = LocalPlayerDatabase.Settings.gradeActivityStartTime;
        int end = LocalPlayerDatabase.Settings.gradeActivityEndTime;
        if (start > UtcTimeStamp.Now) {
            Invoke("Show", start - UtcTimeStamp.Now);
            if (end > start) {
                Invoke("Hide", end - UtcTimeStamp.Now);
            }
        } else if (end > UtcTimeStamp.Now) {
            Show();
            Invoke("Hide", end - UtcTimeStamp.Now);
        } else {
            Hide();
        }
    }

    private void Show() {
        gameObject.SetActive(true);
        RefreshBoxActivityInfo();
    }

    private void Hide() {
        gameObject.SetActive(false);
    }

    private void RefreshBoxActivityInfo() {
        if (this == null) {
            return;
        }
        m_Effect.SetActive(false);
        // The effect stays off until the refresh callback runs, and is then shown only if the
        // object still exists.
        LocalPlayerDatabase.RefreshGradeActivityInfo(() => {
            if (m_Effect != null) {
                m_Effect.SetActive(true);
            }
        });
    }

    bool IsUnlock { get { return LocalPlayerDatabase.PlayerInfo.publicInfo.grade >= LocalPlayerDatabase.Settings.gradeActivityUnlockGrade; } }
}
