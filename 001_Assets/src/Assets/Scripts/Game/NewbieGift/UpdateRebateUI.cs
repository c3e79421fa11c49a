/*
 * Popup that requests rebate info on start and appends the returned skin counts and amounts to its
 * labels. Receive claims the rebate. On success it adds the amounts to the local player's diamonds
 * and gold, raises OnPlayerInfoChanged, and shows a reward popup whose closing leaves this page. A
 * failure of either request closes the page.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class UpdateRebateUI : MonoBehaviour
{
    public Text m_DiamondsSkinNumText;
    public Text m_DiamondsText;
    public Text m_GoldSkinNumText;
    public Text m_GoldText;
    public CommonRewardPopupUI m_RewardPopup;

    /// <summary>
    /// Set by the info response and read by OnSuccess, so Receive relies on that response having
    /// arrived first.
    /// </summary>
    HttpResponseUpdateRebateInfo currInfo;
    void Start()
    {
        var req = new HttpRequestGetUpdateRebateInfo();
        GameHttpManager.Inst.Send<HttpResponseUpdateRebateInfo>(req, ShowAwardData, null, onFailure , true);
    }

    void onFailure()
    {
        GoBack();
        Debugger.Log("UpdateRebateUI::HttpRequestGetUpdateRebateInfo:onFailure");
    }
    void ShowAwardData(HttpResponseUpdateRebateInfo info)
    {
        currInfo = info;
        // Values are appended to the existing label text, so the text authored on the label acts
        // as a prefix.
        m_DiamondsSkinNumText.text += info.diamondsSkinNum;
        m_DiamondsText.text += info.rebateDiamondsNum;
        m_GoldSkinNumText.text += info.goldSkinNum;
        m_GoldText.text += info.rebateGoldNum;
    }

    public void Receive()
    {
        var req = new HttpRequestReceiveUpdateRebate();
        GameHttpManager.Inst.Send<HttpResponseBase>(req, null, OnSuccess, onFailure, true);
    }

    void OnSuccess()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            LocalPlayerDatabase.PlayerInfo.diamonds += currInfo.rebateDiamondsNum;
            LocalPlayerDatabase.PlayerInfo.gold += currInfo.rebateGoldNum;
        }
        if (LocalPlayerDatabase.OnPlayerInfoChanged != null)
        {
            LocalPlayerDatabase.OnPlayerInfoChanged();
        }
        // The reward popup is shown only when something was actually rebated; otherwise the page
        // closes at once.
        if (currInfo.rebateDiamondsNum > 0 || currInfo.rebateGoldNum > 0)
        {
            var popup = CommonRewardPopupUI.Show(m_RewardPopup);
            if (currInfo.rebateGoldNum > 0)
            {
                popup.AddDropItem(1, currInfo.rebateGoldNum);
            }
            if (currInfo.rebateDiamondsNum > 0)
            {
                popup.AddDropItem(2, currInfo.rebateDiamondsNum);
            }        
            var uipopup = popup.GetComponent<UIPopup>();
            // The page goes back only after the reward popup closes.
            uipopup.OnCloseOnce = GoBack;
        }
        else
        {
            GoBack();
        }
    }

    private void GoBack()
    {
        GetComponent<UIPopup>().GoBack();
    }
}
