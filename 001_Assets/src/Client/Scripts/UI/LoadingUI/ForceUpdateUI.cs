/*
 * Fills a force-update dialog. An empty title or content keeps the existing text, "<br>" in the
 * content becomes a newline, and the callback is added as a listener on the update button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceUpdateUI : MonoBehaviour
{
    public Text m_Title;
    public Text m_Content;
    public Button m_UpdateButton;

    public void SetInfo(string title, string content, Delegates.VoidCallback onUpdateClicked)
    {
       if (!string.IsNullOrEmpty(title))
            m_Title.text = title;
        if (!string.IsNullOrEmpty(content))
            m_Content.text = content.Replace("<br>", "\n");

        m_UpdateButton.onClick.AddListener(onUpdateClicked.Invoke);
    }
}
