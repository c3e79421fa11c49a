/*
 * Reasons for a phone auth code; ChangePassword, the only one, is 0.
 */
namespace GameMessages
{
    public enum PhoneAuthCodeReason
    {
        ChangePassword,
    }
}
