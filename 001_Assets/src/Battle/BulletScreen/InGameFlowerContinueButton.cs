/*
 * Hold-to-repeat for a FlowerButton: a press records a start time, and a repeating TrySend clicks
 * the button each tick once the press has lasted longer than m_Delay. Repeating stops on release,
 * on disable, or when gold runs short.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(FlowerButton))]
public class InGameFlowerContinueButton : MonoBehaviour
{
    bool m_Sending;
    FlowerButton m_FlowerBtn;
    
    float m_StartTime;

    public float m_SendInterval = 0.2f;
    public float m_Delay = 2f;
    void Awake()
    {

        EventTriggerListener lis = gameObject.AddComponent<EventTriggerListener>();
        lis.onDown = OnDown;
        lis.onUp = OnUp;
        m_FlowerBtn = GetComponent<FlowerButton>();
    }

    void OnEnable()
    {
        // The tick is the larger of m_SendInterval and the settings value, e.g. 0.2 and 0.5 give
        // 0.5 s; it stays fixed until the next enable.
        InvokeRepeating("TrySend", 0, Mathf.Max(m_SendInterval, LocalPlayerDatabase.Settings == null ? 0 : LocalPlayerDatabase.Settings.flowerContinueInterval));
    }

    void OnDisable()
    {
        m_Sending = false;
        CancelInvoke();
        
    }


    void OnDown()
    {
        //增加一个判断。如果没有开启自动确认，不可自动发送
        if (FlowerConfirmUI.IsFlowerAutoConfirm())
        {
           
            if (m_Sending)
                return;

            m_Sending = true;

            m_StartTime = Time.unscaledTime;
        }
    }

    public void OnUp()
    {
        m_Sending = false;
    }

    void TrySend()
    {
        if (!m_Sending)
            return;

        if ((Time.unscaledTime - m_StartTime) > m_Delay)
        {
            //如果送花进入了连发模式，花瓶不够的时候提示并停止发送
            if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.flowerCostCoin)
            {
                UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
                m_Sending = false;
                return;
            }
            
            m_FlowerBtn.OnClicked();
        }
    }

}
