/*
 * Shows a count with a delayed pulse. SetInfo stores the number and schedules OnAnimate, which
 * shows either the count or, when the number is zero, the reach-limit image. It then scales that
 * element to 2 and back to 1 over one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameLeftRoundTdyItem : MonoBehaviour
{
	public Text m_LeftRoundTdy;

	public Image m_ReachLimit;

	public float m_AnimateDelay;

	private int m_LeftRoundTdyNum;

	public bool m_PlayOnce = true;

	private bool m_Animated;

	private void OnEnable()
	{
		if (!this.m_PlayOnce)
		{
			this.OnAnimate();
		}
		// Disabling cancels pending invokes, so after a completed animation the visibility is
		// reapplied here when the object is enabled again.
		if (this.m_Animated)
		{
			this.m_LeftRoundTdy.transform.parent.gameObject.SetActive(this.m_LeftRoundTdyNum != 0);
			this.m_ReachLimit.gameObject.SetActive(this.m_LeftRoundTdyNum == 0);
		}
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}

	public void SetInfo(int leftRoundTdy)
	{
		this.m_LeftRoundTdyNum = leftRoundTdy;
		this.m_LeftRoundTdy.text = leftRoundTdy.ToString();
		base.CancelInvoke();
		base.Invoke("OnAnimate", this.m_AnimateDelay);
	}

	private void OnAnimate()
	{
		Transform transform = this.m_LeftRoundTdy.transform;
		this.m_LeftRoundTdy.transform.parent.gameObject.SetActive(this.m_LeftRoundTdyNum != 0);
		this.m_ReachLimit.gameObject.SetActive(this.m_LeftRoundTdyNum == 0);
		if (this.m_LeftRoundTdyNum == 0)
		{
			transform = this.m_ReachLimit.transform;
		}
		DOTween.Sequence().Append(transform.DOScale(2f, 0.5f)).Append(transform.DOScale(1f, 0.5f)).Play<Sequence>();
		this.m_Animated = true;
	}
}
