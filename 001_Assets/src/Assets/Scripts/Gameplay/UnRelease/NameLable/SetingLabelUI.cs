/*
 * Lets the player set a label for a role, limited to 12 width units, with characters above U+007F
 * counting as two. ShowConfirmInfo stores the role ID and callback, and NameTextCheck trims the
 * shown text to the limit. OnConfirm sends a change-label HTTP request with that text when it
 * fits. OnEnable empties the input field each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

/// <summary>
/// 设置挂称号
/// </summary>
public class SetingLabelUI : MonoBehaviour
{
    public InputField m_InputField;
    public Text m_Label;

    uint m_RoleID;

    Delegates.VoidCallback m_OnSuccess;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
        m_InputField.text = string.Empty;
    }

    /// <summary>
    /// 显示框
    /// </summary>
    /// <param name="data">roleID</param>
    /// <param name="onSuccess">成功后回调</param>
    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
    {
        m_RoleID = System.Convert.ToUInt32(data.ToString());
        m_OnSuccess = onSuccess;
    }

    public void NameTextCheck()
    {
        if (MathUtility.CalculateStringLengthInAscii(m_Label.text) > 12)
        {
            UILobby.Current.ShowTips(Localization.TipsNameTooLong);
            string str = string.Empty;
            int strLength = 0;
            int strLen = m_Label.text.Length;
            // Adds 1 per ASCII character and 2 per wider one, and keeps each character while the
            // running total stays within 12. For example, five wide characters (10) followed by
            // three letters keep the first two letters, 12 in all. The total keeps growing past
            // the limit, so once a character is dropped no later one fits.
            for (int i = 0; i < strLen; i++)
            {
                strLength += m_Label.text[i] > '\u007f' ? 2 : 1;
                if (strLength <= 12)
                {
                    str += m_Label.text[i];
                }
            }
            m_Label.text = str;
        }
    }

    /// <summary>
    /// 确定的请求
    /// </summary>
    public void OnConfirm()
    {
        // Checks the same 12-unit limit again, so text over the limit is not sent from here.
        if (MathUtility.CalculateStringLengthInAscii(m_Label.text) <= 12)
        {
            HttpRequestChangeLabel request = new HttpRequestChangeLabel();
            request.requestRoleID = m_RoleID;
            request.label = m_Label.text;

            // Only a success handler is passed; OnSuccess runs when the request succeeds.
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, null, OnSuccess, null, true);
        }
        else
        {
            UILobby.Current.ShowTips(Localization.TipsNameTooLong);
        }    
    }

    /// <summary>
    /// 成功请求
    /// </summary>
    private void OnSuccess()
    {
        UILobby.Current.ShowTips(Localization.ChangeSuccess);
        // The panel only goes back when a caller callback was supplied; without one, the tip shows
        // and the panel stays open.
        if (m_OnSuccess != null)
        {
            m_OnSuccess();            
            UILobby.Current.GoBack();
        }
    }
}
