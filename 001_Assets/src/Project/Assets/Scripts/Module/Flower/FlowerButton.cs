/*
 * Flower button that sends flowers to the receiver set by SetFlowerInfo. It refuses self (ID 0),
 * NPC targets and players with less gold than the flower cost. A click goes straight to sending
 * when FlowerConfirmUI's remembered auto-confirm flag is set. Otherwise it opens the confirm popup
 * and hooks PrepareSendFlower into its OnConfirmed. Clicks are counted and sent in batches of up
 * to 100, with one request in flight at a time, and each successful batch shows a tip and raises
 * OnFlowerSent.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerButton : MonoBehaviour
{
    public UIPopup m_FlowerConfirmUI;
    public Delegates.VoidCallback OnFlowerSent;
    public GameObject m_CoinCost;

    public bool m_ShowOnSelfOrNPC = false; // 自己或npc头上没有花,应该显示问号.

    [HideInInspector][SerializeField]protected uint m_ID = 0; // 0: 自己.
    [SerializeField]private string m_ReceiverName;

    protected bool m_IsNpc = false; //NPC id可能为0,所以这个是额外参数

    /// <summary>
    /// m_PreSendCount holds clicks not yet sent, m_SendingCount is the batch currently in flight,
    /// and m_Sending is true while a request is outstanding.
    /// </summary>
    private int m_PreSendCount = 0;
    private int m_SendingCount = 0;
    private bool m_Sending = false;

    public void Awake()
    {
        GetComponentInChildren<Button>().onClick.AddListener(OnClicked);
    }

    public virtual void SetFlowerInfo(uint id, string name, bool npc = false)
    {
        // Resetting the counters here drops any clicks still queued for the previous receiver when
        // the target changes.
        m_PreSendCount = 0;
        m_SendingCount = 0;
        m_Sending = false;
        m_ID = id;
        m_ReceiverName = name;
        m_IsNpc = npc;
        if (m_ShowOnSelfOrNPC)
        {
            if (m_ID == 0 || m_IsNpc)
            {
                UIStateImage stateImg = this.gameObject.GetComponentInChildren<UIStateImage>();
                if (stateImg != null)
                {
                    stateImg.State = (int)UIStateImage.FlowerBranchState.Unknow;
                }
                //disable 光圈.
                Outline outline = this.gameObject.GetComponentInChildren<Outline>();
                if (outline != null)
                {
                    outline.enabled = false;
                }
            }
        }
    }

    public virtual void OnClicked()
    {
        if (m_ID == 0) // 0: 自己.
        {
            UILobby.Current.ShowTips(Localization.TipsCannotSendFlowerToSelf);
            return;
        }

        if (m_IsNpc)
        {
            UILobby.Current.ShowTips(Localization.TipsCannotSendFlowerToOther);
            return;
        }

        if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.flowerCostCoin)
        {
            UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
            return;
        }

        if (FlowerConfirmUI.IsFlowerAutoConfirm())
        {
            // The coin-cost animation plays only on this path; sending after confirming through
            // the popup skips it.
            ShowCoinCostAnim();
            PrepareSendFlower();
        }
        else
        {
            UILobby.Current.Popup(m_FlowerConfirmUI);
            (UILobby.Current.CurrentPopup()).GetComponent<FlowerConfirmUI>().OnConfirmed = PrepareSendFlower;
        }
    }


    void PrepareSendFlower()
    {
        m_PreSendCount++;
        if (!m_Sending)
        {
            DoSendFlower();
        }
    }

    void DoSendFlower()
    {
        // Example: 250 queued clicks go out as 100, then 100, then 50, and each batch starts from
        // the previous batch's success callback.
        m_SendingCount = Mathf.Min(100, m_PreSendCount);//最多一起发送一百个
        m_PreSendCount -= m_SendingCount;
        m_Sending = true;
        LocalPlayerDatabase.SendFlower(m_ID, false, () =>
        {
            OnSendFlowerSuccess();
            if (m_PreSendCount > 0)//如果还有剩余
            {
                DoSendFlower();
            }
            else
            {
                // m_Sending is cleared only here or in SetFlowerInfo, so if the success callback
                // never runs, later clicks keep queuing without starting a new send.
                m_Sending = false;
            }
        }, m_SendingCount);
    }

    public void ShowCoinCostAnim()
    {
        if (m_CoinCost == null)
        {
            return;
        }
        GameObject go = Instantiate(m_CoinCost);
        go.transform.SetParent(this.transform, false);
        Text text = go.GetComponentInChildren<Text>();
        text.text = "-" + LocalPlayerDatabase.Settings.flowerCostCoin.ToString();
    }

    protected virtual void SendFlower()
    {
        LocalPlayerDatabase.SendFlower(m_ID, false, OnSendFlowerSuccess, 1);
    }

    protected void OnSendFlowerSuccess()
    {
        UILobby.Current.ShowTips(string.Format(Localization.TipsFlowerSent, m_ReceiverName));
        if (OnFlowerSent != null)
        {
            OnFlowerSent.Invoke();
        }
    }
}
