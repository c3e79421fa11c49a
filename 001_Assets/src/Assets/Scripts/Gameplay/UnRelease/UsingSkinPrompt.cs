/*
 * Asks the player to confirm using a skin. ShowConfirmInfo stores both callbacks and puts the
 * skin's name from the local table into the message. OnOK and OnCancel only run their callbacks,
 * and neither closes the panel itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsingSkinPrompt : MonoBehaviour
{
    public Text m_Desc;

    private Delegates.VoidCallback m_OnSuccess;
    private Delegates.VoidCallback m_OnCancel;

    /// <summary>
    /// 显示使用皮肤消息提醒框
    /// </summary>
    /// <param name="data">皮肤ID</param>
    /// <param name="onSuccess">点击确定后回调</param>
    /// <param name="onCancel">点击取消后回调</param>
    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        m_OnSuccess = onSuccess;
        m_OnCancel = onCancel;
        
        // data can be any value Convert.ToInt32 accepts, such as a boxed int or a numeric string.
        SkinInfo skinInfo = LocalResources.SkinTable.Find(System.Convert.ToInt32(data));
        m_Desc.text = string.Format(Localization.UsingSkinPrompt, skinInfo.Name);
    }

    /// <summary>
    /// 点击确认
    /// </summary>
    public void OnOK()
    {
        if (m_OnSuccess != null)
        {
            m_OnSuccess();
        }
    }

    /// <summary>
    /// 点击取消
    /// </summary>
    public void OnCancel()
    {
        if (m_OnCancel != null)
        {
            m_OnCancel();
        }
    }
}
