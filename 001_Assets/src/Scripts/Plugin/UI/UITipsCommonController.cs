/*
 * Turns pointer enter, exit, down and up into a reference count. It calls onEnterCallBack when the
 * count rises from 0 to 1 and onExitCallBack when it falls back to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UITipsCommonController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	private RectTransform m_AnchorTarget;

	private int m_ShowCounter;

	public Delegates.VoidCallback onEnterCallBack;

	public Delegates.VoidCallback onExitCallBack;

	public void OnPointerEnter(PointerEventData eventData)
	{
		this.IncrementShowCounter();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.DecrementShowCounter();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		this.IncrementShowCounter();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		this.DecrementShowCounter();
	}

	private void OnApplicationPause(bool pause)
	{
		this.DecrementShowCounter();
	}

	private void OnDisable()
	{
		// Drains the count so onExitCallBack fires if the count was above 0.
		while (this.m_ShowCounter > 0)
			this.DecrementShowCounter();
	}

	private void OnDestroy()
	{
		this.DecrementShowCounter();
	}

	private void IncrementShowCounter()
	{
		this.m_ShowCounter++;
		if (this.m_ShowCounter == 1 && this.onEnterCallBack != null)
		{
			this.onEnterCallBack();
		}
	}

	/// <summary>
	/// The count never goes below 0, so extra exit or up events are ignored; after both enter and
	/// down, only the second of exit and up calls onExitCallBack.
	/// </summary>
	private void DecrementShowCounter()
	{
		if (this.m_ShowCounter > 0)
		{
			this.m_ShowCounter--;
			if (this.m_ShowCounter == 0 && this.onExitCallBack != null)
			{
				this.onExitCallBack();
			}
		}
	}
}
