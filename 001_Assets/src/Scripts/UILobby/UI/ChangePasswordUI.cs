/*
 * Lets the player set a new password using a code sent to the phone number stored for them.
 * OnPhoneAuthCodelicked asks for a code and, only once that request succeeds, disables the code
 * button and starts calling CountTime once per second. OnConfirmClicked checks the password and
 * code lengths locally before sending them with the stored phone. The countdown state lives in
 * timeIndex, which goes back to 60 when the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePasswordUI : MonoBehaviour {

    /// <summary>
    /// Seconds left before the code button works again; each CountTime call lowers it by one.
    /// </summary>
    private int timeIndex = 60;
    public Text m_Phone;
    public InputField m_PhoneAuthCode;
    public InputField m_NewPassword;
    public Button m_AuthCodeButton;
    public Text m_TimeLimit;

    private void Start() {
        m_Phone.text = LocalPlayerDatabase.PlayerInfo.phone;
    }

    public void OnConfirmClicked() {
        string pwd = m_NewPassword.text;
        string code = m_PhoneAuthCode.text;
        string phone = LocalPlayerDatabase.PlayerInfo.phone;
        // Both checks run before any request is sent, so a bad length only shows a tip.
        if (pwd.Length < GameSettings.Inst.m_MinPasswordDigit) {
            UILobby.Current.ShowTips(Localization.TipsInvalidPassword);
            return;
        }
        if (code.Length != GameSettings.Inst.m_PhoneAuthDigit) {
            UILobby.Current.ShowTips(Localization.TipsInvalidPhoneAuthCode);
            return;
        }

        LocalPlayerDatabase.ChangePassword(pwd, phone, code, delegate {
            UILobby.Current.ShowTips(Localization.TipsPasswordChanged);
            // Runs only in the success callback, so the popup stays open if the change fails.
            GetComponent<UIPopup>().GoBack();
        });
    }

    public void OnPhoneAuthCodelicked() {
        string phone = LocalPlayerDatabase.PlayerInfo.phone;
        LocalPlayerDatabase.PlatformPhoneAuthCode(phone, GameMessages.PhoneAuthCodeReason.ChangePassword, delegate {
            m_AuthCodeButton.GetComponent<Button>().interactable = false;
            InvokeRepeating("CountTime", 0f, 1f);
            UILobby.Current.ShowTips(Localization.TipsPhoneAuthCodeSent);
        });
    }

    private void CountTime() {
        if (timeIndex > 0) {
            // Post-decrement shows the current value and then lowers it: the first call at time 0
            // shows 60, later calls show 59 down to 1, and the 61st call reaches the else branch.
            m_TimeLimit.text = (timeIndex--).ToString() + Localization.Second;
        }
        else {
            // Stops the repeating call, turns the button back on and resets the counter for the
            // next request.
            CancelInvoke("CountTime");
            m_AuthCodeButton.GetComponent<Button>().interactable = true;
            this.timeIndex = 60;
            m_TimeLimit.text = Localization.TipsGetAutoCode;

        }
    }
}
