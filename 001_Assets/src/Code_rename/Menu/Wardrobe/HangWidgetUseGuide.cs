using UnityEngine;

// One step of the pendant tutorial (m_GuideID): its hint shows until the step is done (SetGuide).
public class HangWidgetUseGuide : MonoBehaviour
{
    public int m_GuideID;
    public GameObject m_Hint;
    public bool m_IsGuideComplete;

    private void OnEnable()
    {
        m_IsGuideComplete = LocalPlayerDatabase.IsGuideComplete(m_GuideID);
        m_Hint.SetActive(!m_IsGuideComplete);
    }

    public void SetActive(bool active)
    {
        m_Hint.SetActive(active && !m_IsGuideComplete);
    }

    public void SetGuide()
    {
        if (m_IsGuideComplete)
            return;
        m_IsGuideComplete = true;
        m_Hint.SetActive(false);
        LocalPlayerDatabase.SetGuide(m_GuideID);
    }
}
