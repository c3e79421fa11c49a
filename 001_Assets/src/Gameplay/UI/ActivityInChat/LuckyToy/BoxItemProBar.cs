using UnityEngine;
using UnityEngine.UI;

// Progress of a skin's pieces under a won item ("cur/total"); m_Show once there is progress to show.
public class BoxItemProBar : MonoBehaviour
{
    public Image m_Fill;
    public Text m_Text;
    public bool m_Show;

    public void SetProBarInfo(int cur, int total)
    {
        m_Show = true;
        m_Fill.fillAmount = total > 0 ? Mathf.Clamp01((float)cur / total) : 0f;
        m_Text.text = cur + "/" + total;
    }
}
