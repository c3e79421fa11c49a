/*
 * Drives the first-recharge button through PlayerInfo.firstChargeStatus. Status 0 sends the player
 * to the recharge page. Status 1 requests the reward over HTTP, and status 2 only shows a tip. A
 * recharge record change moves 0 to 1 locally, and a successful reward response sets 2, raises
 * OnFirstRechargeStatesChanged, leaves the page and opens the reward box. UpdateStatus maps the
 * status onto the two-state button and runs on Start, on every enable and after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeUI : MonoBehaviour
{
    public BoxOpenUI m_BoxOpenUI;

    public UIStateItem m_ButtonState;
    public UIPage m_Page;
    public Image m_BtnImg;

    private float m_PreviewAnimatingTime;

    private RenderTexture m_RenderTexture;

    private void Start()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged += rechargeRecordChanged;
        UpdateStatus();
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged -= rechargeRecordChanged;
    }

    void Update()
    {
    }

    void OnEnable()
    {
        UpdateStatus();
    }


    private void rechargeRecordChanged()
    {
        // Only 0 is promoted to 1, so a later recharge event never undoes an already claimed
        // status of 2.
        if (LocalPlayerDatabase.PlayerInfo != null && LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 0)
        {
            LocalPlayerDatabase.PlayerInfo.firstChargeStatus = 1;
        }
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 0)
            {
                // Statuses 1 and 2 both give button state 1; status 2 is told apart only inside
                // ClickBtn.
                m_ButtonState.State = 0;
            }
            else if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 1)
            {
                m_ButtonState.State = 1;
            }
            else
            {
                m_ButtonState.State = 1;
            }
        }
    }

    public void ClickBtn()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 0)
            {
                //  去充值界面
                UILobby.Current.GoToPage(m_Page);


            }
            else if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 1)
            {
                //  领奖
                GameMessages.HttpRequestReceiveFirstCharge httpRequestFirstData = new GameMessages.HttpRequestReceiveFirstCharge();

                // The reply arrives through FirstRechargeData; nothing here blocks a second click
                // before it arrives.
                GameHttpManager.Inst.Send<GameMessages.HttpResponseReceiveFirstCharge>(httpRequestFirstData, FirstRechargeData);

            }
            else
            {
                UILobby.Current.ShowTips(Localization.Lead);
            }
        }
    }

    void FirstRechargeData(GameMessages.HttpResponseReceiveFirstCharge _data)
    {
        // The status is set locally before the event fires, so listeners such as FirstRechargeIcon
        // already read 2 and hide themselves.
        LocalPlayerDatabase.PlayerInfo.firstChargeStatus = 2;
        UpdateStatus();

        if (LocalPlayerDatabase.OnFirstRechargeStatesChanged != null)
        {
            LocalPlayerDatabase.OnFirstRechargeStatesChanged.Invoke();
        }
        UILobby.Current.GoBack();

        //  开宝箱UI显示：首冲奖励
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, 300001, GameMessages.BoxType.FIRSTCHANGE, () =>
{
    // Runs when the box UI finishes: closes this object's UIPopup and refreshes the carnival info.
    GetComponent<UIPopup>().GoBack();
    LocalPlayerDatabase.RefreshCarnivalInfo();
});




    }



}
