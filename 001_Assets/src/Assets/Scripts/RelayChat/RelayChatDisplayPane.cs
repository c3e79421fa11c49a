/*
 * Shows a chat channel's messages in a scrolling list and keeps it pinned to the newest entry
 * unless the user is browsing. Pointer down and up set a flag, and while it is set each scroll
 * movement restarts a countdown of m_AutoScrollRestTime seconds. Update scrolls to the end when
 * that countdown runs out, and once after each OnEnterUI. OnConversionAdded adds rows to the data
 * scroll view, while the Display methods parent item objects directly under the scroll rect
 * content. A rest time of zero turns the pause off, so every OnConversionAdded call scrolls to the
 * end.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using LightUI;

public sealed class RelayChatDisplayPane : UIEventListener
{
	[SerializeField] RelayChatMessageItem m_ItemPlayerPrefab;
	[SerializeField] RelayChatMessageItem m_ItemOtherPrefab;
	[SerializeField] UIScrollRect m_ContentRect;
	[SerializeField] UIDataScrollView m_ScrollView;
	/// <summary>
	/// Seconds to wait after a user scroll before jumping back to the newest message; 0 disables
	/// the pause entirely.
	/// </summary>
	[SerializeField] float m_AutoScrollRestTime;

	public Text title;
	
	bool m_PointerDown;
	/// <summary>
	/// Counts down while above zero; zero means no pause is pending, which OnConversionAdded and
	/// the Display methods read as leave to snap to the bottom.
	/// </summary>
	float m_AutoScrollCountdown;

	ChannelMode m_ChannelMode;
	/// <summary>
	/// Set by OnEnterUI and consumed by the next Update, so entering the UI scrolls to the end
	/// once, one frame later.
	/// </summary>
	bool m_Entered;

	void Awake()
	{
		this.Reset();

		// Paired with RemoveListener in OnDestroy; the handler restarts the pause whenever the
		// user moves the list.
		m_ContentRect.onValueChanged.AddListener(OnScrollRectValueChanged);

		if (m_ScrollView != null && m_ScrollView.m_TemplateInitiator != null)
		{
			// 解决有时从尾部插入对大时滚动视图容器宽度在下一到两帧突然自动调大的怪异问题
			var template = m_ScrollView.m_TemplateInitiator.m_Template;
			if (template != null)
			{
				// Copies the template's preferred size from its LayoutElement into its sizeDelta
				// before any rows are created from it.
				var layoutElement = template.GetComponent<LayoutElement>();
				if (layoutElement != null)
					template.GetComponent<RectTransform>().sizeDelta = new Vector2(layoutElement.preferredWidth, layoutElement.preferredHeight);
			}
		}
	}

	void OnDestroy()
	{
		m_ContentRect.onValueChanged.RemoveListener(OnScrollRectValueChanged);
	}

	public override void OnEnterUI(int param)
	{
		m_Entered = true;
	}

	void OnEnable()
	{
		// Re-enabling while a pause is in progress restarts it from the full rest time.
		if(m_AutoScrollCountdown > 0 && m_AutoScrollCountdown != 0)
		{
			m_AutoScrollCountdown = m_AutoScrollRestTime;
		}
	}

	void Update()
	{
		// Example: rest time 3 after a drag, with frames of about 0.016 s, reaches zero after
		// about 188 frames, then clears the pointer flag and scrolls to the end.
		if(m_AutoScrollCountdown > 0 && m_AutoScrollRestTime != 0)
		{
			m_AutoScrollCountdown -= Time.deltaTime;
			if(m_AutoScrollCountdown <= 0)
			{
				m_PointerDown = false;
				// Clamped to exactly zero because the Display methods test the countdown for
				// equality with zero.
				m_AutoScrollCountdown = 0;
				UpdateContent();
			}
		}

		if (m_Entered)
		{
			m_Entered = false;
			UpdateContent();
		}
	}

	void UpdateContent()
	{
        m_ContentRect.ScrollToEnd();
	}

	void OnScrollRectValueChanged(Vector2 value)
	{
		// Only scroll changes made while the pointer is held restart the pause; a programmatic
		// scroll with no press leaves the countdown alone.
		if(m_PointerDown && m_AutoScrollRestTime != 0)
		{
			m_AutoScrollCountdown = m_AutoScrollRestTime;
		}
	}

	public void OnPointerDown(BaseEventData eventData)
	{
		if (m_AutoScrollRestTime != 0)
		{
			m_PointerDown = true;
		}
	}

	public void OnPointerUp(BaseEventData eventData)
	{
		if(m_AutoScrollRestTime != 0)
		{
			m_PointerDown = false;
		}
	}

	public void OnConversionAdded(ConversationMessageData message)
	{
		if(m_ScrollView != null)
		{
			// The single row carries only the channel mode, role ID and timestamp, not the message
			// text.
			var collection = new CommonDataCollection();
			var table = collection[0];
			table["channelMode"] = (int)m_ChannelMode;
			table["roleID"] = message.roleID;
			table["timestamp"] = message.timeStamp;
			m_ScrollView.HasReachedEnd = false;
			m_ScrollView.AddItems(collection.Array);

			// Scrolls when the view already sits near the bottom (position below two rows' share,
			// e.g. 0.02 with 100 rows), when no pause is pending, or when pausing is off.
			if (m_ContentRect.verticalNormalizedPosition < 2.0f / m_ScrollView.ItemCount || m_AutoScrollCountdown <= 0 || m_AutoScrollRestTime == 0)
			{
				UpdateContent();
			}
		}
	}

	public void OnConversionRemoved(int count)
	{
		if(m_ScrollView != null && count > 0)
		{
			// The scrollbar value is read before the head rows go, then raised by 0.011 per
			// removed row and capped at 1; e.g. 0.5 with 10 removed becomes 0.61.
			float verticalScrollPosition = m_ContentRect.scrollbar.value;
			m_ScrollView.RemoveItems(0, Mathf.Min(count, m_ScrollView.ItemCount));
			m_ContentRect.scrollbar.value = Mathf.Min(1.0f, verticalScrollPosition + 0.011f * count);
		}
	}

	public void OnConversionCleared()
	{
		if(m_ScrollView)
		{
			m_ScrollView.ClearItems();
		}
	}

	public void SetChannelMode(ChannelMode mode)
	{
		m_ChannelMode = mode;
	}

	public void DisplayPlayerMessage(ConversationMessageData messageData)
	{
		m_ItemPlayerPrefab.Create(m_ContentRect.content.transform, messageData);
		// Snaps to the bottom only when no pause is running, so a user reading history is not
		// pulled down.
		if (m_AutoScrollCountdown == 0) m_ContentRect.verticalNormalizedPosition = 0f;
	}

	public void DisplayMessage(RelayChatMessageItem item)
	{
		item.gameObject.SetActive(true);
		// Passing false keeps the item's local layout values under the content transform.
		item.transform.SetParent(m_ContentRect.content.transform, false);

		if (m_AutoScrollCountdown == 0) m_ContentRect.verticalNormalizedPosition = 0f;
	}

	public void DisplayOtherMessage(ConversationMessageData messageData)
	{
		m_ItemOtherPrefab.Create(m_ContentRect.content.transform, messageData);
		if (m_AutoScrollCountdown == 0) m_ContentRect.verticalNormalizedPosition = 0f;
	}

}

public static class RelayChatDisplayPaneExtensions
{
	public static void Set(this RelayChatDisplayPane pane, string title)
	{
		if (pane.title != null)
			pane.title.text = title;
	}

    public static void Reset(this RelayChatDisplayPane pane)
    {
        if (pane.title != null)
            pane.title.text = string.Empty;
    }
}
