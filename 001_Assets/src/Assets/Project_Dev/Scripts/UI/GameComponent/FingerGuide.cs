/*
 * Shows a finger pointer only while guide m_GuideID is incomplete and guide m_NeedCompleteGuideID
 * is complete. It refreshes on guide changes, and while visible it follows the target transform
 * each frame.
 */
using UnityEngine;

public class FingerGuide : MonoBehaviour {

    public int m_NeedCompleteGuideID;
    public int m_GuideID;
    public GameObject m_Finger;
    public Transform m_Transform;

	// Use this for initialization
	void Awake () {
        LocalPlayerDatabase.OnGuideInfoChanged += OnGuideInfoChanged;
	}

    void OnDestroy()
    {
        LocalPlayerDatabase.OnGuideInfoChanged -= OnGuideInfoChanged;
    }

	void Start () 
	{
		// Awake only subscribes, so the initial visibility is applied here.
		OnGuideInfoChanged();	
	}

	void Update () 
	{
        if (m_Finger.activeSelf && m_Transform != null)
        {
            if (this.transform.position != m_Transform.position)
            {
                this.transform.position = m_Transform.position;
            }
        }
	}

    void OnGuideInfoChanged()
    {
        m_Finger.SetActive(!LocalPlayerDatabase.IsGuideComplete(m_GuideID) && LocalPlayerDatabase.IsGuideComplete(m_NeedCompleteGuideID));
    }
}
