/*
 * Runs an intro popup built on a horizontal scroll view. Each frame it links the skip button's
 * state, an optional turner's rotation and an optional state indicator to the scroll position.
 * Skipping marks the guide preference key as seen, closes this popup, and then opens the next
 * popup or, failing that, the next page.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPopup))]
public class TeamplayIntroUI : MonoBehaviour
{
	[SerializeField]
	private UIScrollRect m_ScrollRect;
	[SerializeField]
	private Button m_SkipButton;
	[SerializeField]
	private UIPopup m_NextPopup;
	[SerializeField]
	private UIPage m_NextPage;
	[SerializeField]
	private Transform m_Turner;
	[SerializeField]
	private UIStateItem m_StateTurner;

	public string m_GuideKey;

	private void OnEnable()
	{
		m_SkipButton.onClick.AddListener(OnSkipClicked);
		// Each time the popup opens, it starts from the first panel.
		m_ScrollRect.horizontalNormalizedPosition = 0;
	}

	private void OnDisable()
	{
		m_SkipButton.onClick.RemoveListener(OnSkipClicked);
	}

	private void Update()
	{
		UIStateItem uiSatateItem = m_SkipButton.GetComponent<UIStateItem>();
        // The skip button switches to state 1 once the view is scrolled 90% or more of the way
        // across.
        uiSatateItem.State = m_ScrollRect.horizontalNormalizedPosition >= 0.9f ? 1 : 0;
        if (m_Turner != null)
        {
            // Position 0 aims at 0 degrees and position 1 at -180; lerping by deltaTime * 2.5
            // eases the turner toward that angle instead of snapping to it.
            float z = -180 * m_ScrollRect.horizontalNormalizedPosition;
            float speed = 2.5f;
            m_Turner.rotation = Quaternion.Lerp(m_Turner.transform.rotation, Quaternion.Euler(0.0f, 0.0f, z), Time.deltaTime * speed);
        }

        if (m_StateTurner != null)
        {
            var state = m_ScrollRect.horizontalNormalizedPosition * m_ScrollRect.content.childCount;
            // With 4 panels, position 0.5 gives 2 and position 1 gives 4, which is clamped to 3 so
            // the index stays within the children.
            var clampState = Mathf.Clamp(Mathf.FloorToInt(state), 0, m_ScrollRect.content.childCount - 1);

            m_StateTurner.State = clampState;
        }
    }

    private void OnSkipClicked()
	{
        if(LocalPlayerDatabase.GetPrefValue(m_GuideKey) == false)
        {
            LocalPlayerDatabase.SetPrefValue(m_GuideKey, true);
        }

		GetComponent<UIPopup>().GoBack();
		// A next popup takes precedence over a next page; with neither set, skipping only closes
		// this popup.
		if(m_NextPopup != null)
        {   
            UILobby.Current.Popup(m_NextPopup);
        }
        else if(m_NextPage != null)
        {            
            UILobby.Current.GoToPage(m_NextPage);
        }
	}
}
