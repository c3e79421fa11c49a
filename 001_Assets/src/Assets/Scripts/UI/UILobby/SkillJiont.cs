using UnityEngine;
using UnityEngine.UI;

// One skin of a residence's collection bonus ("joint"): the skin's head, grey until the player owns it, then lit
// with the effect of its quality.
public class SkillJiont : MonoBehaviour
{
    public GameObject m_ActiveEffect;
    public GameObject m_Head;
    public UIStateItem m_Quality;

    public void SetDisActiveState()
    {
        m_ActiveEffect.SetActive(false);
        m_Head.GetComponent<Image>().color = Color.gray;
    }

    public void SetActiveState(int quality)
    {
        m_ActiveEffect.SetActive(true);
        m_Head.GetComponent<Image>().color = Color.white;
        // The quality is only set when the head is lit; the grey state leaves it as it was.
        m_Quality.State = quality;
    }
}
