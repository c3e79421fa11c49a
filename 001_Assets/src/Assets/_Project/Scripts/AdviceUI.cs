/*
 * Shows advice texts from the shared notice data and submits the player's advice. The panel
 * listens for notice changes for its whole lifetime. It also marks itself dirty in Start, so the
 * first Update fills the texts even if no change event arrives.
 */
using System;
using UnityEngine;

public class AdviceUI : MonoBehaviour
{
    public UnityEngine.UI.InputField m_Advice;
    public UnityEngine.UI.Button m_AdviceButton;
    public UnityEngine.UI.Text m_Title;
    public UnityEngine.UI.Text m_Content;
    public UnityEngine.UI.Text m_Content2;

    private bool m_Dirty;

    private void Awake()
    {
        LocalPlayerDatabase.OnNoticeChanged += UpdateContent;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnNoticeChanged -= UpdateContent;
    }

    private void Start()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    /// <summary>
    /// Only non-empty fields overwrite a label, so a blank field in the notice data keeps whatever
    /// text the label already shows.
    /// </summary>
    private void UpdateContent()
    {
        if (LocalPlayerDatabase.NoticeInfo != null)
        {
            if (!string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.adviceTitle))
            {
                m_Title.text = LocalPlayerDatabase.NoticeInfo.adviceTitle;
            }

            if (!string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.adviceContent))
            {
                m_Content.text = LocalPlayerDatabase.NoticeInfo.adviceContent;
            }

            if (!string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.adviceContent2))
            {
                m_Content2.text = LocalPlayerDatabase.NoticeInfo.adviceContent2;
            }
        }
        else
        {
			// No callback is passed, so the texts are filled again only if OnNoticeChanged fires
			// later.
			LocalPlayerDatabase.RefreshNotice(null);
        }
    }

    public void SubmitAdvice()
    {
        // Trimming makes whitespace-only input count as empty, which shows the empty-advice tip
        // instead of sending anything.
        string adviceStr = m_Advice.text.Trim();
        if (!string.IsNullOrEmpty(adviceStr))
        {
            LocalPlayerDatabase.SubmitAdvice(adviceStr, () =>
            {
                m_Advice.text = string.Empty;
                UILobby.Current.ShowTips(Localization.TipsAdviceSent);
                // 如果建议提交成功，则退出。
                UILobby.Current.GoBack();
            });
        }
        else
        {
            UILobby.Current.ShowTips(Localization.TipsAdviceEmpty);
        }
    }
}
