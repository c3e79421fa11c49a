/*
 * Popup warning that VIP is about to expire or has expired: ShowInfo picks the text by IsMyVip,
 * and CloseNow opens the month card popup and destroys this one. The ClosePanel coroutine hides
 * and destroys it after 10 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VipSoonExpireConfirm : MonoBehaviour
{
    public UIPopup m_BuyMonthCardUI;
    public Text m_ExpireTxt;

    /// <summary>
    /// 弹窗信息展示
    /// </summary>
    public void ShowInfo(string str)
    {
        // 只有会员
        if (LocalPlayerDatabase.IsMyVip)
        {
            // str is inserted into the localized format.
            m_ExpireTxt.text = string.Format(Localization.VipSoonExpireConfirmStr, str);
        }
        else
        {  
            m_ExpireTxt.text = Localization.VipExpireTips;
        }
    }

    /// <summary>
    /// Close panel 10s
    /// </summary>
    IEnumerator ClosePanel()
    {
        yield return Yielders.GetWaitForSeconds(10f);
        //check is exsist first
        if (gameObject)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    public void CloseNow()
    {
        UILobby.Current.Popup(m_BuyMonthCardUI);
        //check is exsist first
        if (gameObject)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
