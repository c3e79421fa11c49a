/*
 * Shows a tip while the pointer hovers over or presses this element. Enter and down each add to a
 * counter, and exit and up each take one away. The dialog opens through UILobby.Current when the
 * count reaches 1 and hides when it returns to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UITipsDialogController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	public Vector2 m_Offset;

	RectTransform m_AnchorTarget;
	string m_Tips, m_Title;
	/// <summary>
	/// Hovering and pressing count separately, so the value can reach 2. DecrementShowCounter never
	/// takes it below 0.
	/// </summary>
	int m_ShowCounter;

	public void SetTips(string tips, string title = null)
    {
		m_Tips = tips;
		m_Title = title;
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
		IncrementShowCounter();
	}

    public void OnPointerExit(PointerEventData eventData)
    {
		DecrementShowCounter();
	}

    public void OnPointerDown(PointerEventData eventData)
    {
		IncrementShowCounter();
	}

    public void OnPointerUp(PointerEventData eventData)
    {
		DecrementShowCounter();
	}

    void OnApplicationPause(bool pause)
    {
        // Pausing removes one count without checking which input raised it.
        DecrementShowCounter();
    }

    void OnDisable()
    {
        // Drains the count to zero so a disabled element does not leave its tip showing.
        while (m_ShowCounter > 0)
            DecrementShowCounter();
	}

	void OnDestroy()
    {
		DecrementShowCounter();
	}

    void IncrementShowCounter()
    {
        m_ShowCounter++;

        if (m_ShowCounter == 1)
            UILobby.Current.ShowTipDialog(m_Tips, m_Title, GetComponent<RectTransform>(), m_Offset, 0f, false);
    }

    void DecrementShowCounter()
    {
        if (m_ShowCounter > 0)
        {
            m_ShowCounter--;

            if (m_ShowCounter == 0)
                UILobby.Current.HideTipDialog();
        }
    }
}
