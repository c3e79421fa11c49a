/*
 * A switch button that flips when clicked or when its slider is dragged. Each flip toggles m_IsOn,
 * points the selectable's target graphic at the visible state, plays a sound, cross-fades the on
 * and off groups and slides m_Slider between m_SlideFrom and m_SlideTo. While a drag is tracked,
 * Update flips the switch once horizontal travel passes half the slide distance. Toggle sets the
 * state from code and can snap the tweens to their end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIToggleButton : UISelectableButton {

	public CanvasGroup m_On;
	public CanvasGroup m_Off;
	public RectTransform m_Slider;
	public bool m_IsOn;
	public float m_SlideFrom;
	public float m_SlideTo;
	public float m_SlideDuration = 0.2f;

	public AudioItem m_SoundOn;
	public AudioItem m_SoundOff;

	bool m_Draging;
	/// <summary>
	/// Reset on pointer down, so one press flips the state only once even if both the drag check
	/// and the click path call OnClicked.
	/// </summary>
	bool m_OnClickedCalled;
	Vector2 m_PointerDownPos;
	/// <summary>
	/// Restored on pointer up after Update raised the threshold during a drag.
	/// </summary>
	int m_DragThresholdSaved;

	protected override void OnEnable()
	{
		// Forced and completed so the visuals match m_IsOn at once, even when the state is
		// unchanged.
		Toggle(m_IsOn, true, true);
	}

	protected override void OnClicked()
	{
		if (!m_OnClickedCalled)
        {
			m_OnClickedCalled = true;

			m_IsOn = !m_IsOn;
			targetGraphic = m_IsOn ? m_On.GetComponentInChildren<Graphic>() : m_Off.GetComponentInChildren<Graphic>();
			Slide(m_IsOn);
			base.OnClicked();
		}
	}

	void Slide(bool on)
    {
		// The sound plays even when the groups are not assigned.
		SoundManager.PlayOnce(on ? m_SoundOn : m_SoundOff);
		if (m_On == null || m_Off == null)
			return;

		if (on)
		{
			m_On.gameObject.SetActive(true);
			m_On.DOKill();
			m_On.DOFade(1, m_SlideDuration);
			// Killing first stops an earlier fade-out of the group that is now fading in.
			// Otherwise that fade-out's OnComplete would deactivate it.
			m_Off.DOKill();
			m_Off.DOFade(0, m_SlideDuration).OnComplete(() => m_Off.gameObject.SetActive(false));
			if (m_Slider != null) m_Slider.DOAnchorPosX(m_SlideTo, m_SlideDuration);
		}
		else
		{
			m_Off.gameObject.SetActive(true);
			m_Off.DOKill();
			m_Off.DOFade(1, m_SlideDuration);
			m_On.DOKill();
			m_On.DOFade(0, m_SlideDuration).OnComplete(() => m_On.gameObject.SetActive(false));
			if (m_Slider != null) m_Slider.DOAnchorPosX(m_SlideFrom, m_SlideDuration);
		}
	}

    void Update()
    {
		if (m_Draging)
        {
			EventSystem.current.pixelDragThreshold = int.MaxValue;	// prevent scrolling parent

			var delta = GetPointerPosition() - m_PointerDownPos;
			// Example: sliding from 0 to 60 gives a threshold of 30, so an off switch dragged more
			// than 30 to the right turns on. The pointer delta is in screen pixels.
			var threshold = 0.5f * (m_SlideTo - m_SlideFrom);
			if (!m_IsOn && delta.x > threshold ||
					m_IsOn && delta.x < -threshold)
			{
				OnClicked();
				// Stops tracking so one drag flips the state at most once.
				m_Draging = false;
			}
		}
	}

    public override void OnPointerUp(PointerEventData eventData)
    {
		// Drag state is only used when a slider exists.
		if (m_Slider != null)
        {
			m_Draging = false;
			EventSystem.current.pixelDragThreshold = m_DragThresholdSaved;
		}
		base.OnPointerUp(eventData);
	}

    public override void OnPointerDown(PointerEventData eventData)
    {
		m_OnClickedCalled = false;
		if (m_Slider != null)
        {
			m_Draging = true;
			m_PointerDownPos = GetPointerPosition();
			m_DragThresholdSaved = EventSystem.current.pixelDragThreshold;
		}
		base.OnPointerDown(eventData);
	}

	Vector2 GetPointerPosition()
	{
		if (Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On mobile, the first touch is used, and Vector2.zero is returned when there is no
			// touch.
			if (Input.touchCount > 0)
				return Input.touches[0].position;
			return Vector2.zero;
		}
		return Input.mousePosition;
	}

	public void Toggle(bool on, bool complete = true, bool force = false)
    {
		// force reapplies the visuals even when the state already matches.
		if (m_IsOn != on || force)
		{
			m_IsOn = on;
			targetGraphic = m_IsOn ? m_On.GetComponentInChildren<Graphic>() : m_Off.GetComponentInChildren<Graphic>();
			Slide(m_IsOn);
			if (complete)
            {
				m_On.DOComplete();
				m_Off.DOComplete();
				if (m_Slider != null) m_Slider.DOComplete();
			}
		}
	}

	public bool On { get { return m_IsOn; } }
}
