/*
 * Lights the mail effect on enable whenever unread mail exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮箱按钮
/// </summary>
public class MailButton : MonoBehaviour
{
    public GameObject m_Effect;

    void OnEnable()
    {
        m_Effect.SetActive(LocalPlayerDatabase.CheckExistsUnreadMail());
    }
}
