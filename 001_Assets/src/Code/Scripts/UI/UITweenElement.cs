/*
 * Coordinates the show and hide animations of one object. ActiveUI enables the GameObject and
 * schedules its UITweener components to start after a delay. The delay counts from now or from
 * when the manager's running tweens finish, and the tweeners then pass activation on to active
 * m_Group members. DeActiveUI starts the hide tweens and records active group members, so
 * OnDisable can snap them hidden. Each request is registered with the UITweenManager under its
 * expected finish time. m_IsLogicallyActiveSelf holds the intended state, which stays enabled
 * while a hide animation plays.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UITweenElement : MonoBehaviour {

	public enum TimeAnchor
	{
		Now,
		PreviousTweenComplete
	}

	public TimeAnchor m_DelayAnchor;
	public float m_DelayTime;
	public AudioItem m_SoundActive;
	public AudioItem m_SoundDeActive;
	public List<UITweenElement> m_Group;

	/// <summary>
	/// Manager time at which the delayed show fires. Update compares it with
	/// UITweenManager.CurrentTime.
	/// </summary>
	float m_DelayActiveStartTime;
	bool m_DelayActiveStarted;
	bool m_IsLogicallyActiveSelf;
	List<UITweener> m_Tweeners;
	/// <summary>
	/// Group members that were active when hiding began. They are snapped hidden in OnDisable.
	/// </summary>
	List<UITweenElement> m_PreActiveGroup = new List<UITweenElement>();
    Queue<Delegates.VoidCallback> m_InvokeNextFrameFuncs = new Queue<Delegates.VoidCallback>();
    UITweenManager m_Manager;

	/// <summary>
	/// Lazy, because OnDisable and LogicallyActiveSelf can run before ActiveUI.
	/// </summary>
	void Initialize()
    {
		if (m_Tweeners == null)
        {
			m_Tweeners = new List<UITweener>();
			GetComponents(m_Tweeners);
		}
	}

    void Update()
    {
		while (m_InvokeNextFrameFuncs.Count > 0)
		{
			var func = m_InvokeNextFrameFuncs.Dequeue();
			func();
		}

        if (m_DelayActiveStarted)
        {
        	if (UITweenManager.CurrentTime - m_DelayActiveStartTime > 0)
            {
            	m_DelayActiveStarted = false;
            	DoActiveUI();
        	}
        }
    }

    void OnEnable()
    {
    	// Enabling by any means counts as logically active, so a later ActiveUI on an already
    	// enabled object does not replay its tweens.
    	m_IsLogicallyActiveSelf = true;
    }

    void OnDisable()
    {
    	Initialize();
        for (var i = 0; i < m_PreActiveGroup.Count; ++i)
        	m_PreActiveGroup[i].CompleteDeActiveUI();
        // Drops this element so it no longer pushes back the manager's completion time.
        if (m_Manager != null) m_Manager.RemoveTweening(this);
        m_PreActiveGroup.Clear();
        m_DelayActiveStarted = false;
        m_IsLogicallyActiveSelf = false;
    }

    void CompleteDeActiveUI()
    {
        Initialize();
        for (var i = 0; i < m_Tweeners.Count; ++i)
        	m_Tweeners[i].CompleteUI(false);
    }

    void CompleteActiveUI()
    {
        // Only enqueued by ActiveUI after Initialize, so m_Tweeners is set.
        for (var i = 0; i < m_Tweeners.Count; ++i)
        	m_Tweeners[i].CompleteUI(true);
    }

    void DoActiveUI()
    {
        for (var i = 0; i < m_Tweeners.Count; ++i)
        	m_Tweeners[i].OnActiveUI(this);
        // Group members get their own ActiveUI, each with its own delay and manager entry.
        for (var i = 0; i < m_Group.Count; ++i)
        {
        	if (m_Group[i].gameObject.activeInHierarchy)
    	    	m_Group[i].ActiveUI(m_Manager);
    	}
    }

    float GetDuration(bool active)
    {
    	var duration = 0f;
        // The element's duration is the longest of its tweeners.
        for (var i = 0; i < m_Tweeners.Count; ++i)
        	duration = Mathf.Max(m_Tweeners[i].Duration(active), duration);
        return duration;
    }

    public void SetActiveUI(UITweenManager manager, bool active)
    {
        if (active)
            ActiveUI(manager);
        else
            DeActiveUI(manager);
    }

	public void ActiveUI(UITweenManager manager)
	{
        m_Manager = manager;

		if (Application.isPlaying)
		{
			Initialize();
			if (manager.DisableTweening)
			{
				m_IsLogicallyActiveSelf = true;
				gameObject.SetActive(true);
				m_InvokeNextFrameFuncs.Enqueue(CompleteActiveUI);
			}
			else if (!m_IsLogicallyActiveSelf)
			{
				SoundManager.PlayOnce(m_SoundActive);
                m_IsLogicallyActiveSelf = true;
                m_DelayActiveStarted = true;
				gameObject.SetActive(true);
				// Example: with a delay of 0.2, Now at time 10 gives a start of 10.2.
				// PreviousTweenComplete, with the manager finishing at 11, gives 11.2.
				if (m_DelayAnchor == TimeAnchor.Now)
                    m_DelayActiveStartTime = UITweenManager.CurrentTime + m_DelayTime;
				else
					m_DelayActiveStartTime = manager.CurrentTweenCompleteTime + m_DelayTime;
                // Registered finish is the start plus the longest show duration, for example 10.2
                // + 0.5 = 10.7.
                manager.AddTweening(this, m_DelayActiveStartTime + GetDuration(true));
			}
		}
		else
		{
			// Outside play mode, only the active state is toggled.
			m_IsLogicallyActiveSelf = true;
			gameObject.SetActive(true);
		}
	}

	public void DeActiveUI(UITweenManager manager)
	{
        m_Manager = manager;

        if (Application.isPlaying)
        {
			Initialize();
			// Cancels a pending delayed show.
			m_DelayActiveStarted = false;
			if (manager.DisableTweening)
			{
				m_IsLogicallyActiveSelf = false;
				gameObject.SetActive(false);
			}
			else if (m_IsLogicallyActiveSelf)
			{
				// The GameObject stays enabled here; any deactivation is left to the tweeners once
				// their hide finishes.
				SoundManager.PlayOnce(m_SoundDeActive);
				m_IsLogicallyActiveSelf = false;
				for (var i = 0; i < m_Tweeners.Count; ++i)
					m_Tweeners[i].OnDeActiveUI(this);
				for (var i = 0; i < m_Group.Count; ++i)
				{
					if (m_Group[i].gameObject.activeInHierarchy)
						m_PreActiveGroup.Add(m_Group[i]);
				}
				manager.AddTweening(this, UITweenManager.CurrentTime + GetDuration(false));
			}
		}
		else
		{
			m_IsLogicallyActiveSelf = false;
			gameObject.SetActive(false);
		}
	}

	public void ToggleActiveUI(UITweenManager manager)
    {
		if (manager == null)
			manager = UITweenManager.Default;
		if (m_IsLogicallyActiveSelf)
			DeActiveUI(manager);
		else
			ActiveUI(manager);
	}

	public bool LogicallyActiveSelf
    {
		get 
		{
			Initialize();
			return m_IsLogicallyActiveSelf;
		}
	}
}
