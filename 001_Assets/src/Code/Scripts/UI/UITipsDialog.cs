/*
 * Shows a tooltip-style dialog next to a target element. Show hides the dialog by setting its
 * alpha to zero, stores the target, offset and flip flag, activates the object and starts the
 * UpdateAnchor coroutine. UpdateAnchor fills in the text and title, places an anchor beside the
 * target and waits one frame. It then sets the frame beside the anchor, clamped horizontally
 * inside the dialog, and fades it in. Update can repeat the placement every frame, and Hide either
 * fades the dialog out or deactivates it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UITipsDialog : MonoBehaviour
{
	public RectTransform m_Frame;
	public RectTransform m_Anchor;
	public Text m_Text;
	public GameObject m_TitleContainer;
	/// <summary>
	/// Gap between the anchor's top edge and the frame's bottom when not flipped. m_FrameOffsetFlip
	/// is the gap below the anchor when flipped.
	/// </summary>
	public float m_FrameOffset;
	public float m_FrameOffsetFlip;
	public bool m_UpdateEveryFrame;

	/// <summary>
	/// Assigned in Show. Update reads it only once m_AnchorTarget is set, which also happens in
	/// Show.
	/// </summary>
	RectTransform rectTransform;

	// parameters
	RectTransform m_AnchorTarget;
	Vector2 m_Offset;
	bool m_Flip;

	IEnumerator UpdateAnchor(string msg, string title)
    {
		// update text
		m_Text.text = msg.Replace("<br>", "\n");

		// update title
		if (m_TitleContainer != null)
        {
			m_TitleContainer.SetActive(!string.IsNullOrEmpty(title));
			// The true argument includes inactive children, so the Text is still found after the
			// container was just hidden for an empty title.
			m_TitleContainer.GetComponentInChildren<Text>(true).text = title;
		}

		// flip the anchor
		var sign = m_Flip ? -1f : 1f;
		// A y scale of -1 mirrors the anchor vertically when flipped.
		m_Anchor.transform.localScale = new Vector3(1, sign, 1);

		// reset the anchor
		if (m_AnchorTarget == null)
		{
			m_Anchor.anchoredPosition = m_Offset;
		}
		else
        {
			// Parenting without keeping world position makes anchoredPosition relative to the
			// target. The anchor then sits half the target's height above its reference point, or
			// below it when flipped, plus m_Offset. Reparenting with world position kept converts
			// that spot into this dialog's space.
			m_Anchor.transform.SetParent(m_AnchorTarget.transform, false);
			m_Anchor.anchoredPosition = new Vector2(m_Offset.x, m_Offset.y + 0.5f * m_AnchorTarget.rect.height * sign);
			m_Anchor.transform.SetParent(transform, true);
		}
		// Waits a frame so layout changes from the new text can apply before m_Frame's rect is
		// read.
		yield return null;

		// adjust frame so that it can be placed on the screen
		var xMin = (-rectTransform.rect.width + m_Frame.rect.width) * 0.5f;
		var xMax = (rectTransform.rect.width - m_Frame.rect.width) * 0.5f;
		var x = Mathf.Clamp(m_Anchor.anchoredPosition.x, xMin, xMax);
		if (m_Flip)
		{
			m_Frame.pivot = new Vector2(0.5f, 1);
			// With a top pivot, the frame hangs below the anchor's bottom edge.
			m_Frame.anchoredPosition = new Vector2(x, m_Anchor.offsetMin.y - m_Anchor.rect.height - m_FrameOffsetFlip);
		}
		else
        {
			m_Frame.pivot = new Vector2(0.5f, 0);
			m_Frame.anchoredPosition = new Vector2(x, m_Anchor.offsetMax.y + m_FrameOffset);
		}

		var uiTween = GetComponent<UITweenElement>();
		if (uiTween != null)
		{
			// Deactivating first clears the element's logical-active flag, because ActiveUI
			// replays the show tweens only when that flag is off.
			uiTween.DeActiveUI(UILobby.Current.TweenManager);
			uiTween.ActiveUI(UILobby.Current.TweenManager);
		}
		else
			GetComponent<CanvasGroup>().alpha = 1f;
	}

    void Update()
    {
		if (m_UpdateEveryFrame && m_AnchorTarget != null)
		{
			// flip the anchor
			var sign = m_Flip ? -1f : 1f;
			m_Anchor.transform.localScale = new Vector3(1, sign, 1);

			// reset the anchor
			m_Anchor.transform.SetParent(m_AnchorTarget.transform, false);
			m_Anchor.anchoredPosition = new Vector2(m_Offset.x, m_Offset.y + 0.5f * m_AnchorTarget.rect.height * sign);
			m_Anchor.transform.SetParent(transform, true);

			// adjust frame so that it can be placed on the screen
			var xMin = (-rectTransform.rect.width + m_Frame.rect.width) * 0.5f;
			var xMax = (rectTransform.rect.width - m_Frame.rect.width) * 0.5f;
			var x = Mathf.Clamp(m_Anchor.anchoredPosition.x, xMin, xMax);
			if (m_Flip)
			{
				m_Frame.pivot = new Vector2(0.5f, 1);
				m_Frame.anchoredPosition = new Vector2(x, m_Anchor.offsetMin.y - m_Anchor.rect.height - m_FrameOffsetFlip);
			}
			else
			{
				m_Frame.pivot = new Vector2(0.5f, 0);
				m_Frame.anchoredPosition = new Vector2(x, m_Anchor.offsetMax.y + m_FrameOffset);
			}
		}
	}

	public void Show(string msg, string title, Vector2 offset, RectTransform anchorTarget, bool flip)
    {
		GetComponent<CanvasGroup>().alpha = 0;
		rectTransform = GetComponent<RectTransform>();

		m_AnchorTarget = anchorTarget;
		m_Offset = offset;
		m_Flip = flip;
		gameObject.SetActive(true);

		StartCoroutine(UpdateAnchor(msg, title));
	}

	public void Hide()
    {
		var uiTween = GetComponent<UITweenElement>();
		if (uiTween != null)
		{
			// Deactivating the object is left to the element's tweeners, or to the manager's
			// DisableTweening setting.
			uiTween.DeActiveUI(UILobby.Current.TweenManager);
		}
		else
			gameObject.SetActive(false);
	}
}
