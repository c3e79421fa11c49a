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
		bool flag = this.m_TabContent != null;
		if (flag)
		{
			UITweenElement component = this.m_TabContent.GetComponent<UITweenElement>();
			bool flag2 = component != null;
			if (flag2)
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
		bool flag = this.m_TabPage != null;
		if (flag)
		{
			this.m_TabPage.OnTabButtonClicked(this);
		}
		base.OnClicked();
	}
}
