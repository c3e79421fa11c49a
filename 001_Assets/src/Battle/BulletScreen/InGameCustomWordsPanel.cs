/*
 * Input panel for paid custom bullet-screen words. A send needs the bullet screen on,
 * m_TimeInterval seconds since the last send, non-empty text and enough gold. It then goes out
 * directly, or through the CustomWordsConfirmUI popup when auto-confirm is off. The
 * SendCustomWords callback shows the cost, clears the field and sends CmdSendCustomWords.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameCustomWordsPanel : MonoBehaviour
{
    public InputField m_CustomWords;
    public Text m_PlaceHolderText;
    public GameObject m_CoinCost;
    public UIPopup m_CustomWordsConfirmUI;

    private bool ClickKeyEnter
    {
        get { return Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter); }
    }

    void Start()
    {
        m_PlaceHolderText.text = string.Format(Localization.CustomWordsCostFormat, LocalPlayerDatabase.Settings.wordsCostCoin);
    }

    float m_lastTime;

    public float m_TimeInterval = 5;
    void Update()
    {
        // Enter while the field is unfocused puts the cursor back in it, unless a submit has just
        // cleared CheckReturn.
        if (CheckReturn && !m_CustomWords.isFocused && ClickKeyEnter)
        {
            m_CustomWords.ActivateInputField();
        }
    }
    public void OnClickSendWords()
    {
        if (GameSettings.Inst.BulletScreenStatus)
        {
            if (Time.time - m_lastTime <= m_TimeInterval)
            {
                UILobby.Current.ShowTips(Localization.BulletScreenTooFast);
                return;
            }

            if (string.IsNullOrEmpty(m_CustomWords.text))
            {
                UILobby.Current.ShowTips(Localization.BulletScreenEmpty);
                return;
            }

            if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.wordsCostCoin)
            {
                UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
                return;
            }


            if (CustomWordsConfirmUI.IsCustomWordsAutoConfirm())
            {
                SendWords();
            }
            else
            {
                UILobby.Current.Popup(m_CustomWordsConfirmUI);
                // The callback is attached to the popup just opened, so the text is read when the
                // player confirms, not at this click.
                UILobby.Current.CurrentPopup().GetComponent<CustomWordsConfirmUI>().OnConfirmed = SendWords;
            }

        }
        else
        {
            UILobby.Current.ShowTips(Localization.BulletScreenOffTip);
        }
    }

    private void SendWords()
    {
        // The cooldown starts when the send is requested, before the SendCustomWords callback
        // runs.
        m_lastTime = Time.time;
        var words = m_CustomWords.text;
        SendBulletScreenToServer(words);
    }

    void SendBulletScreenToServer(string words)
    {
        LocalPlayerDatabase.SendCustomWords(delegate ()
        {
            var go = Instantiate(m_CoinCost);
            go.transform.SetParent(transform, false);
            go.GetComponentInChildren<Text>().text = "-" + LocalPlayerDatabase.Settings.wordsCostCoin.ToString() ;
            UILobby.Current.ShowTips(words);
            m_CustomWords.text = string.Empty;
            var message = new GameMessages.CmdSendCustomWords();
            message.words = words;
            GameNetManager.Inst.Send(message);
        });
    }

    private void SetCheckReturn()
    {
        CheckReturn = true;
    }

    private bool CheckReturn = true;

    public void OnSubmit()
    {
        if (ClickKeyEnter)
        {
            OnClickSendWords();
            CheckReturn = false;
            // Turning the check back on after 0.5 s keeps the Enter press that submitted from
            // refocusing the field in Update straight away.
            Invoke("SetCheckReturn", 0.5f);
        }
        
    }

}
