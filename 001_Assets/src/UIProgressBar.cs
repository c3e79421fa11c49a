using UnityEngine;
using UnityEngine.UI;

// A bar filled to value/total, with a label: the given text, or the percentage when the text is empty.
public class UIProgressBar : MonoBehaviour
{
    public Image m_Fill;
    public Text m_Text;

    public void SetProgress(float value, float total, string text)
    {
        float progress = total > 0 ? Mathf.Clamp01(value / total) : 0f;
        m_Fill.fillAmount = progress;
        m_Text.text = string.IsNullOrEmpty(text) ? Mathf.RoundToInt(progress * 100) + "%" : text;
    }
}
