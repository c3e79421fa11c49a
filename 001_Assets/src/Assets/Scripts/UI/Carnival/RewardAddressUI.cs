/*
 * Edits the player's prize delivery details in five input fields and submits them to the server.
 * On enable, the fields are filled from LocalPlayerDatabase.RewardAddress when one exists. The
 * single action button shows Submit, Modify or Confirm text: Confirm simply closes the page, and
 * the others submit. Tab cycles focus through the fields. A successful submit copies the values
 * locally and raises the static OnRewardAddressSended hook.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardAddressUI : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share one handler; CarnivalUI assigns it to clear its red dot.
    /// </summary>
    public static Delegates.VoidCallback OnRewardAddressSended;

    public InputField m_SenderField;
    public InputField m_PhoneField;
    public InputField m_AddressField;
    public InputField m_PostcodeField;
    public InputField m_QQField;
    public Text m_SubmitText;
    public Text m_ModifyText;
    public Text m_ConfirmText;

    /// <summary>
    /// Debounce flag: Input.GetKey stays true every frame while Tab is held, so each focus move is
    /// followed by a 0.3 second wait.
    /// </summary>
    private bool m_Listening;

    void OnEnable()
    {
        Init();
        EnableListening();
    }

    void Update()
    {
        if (gameObject.activeInHierarchy && m_Listening && Input.GetKey(KeyCode.Tab))
        {
            m_Listening = false;
            Invoke("EnableListening", 0.3f);
            AutoFocusToNextField();
        }
    }

    private void EnableListening()
    {
        m_Listening = true;
    }

    private void AutoFocusToNextField()
    {
        // Focus moves to the field after the focused one, wrapping from QQ back to the sender
        // field; with nothing focused, it goes to the sender field.
        InputField[] fields = {m_SenderField, m_PhoneField, m_AddressField, m_PostcodeField, m_QQField };
        for (int index = 0; index < fields.Length; index++)
        {
            if (fields[index].isFocused)
            {
                if (index < fields.Length - 1)
                {
                    fields[index + 1].ActivateInputField();
                }
                else
                {
                    fields[0].ActivateInputField();
                }
                return;
            }
        }
        fields[0].ActivateInputField();
    }

    private void Init()
    {
        if (LocalPlayerDatabase.IsRewardAddressEmpty)
        {
            SetButtonState(0);
        }
        else
        {
            GameMessages.HttpResponseRewardAddress info = LocalPlayerDatabase.RewardAddress;
            m_SenderField.text = info.name;
            m_PhoneField.text = info.phone;
            m_AddressField.text = info.address;
            m_PostcodeField.text = info.postcode;
            m_QQField.text = info.qq;
            SetButtonState(2);
        }
    }

    /// <summary>
    /// State 0 shows Submit, 1 Modify and 2 Confirm; OnButtonClick decides by which text object is
    /// active.
    /// </summary>
    private void SetButtonState(int state)
    {
        m_SubmitText.gameObject.SetActive(state == 0);
        m_ModifyText.gameObject.SetActive(state == 1);
        m_ConfirmText.gameObject.SetActive(state == 2);
    }

    public void OnValueChanged()
    {
        // Editing switches to Modify only once an address is stored; with none, Submit stays.
        if (!LocalPlayerDatabase.IsRewardAddressEmpty)
        {
            SetButtonState(1);
        }
    }

    public void OnButtonClick()
    {
        if (m_ConfirmText.gameObject.activeSelf)
        {
            UILobby.Current.GoBack();
        }
        else
        {
            OnSubmit();
        }
    }

    private void OnSubmit()
    {
        if (EmptyCheck())
        {
            return;
        }

        var msg = new GameMessages.HttpRequestChangeRewardAddress();
        msg.name = m_SenderField.text;
        msg.phone = m_PhoneField.text;
        msg.address = m_AddressField.text;
        msg.postcode = m_PostcodeField.text;
        msg.qq = m_QQField.text;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(msg, null, () =>
        {            
            UILobby.Current.ShowTips(Localization.SubmitSuccessTips);
            UILobby.Current.GoBack();
            // A new object replaces the stored address with exactly the submitted fields, so the
            // next Init fills the inputs with them.
            LocalPlayerDatabase.RewardAddress = new GameMessages.HttpResponseRewardAddress();
            LocalPlayerDatabase.RewardAddress.name = msg.name;
            LocalPlayerDatabase.RewardAddress.phone = msg.phone;
            LocalPlayerDatabase.RewardAddress.address = msg.address;
            LocalPlayerDatabase.RewardAddress.postcode = msg.postcode;
            LocalPlayerDatabase.RewardAddress.qq = msg.qq;
            if (OnRewardAddressSended != null)
            {
                OnRewardAddressSended();
            }
        }, null, true);
        
    }

    private bool EmptyCheck()
    {
        // Postcode is not among the checked fields, so it may be left empty.
        bool empty = string.IsNullOrEmpty(m_SenderField.text) ||
                     string.IsNullOrEmpty(m_PhoneField.text) ||
                     string.IsNullOrEmpty(m_AddressField.text) ||
                     string.IsNullOrEmpty(m_QQField.text);
        if (empty)
        {
            UILobby.Current.ShowTips(Localization.InvalidInputTips);
        }
        return empty;
    }
}
