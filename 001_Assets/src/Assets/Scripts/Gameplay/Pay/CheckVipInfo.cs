/*
 * Warns the player once per day when their VIP is close to expiring, and once when it has expired.
 * UpdateVipStatus runs in Start unless offline and sorts vipExpireTime - Now into bands. Under
 * 259200 s (3 days) or between 259200 and 604800 s (7 days), it prompts once per calendar day per
 * role and band through PlayerPrefs. After expiry it prompts once, guarded by a pref flag. The
 * flag is cleared whenever none of these cases apply, so a later expiry can warn again.
 */
using GameMessages;
using System;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class CheckVipInfo : MonoBehaviour
{
    private const string SHOWED_VIP_EXPIRE_TIPS = "SHOWED_VIP_EXPIRE_TIPS";

    public UIPopup m_AwardPage;
    public Image m_Img;
    public Sprite m_VipIcon;
    public Button m_VipBtn;
    public Sprite m_NoVipIcon;
    HttpResponseMyVipInfo currVipInfo;

    void Start()
    {
        if (OfflineManager.Inst.IsOffline)
            return;

        UpdateVipStatus();
    }

    private void UpdateVipStatus()
    {
        bool isShowedVipExpireTips = LocalPlayerDatabase.GetPrefValue(SHOWED_VIP_EXPIRE_TIPS);
        int vipExpireTime = LocalPlayerDatabase.PlayerInfo.publicInfo.vipExpireTime;
        // Both differences are seconds until expiry; 259200 is 3 × 86400 and 604800 is 7 × 86400.
        if (vipExpireTime - UtcTimeStamp.Now > 0 && vipExpireTime - UtcTimeStamp.Now < 259200)
        {
            SetVipExpireTime("_VipSoonExpiredthreeDays");
        }
        else if (vipExpireTime - UtcTimeStamp.Now > 259200 && vipExpireTime - UtcTimeStamp.Now < 604800)
        {
            SetVipExpireTime("_VipSoonExpiredsevenDays");
        }
        else if (vipExpireTime > 0 && vipExpireTime - UtcTimeStamp.Now < 0)
        {
            if(isShowedVipExpireTips == false)
            {
                SetVipExpireTime("_VipExpireTime");
                LocalPlayerDatabase.SetPrefValue(SHOWED_VIP_EXPIRE_TIPS, true);
            }
        }
        else
        {
            // Reached when VIP has more than 7 days left or was never set; resetting the flag lets
            // a future expiry show its one-time tip again.
            if (isShowedVipExpireTips == true)
            {
                LocalPlayerDatabase.SetPrefValue(SHOWED_VIP_EXPIRE_TIPS, false);
            }
        }
    }

    void SetVipExpireTime(string saveSrc)
    {
        // The stamp joins Year, Month and Day without padding; the prompt shows only when it
        // differs from the one saved for this role and band key.
        DateTime date = UtcTimeStamp.GetDate(UtcTimeStamp.Now);
        string nYear = date.Year.ToString() + date.Month.ToString() + date.Day.ToString();
        string needNotify = PlayerPrefs.GetString(LocalPlayerDatabase.LoginInfo.roleID + saveSrc, string.Empty);
        if (!needNotify.Equals(nYear))
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.VipSoonExpire, GetVipSoonExpireStr());
            // Saved under the role id plus band key, so different roles and bands each track their
            // own last-shown day.
            PlayerPrefs.SetString(LocalPlayerDatabase.LoginInfo.roleID + saveSrc, nYear);
            PlayerPrefs.Save();
        }
    }
    string GetVipSoonExpireStr()
    {
        string sendStr = string.Empty;
        int vipExpireTime = LocalPlayerDatabase.PlayerInfo.publicInfo.vipExpireTime;
        // Integer division rounds down to whole days: 2.5 days left gives 2 and yields "3", 5 days
        // gives "7", and an expired (negative) value also yields "3".
        int vipTime = (vipExpireTime - UtcTimeStamp.Now) / UtcTimeStamp.DAYSECOND;
        if (vipTime < 3)
        {
            sendStr = "3";
        }
        else if (vipTime < 7)
        {
            sendStr = "7";
        }
        return sendStr;
    }
}
