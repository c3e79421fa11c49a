/*
 * Pops up a notice dialog in one of three forms: legacy text from LocalPlayerDatabase, a remote
 * image with a title, or a center panel that reports its own close. TryPopup first asks
 * CanPopupNotice whether the notice may show. It then opens the popup through UILobby and returns
 * a GameAsyncCallback whose onSuccess fires when the dialog closes. Content is drawn on the first
 * Update after Start, or after new graphic info arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPopup))]
public class NoticeUI : UIEventListener
{
	public GameObject m_Content;

	public Text m_Title;

	public NoticeType m_Type;

	private GameMessages.GraphicNoticeInfo m_GraphicNoticeInfo;

	private GameMessages.GameAsyncCallback m_Callback;

	/// <summary>
	/// Guids shown during this run for popup type 2; the set is static, so it lasts until the app
	/// restarts.
	/// </summary>
	private static HashSet<string> NoticeShowState = new HashSet<string>();

	private bool m_Dirty;

	public static GameMessages.GameAsyncCallback TryPopup(UIPopup prefab, GameMessages.GraphicNoticeInfo info)
	{
		if (!CanPopupNotice(info.guid, info.popupType, info.noticeVersion))
		{
			return null;
		}
		GameMessages.GameAsyncCallback cb = new GameMessages.GameAsyncCallback();
		NoticeUI ui = InstantiateNoticeUI(prefab, cb);
		ui.SetGraphicNoticeInfo(info);
		return cb;
	}

	public static GameMessages.GameAsyncCallback TryPopup(UIPopup prefab, int type, int version, int tabCount)
	{
		// With no tabs nothing pops up; all legacy notices share the guid "Legacy" for the show
		// check.
		if (tabCount > 0)
		{
			if (!CanPopupNotice("Legacy", type, version))
			{
				return null;
			}
		}
		else
		{
			return null;
		}
		GameMessages.GameAsyncCallback cb = new GameMessages.GameAsyncCallback();
		NoticeUI ui = InstantiateNoticeUI(prefab, cb);
		return cb;
	}

	private static NoticeUI InstantiateNoticeUI(UIPopup prefab, GameMessages.GameAsyncCallback cb)
	{
		UILobby.Current.Popup(prefab);
		// Relies on Popup having made the new instance the current popup.
		NoticeUI ui = UILobby.Current.CurrentPopup().GetComponent<NoticeUI>();
		ui.SetAsyncCallback(cb);
		return ui;
	}

	/// <summary>
	/// Checking also records the show, so a true result uses up the chance. Type 0 pops once per
	/// new version for each role and guid, and a version of 0 equals the stored default, so it
	/// never pops on a fresh install. Type 1 pops once per day per version: a stamp of the short
	/// date plus "-2" blocks further pops until the date or version changes. Type 2 pops once per
	/// run, and any other type never pops.
	/// </summary>
	private static bool CanPopupNotice(string guid, int type, int version)
	{
		bool flag = false;
		switch (type)
		{
		case 0:
		{
			string key = LocalPlayerDatabase.LoginInfo.roleID + "NoticeVersion_" + guid;
			flag = version != PlayerPrefs.GetInt(key, 0);
			if (flag)
			{
				PlayerPrefs.SetInt(key, version);
				PlayerPrefs.Save();
			}
			return flag;
		}
		case 1:
		{
			string key = LocalPlayerDatabase.LoginInfo.roleID + "NoticeDailyTimeStamp_" + guid;
			string nowStamp = UtcTimeStamp.NowDateTime.ToShortDateString() + "-" + version;
			flag = nowStamp != PlayerPrefs.GetString(key, string.Empty);
			if (flag)
			{
				PlayerPrefs.SetString(key, nowStamp);
				PlayerPrefs.Save();
			}
			return flag;
		}
		case 2:
			if (!NoticeShowState.Contains(guid))
			{
				NoticeShowState.Add(guid);
				flag = true;
			}
			return flag;
		default:
			return false;
		}
	}

	private void Start()
	{
		m_Dirty = true;
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			m_Dirty = false;
		}
	}

	private void UpdateContent()
	{
		switch (m_Type)
		{
		case NoticeType.Legacy:
			m_Content.GetComponentInChildren<Text>().text = LocalPlayerDatabase.NoticeInfo.notice;
			if (!string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.title))
			{
				m_Title.text = LocalPlayerDatabase.NoticeInfo.title;
			}
			break;
		case NoticeType.GraphicNotice:
			m_Content.GetComponentInChildren<RemoteTexture>().SetTexture(m_GraphicNoticeInfo.imageURL);
			if (!string.IsNullOrEmpty(m_GraphicNoticeInfo.title))
			{
				m_Title.text = m_GraphicNoticeInfo.title;
			}
			break;
		case NoticeType.Center:
			// The center panel receives InvokeClose so that it can fire the caller's onSuccess
			// itself.
			GetComponent<NoticeCenterPanel>().SetInvoke(InvokeClose);
			break;
		}
	}

	public override void OnExitUI()
	{
	}

	public void OnClose()
	{
		GetComponent<UIPopup>().GoBack();
		InvokeClose();
	}

	private void SetAsyncCallback(GameMessages.GameAsyncCallback cb)
	{
		m_Callback = cb;
	}

	private void SetGraphicNoticeInfo(GameMessages.GraphicNoticeInfo info)
	{
		m_GraphicNoticeInfo = info;
		m_Dirty = true;
	}

	private void InvokeClose()
	{
		if (m_Callback != null && m_Callback.onSuccess != null)
		{
			m_Callback.onSuccess();
		}
	}

	private void InvokeAbort()
	{
		if (m_Callback != null && m_Callback.onFailure != null)
		{
			m_Callback.onFailure();
		}
	}

	public void OnClickOpenModule()
	{
		Debugger.Log(m_GraphicNoticeInfo.openModule);
		GameMessages.OpenModuleType type = m_GraphicNoticeInfo.openModule;
		string url = m_GraphicNoticeInfo.openURL;
		switch (type)
		{
		// A URL closes the dialog and completes the callback before opening the link. A module
		// jump closes the dialog and passes InvokeClose as the jump's callback. NoneType leaves
		// the dialog open and reports nothing.
		case GameMessages.OpenModuleType.Url:
			GetComponent<UIPopup>().GoBack();
			InvokeClose();
			if (!string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
			break;
		default:
			GetComponent<UIPopup>().GoBack();
			JumpModuleManager.Inst.JumpModule(type, InvokeClose, 0);
			break;
		case GameMessages.OpenModuleType.NoneType:
			return;
		}
		Report();
	}

	private void Report()
	{
		LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 8.ToString(), m_GraphicNoticeInfo.guid);
	}

	public enum NoticeType
	{
		Legacy,

		GraphicNotice,

		Center
	}
}
