using UnityEngine;
using UnityEngine.UI;

// A button that cools down after use: not interactable while Counting, with a shrinking mask and the seconds
// left; also shows its shortcut key and tip.
public class UICdButton : MonoBehaviour
{
    public Button m_Button;
    public Image m_CdMask;
    public Text m_CdText;
    public Text m_ShortCutKeyText;
    public Text m_ShortCutTips;

    private float m_CdEndTime;
    private float m_CdTotal;

    public bool Counting
    {
        get { return Time.time < m_CdEndTime; }
    }

    // Cools down until the given UtcTimeStamp.
    public void StartCd(int endTimeStamp)
    {
        StartCdTotal(endTimeStamp - UtcTimeStamp.Now);
    }

    // Cools down for the given seconds.
    public void StartCdTotal(float seconds)
    {
        m_CdTotal = Mathf.Max(seconds, 0f);
        m_CdEndTime = Time.time + m_CdTotal;
        Update();
    }

    public void SetShortCutKeyText(string text)
    {
        m_ShortCutKeyText.text = text;
    }

    public void SetShortCutTips(string text)
    {
        m_ShortCutTips.text = text;
    }

    private void Update()
    {
        float left = Mathf.Max(m_CdEndTime - Time.time, 0f);
        bool counting = left > 0f;
        m_Button.interactable = !counting;
        m_CdMask.fillAmount = counting && m_CdTotal > 0 ? left / m_CdTotal : 0f;
        m_CdText.text = counting ? Mathf.CeilToInt(left).ToString() : string.Empty;
    }
}
