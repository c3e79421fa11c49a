/*
 * Moves this rect with a scroll rect's vertical position, scaled by content height minus viewport
 * height read once in Awake. For example, heights 1000 and 400 give 600, so pos.y 0.5 sets y to
 * -300.
 */
using UnityEngine;

public class GloryRoadFootage : MonoBehaviour 
{
    protected RectTransform m_RectTransform;
    float m_ScrollScopeY;
    public UIScrollRect m_ScrollRect;

	void Awake ()
    {
        m_RectTransform = GetComponent<RectTransform>();
        float contentY = m_RectTransform.sizeDelta.y;
        float viewY = m_ScrollRect.viewport.sizeDelta.y;
        m_ScrollScopeY =  contentY - viewY;
        m_ScrollRect.onValueChanged.AddListener(OnValueChanged);

    }

    void OnValueChanged(Vector2 pos)
    {
        m_RectTransform.anchoredPosition = new Vector2(0, -pos.y * m_ScrollScopeY);
    }
	
}
