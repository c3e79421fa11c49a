using UnityEngine;

// The mess mode's tutorial (m_GuideID): StartGuide shows its steps, SetGuide records it as done.
public class MessModeGuide : MonoBehaviour
{
    public int m_GuideID;
    public GameObject m_Content;

    public void StartGuide()
    {
        m_Content.SetActive(true);
    }

    public void SetGuide()
    {
        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID))
            LocalPlayerDatabase.SetGuide(m_GuideID);
    }

    public void OnClose()
    {
        m_Content.SetActive(false);
    }
}
