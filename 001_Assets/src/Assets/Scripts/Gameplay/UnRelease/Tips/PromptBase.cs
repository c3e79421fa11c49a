/*
 * A generic confirm/cancel prompt. ShowConfirmInfo stores the two callbacks, and each button first
 * closes the panel through GoBack, then runs its callback if one was given.
 */
using UnityEngine;
using UnityEngine.UI;


public class PromptBase : MonoBehaviour
{
    private Delegates.VoidCallback m_OnSuccess;
    private Delegates.VoidCallback m_OnCanceled;

    /// <summary>
    /// 显示消息提醒框
    /// </summary>
    /// <param name="onSuccess">点击确定后回调</param>
    /// <param name="onCancel">点击取消后回调</param>
    public void ShowConfirmInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        m_OnSuccess = onSuccess;
        m_OnCanceled = onCancel;

    }

    /// <summary>
    /// 点击确认
    /// </summary>
    public void OnConfirm()
    {
        // Going back before invoking the callback means anything the callback opens appears after
        // this panel has closed.
        UILobby.Current.GoBack();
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
        UILobby.Current.GoBack();
        if (m_OnCanceled != null)
        {
            m_OnCanceled();
        }
    }
}
