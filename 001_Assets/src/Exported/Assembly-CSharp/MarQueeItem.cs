/*
 * Shows one marquee message as "topic:content" text and makes it clickable only when its function
 * code is positive; a click opens the message's URL for code 1 and only logs for any other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarQueeItem : MonoBehaviour
{
    private GameMessages.MarqueeInfo m_MarqueeInfo;
    public int function;


    public void Initialize(GameMessages.MarqueeInfo info)
    {
        m_MarqueeInfo = info;
        SetInfo();
    }

    private void SetInfo()
    {
        this.GetComponent<Text>().text = m_MarqueeInfo.topic + ":" + m_MarqueeInfo.content;
        // The button and the image's hit-testing are switched together, so a function of 0 leaves
        // the item inert and the button cannot call OnButtonClick.
        this.GetComponent<Button>().interactable = m_MarqueeInfo.function > 0;
        this.transform.Find("Image").GetComponent<SimpleGraphics>().raycastTarget = m_MarqueeInfo.function > 0;
    }

    public void OnButtonClick()
    {
        switch (m_MarqueeInfo.function)
        {
            case 0:
                Debugger.Log("不会调用");
                break;
            case 1:                
                Debugger.Log(m_MarqueeInfo.url);
                Application.OpenURL(m_MarqueeInfo.url);
                break;
            default:
                Debugger.Log(string.Format("跳轉至{0}模塊", m_MarqueeInfo.function));
                break;
        }
    }
}
