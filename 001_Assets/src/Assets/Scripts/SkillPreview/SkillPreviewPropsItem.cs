/*
 * Shows a buff icon with a radial fill that drains from full to empty over the duration set by
 * setData. Timing uses realtimeSinceStartup, so Time.timeScale has no effect. isEnded holds before
 * any setData call (end time 0) and once the end time passes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkillPreviewPropsItem : MonoBehaviour {
    public Image m_Progress;
    public Image m_Icon;

    private float m_StartTime;
    private float m_EndTime;
    private float m_Duration;
    public bool isEnded
    {
        get
        {
            return m_EndTime == 0 || (m_EndTime > 0 && Time.realtimeSinceStartup >= m_EndTime);
        }
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_Progress!=null&& !isEnded)
        {
            float time = Time.realtimeSinceStartup - m_StartTime;
            // For example, a duration of 10 with 4 s elapsed gives a fill of 0.6.
            m_Progress.fillAmount = (m_Duration - time) / m_Duration;
        }
	}
    
    public void setData(float endTime,string iconName)
    {
        m_StartTime = Time.realtimeSinceStartup;
        m_EndTime = Time.realtimeSinceStartup + endTime;
        m_Duration = endTime;
        m_Icon.sprite = SpriteSource.Inst.FindSprite(iconName);
    }
}
