/*
 * Shows one notice page in one of three layouts (text, a list of remote images, or title,
 * subtitle, text and one image) plus an optional button that opens a URL or a game module.
 * Initialize runs in Start and looks up only the widgets of the current m_Type, so the type must
 * be set before the page is first enabled. SetCommonNoticeInfo stores the data and raises a dirty
 * flag, and the next Update renders it, which always comes after Start's lookups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NoticePage : MonoBehaviour
{
	public UIStateItem m_State;

	public Button m_OpenBtn;

	private Text m_Title;

	private Text m_SubTitle;

	private Text m_Text;

	private Text m_OpenBtnText;

	private UIBlockBatching m_BlockBatching;

	private RemoteTexture m_RemoteImage;

	private GameMessages.NoticePageInfo m_NoticeInfo;

	/// <summary>
	/// Set by SetCommonNoticeInfo and cleared after Update renders, so several calls in one frame
	/// cost a single redraw.
	/// </summary>
	private bool m_Dirty;

	public GameMessages.NoticeType m_Type = GameMessages.NoticeType.Text;

	private void Awake()
	{
		// The button stays hidden until UpdateContent finds an openable module in the notice data.
		m_OpenBtn.gameObject.SetActive(false);
	}

	private void Start()
	{
		Initialize();
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			m_Dirty = false;
		}
	}

	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void UpdateContent()
	{
		switch (m_Type)
		{
		case GameMessages.NoticeType.Text:
			// The server text marks line breaks with <br>, which a Text component would otherwise
			// show as written.
			m_Text.text = m_NoticeInfo.content.Replace("<br>", "\n");
			// An empty title keeps whatever text the Title widget already holds.
			if (!string.IsNullOrEmpty(m_NoticeInfo.title))
			{
				m_Title.text = m_NoticeInfo.title;
			}
			break;
		case GameMessages.NoticeType.Graphics:
			// The template image is hidden and used as the prefab for Arrange, which keeps one
			// active copy per URL; for example, three URLs fill m_ActiveObjects[0..2].
			m_RemoteImage.gameObject.SetActive(false);
			m_BlockBatching.Arrange(m_NoticeInfo.imagesURL.Length, m_RemoteImage.gameObject);
			for (int i = 0; i < m_NoticeInfo.imagesURL.Length; i++)
			{
				RemoteTexture remoteImg = m_BlockBatching.m_ActiveObjects[i].GetComponent<RemoteTexture>();
				string url = m_NoticeInfo.imagesURL[i];
				if (!string.IsNullOrEmpty(url))
				{
					remoteImg.SetTexture(url);
					// Once the texture has loaded, the RawImage is resized to the image's pixel
					// size.
					remoteImg.OnCompleted = delegate
					{
						remoteImg.GetComponent<RawImage>().SetNativeSize();
					};
				}
			}
			break;
		case GameMessages.NoticeType.Mixture:
			m_Text.text = m_NoticeInfo.content.Replace("<br>", "\n");
			if (!string.IsNullOrEmpty(m_NoticeInfo.title))
			{
				m_Title.text = m_NoticeInfo.title;
			}
			if (!string.IsNullOrEmpty(m_NoticeInfo.subTitle))
			{
				m_SubTitle.text = m_NoticeInfo.subTitle;
			}
			// Only the first URL is shown in this layout.
			if (m_NoticeInfo.imagesURL.Length > 0)
			{
				string url = m_NoticeInfo.imagesURL[0];
				if (!string.IsNullOrEmpty(url))
				{
					m_RemoteImage.SetTexture(url);
				}
			}
			break;
		}
		// Any module value above NoneType counts as openable and shows the button with its label.
		if (m_NoticeInfo.openModule > GameMessages.OpenModuleType.NoneType)
		{
			m_OpenBtn.gameObject.SetActive(true);
			m_OpenBtnText.text = m_NoticeInfo.openBtnName;
		}
		else
		{
			m_OpenBtn.gameObject.SetActive(false);
		}
	}

	public void SetCommonNoticeInfo(GameMessages.NoticePageInfo info)
	{
		m_NoticeInfo = info;
		m_Type = info.type;
		MarkDirty();
	}

	private void Initialize()
	{
		// Each layout has its own child paths under m_State, and a widget of another layout stays
		// null, so UpdateContent reads only the fields that its own case looked up.
		switch (m_Type)
		{
		case GameMessages.NoticeType.Text:
			m_Title = m_State.transform.Find("Text/ScrollView/Viewport/Content/Title").GetComponent<Text>();
			m_Text = m_State.transform.Find("Text/ScrollView/Viewport/Content/Text").GetComponent<Text>();
			break;
		case GameMessages.NoticeType.Graphics:
			m_BlockBatching = m_State.transform.Find("Graphics/ScrollView/Viewport/Content").GetComponent<UIBlockBatching>();
			m_RemoteImage = m_State.transform.Find("Graphics/ScrollView/Viewport/Content/Image").GetComponent<RemoteTexture>();
			break;
		case GameMessages.NoticeType.Mixture:
			m_Title = m_State.transform.Find("Mixture/Title/Text").GetComponent<Text>();
			m_SubTitle = m_State.transform.Find("Mixture/SubTitle/Text").GetComponent<Text>();
			m_Text = m_State.transform.Find("Mixture/ScrollView/Viewport/Content/Text").GetComponent<Text>();
			m_RemoteImage = m_State.transform.Find("Mixture/Image").GetComponent<RemoteTexture>();
			break;
		}
		m_OpenBtnText = m_OpenBtn.transform.Find("Text").GetComponent<Text>();
		// The state index is one less than the type's numeric value; for example, a type valued 1
		// selects state 0.
		m_State.State = (int)m_Type - 1;
	}

	public void OnClickOpenModule()
	{
		Debugger.Log(m_NoticeInfo.openModule);
		// NoneType does nothing and is not reported; other modules jump with no completion
		// callback.
		if (m_NoticeInfo.openModule == GameMessages.OpenModuleType.NoneType)
		{
			return;
		}
		if (m_NoticeInfo.openModule == GameMessages.OpenModuleType.Url)
		{
			if (!string.IsNullOrEmpty(m_NoticeInfo.openURL))
			{
				Application.OpenURL(m_NoticeInfo.openURL);
			}
		}
		else
		{
			JumpModuleManager.Inst.JumpModule(m_NoticeInfo.openModule, null, 0);
		}
		Report();
	}

	private void Report()
	{
		LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 8.ToString(), m_NoticeInfo.guid);
	}
}
