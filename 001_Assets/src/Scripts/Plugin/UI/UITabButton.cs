/*
 * A UITabPage button that shows or hides its content object along with its selected state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITabButton : UISelectableButton
{
	public GameObject m_TabContent;

	private UITabPage m_TabPage;

	public void Initialize(UITabPage page)
	{
		this.m_TabPage = page;
	}

	public override void Select(bool select)
	{
		base.Select(select);
		if (this.m_TabContent != null)
		{
			UITweenElement component = this.m_TabContent.GetComponent<UITweenElement>();
			if (component != null)
			{
				component.SetActiveUI(UILobby.Current.TweenManager, select);
			}
			else
			{
				this.m_TabContent.gameObject.SetActive(select);
			}
		}
	}

	protected override void OnClicked()
	{
		// The page is updated before the base plays the sound and raises onButtonClicked, so those
		// listeners see the new selection.
		if (this.m_TabPage != null)
		{
			this.m_TabPage.OnTabButtonClicked(this);
		}
		base.OnClicked();
	}
}
