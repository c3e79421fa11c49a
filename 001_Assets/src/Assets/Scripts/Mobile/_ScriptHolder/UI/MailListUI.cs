/*
 * Shows the system and private mail lists together as pooled entries and keeps them in step with
 * LocalPlayerDatabase events. Entering subscribes to list changes and deletions and forces a
 * build; leaving unsubscribes and resets the scroll and toggles. Entries are indexed by mail and
 * type ID so that a deletion can find its entry, select a neighbour and destroy it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MailListUI : UIEventListener
{
	public GameObject m_EntryTemplate;
	public UIScrollRect m_ScrollRect;

	private Transform m_Content;
	private UIBlockBatching m_BlockBatching;

	/// <summary>
	/// The key joins the mailID and typeID strings, so mail 12 of type 3 and mail 1 of type 23 both
	/// map to "123" and share one slot.
	/// </summary>
	private Dictionary<string, GameObject> m_Mails = new Dictionary<string, GameObject>();

	private void Awake()
	{
		InitializeComponents();
	}

	private void InitializeComponents()
	{
		m_Content = m_ScrollRect.content;
		m_BlockBatching = m_Content.GetComponent<UIBlockBatching>();
		m_EntryTemplate.gameObject.SetActive(false);
	}

	public override void OnEnterUI(int param = 0)
	{
		LocalPlayerDatabase.OnMailListChanged += UpdateContent;
		LocalPlayerDatabase.OnMailDeleted += DeleteMail;
		// Passing 1 gets past the early return in UpdateContent, so the list rebuilds even when
		// entries already exist.
		UpdateContent(1);
	}

	public override void OnExitUI()
	{
		LocalPlayerDatabase.OnMailListChanged -= UpdateContent;
		LocalPlayerDatabase.OnMailDeleted -= DeleteMail;
		Reset();
	}

	private void Reset()
	{
		m_ScrollRect.verticalNormalizedPosition = 1;
		if (m_BlockBatching != null)
		{
			m_BlockBatching.Clear();
		}
		foreach (var mail in m_Mails.Values)
		{
			if (mail != null)
			{
				mail.GetComponent<Toggle>().isOn = false;
			}
		}
	}

	private void UpdateContent(int newMail)
	{
		if (LocalPlayerDatabase.MailParcel == null)
		{
			return;
		}
		// A zero argument leaves already shown entries untouched; a nonzero value or an empty
		// dictionary rebuilds.
		if (newMail == 0 && m_Mails.Values.Count > 0)
		{
			return;
		}
		var list = new List<GameMessages.MailInfo>();
		list.AddRange(LocalPlayerDatabase.MailParcel.systemParcel.mails);
		list.AddRange(LocalPlayerDatabase.MailParcel.privateParcel.mails);
		// An empty combined list returns without clearing, so earlier entries stay on screen.
		if (list.Count > 0)
		{
			m_Mails.Clear();
			m_BlockBatching.Clear();
			InitializeItems(list);
		}
	}

	private void InitializeItems(List<GameMessages.MailInfo> list)
	{
		if (list != null)
		{
			list.Sort(MyComparer);
			m_BlockBatching.Arrange(list.Count, m_EntryTemplate);
			for (int i = 0; i < list.Count; i++)
			{
				var entry = m_BlockBatching.m_ActiveObjects[i].GetComponent<MailEntry>();
				entry.transform.Find("Elements").gameObject.SetActive(true);
				entry.Initialize(list[i]);
				var key = list[i].mailID.ToString() + list[i].typeID.ToString();
				entry.gameObject.name = key;
				m_Mails[key] = entry.gameObject;
			}
		}
	}

	/// <summary>
	/// Sorts lower status first, then higher mailType, then earlier expireTime, then later
	/// sendTime; a null mail sorts before any other mail.
	/// </summary>
	private int MyComparer(GameMessages.MailInfo left, GameMessages.MailInfo right)
	{
		if (left == null && right == null)
		{
			return 0;
		}
		else if (left == null)
		{
			return -1;
		}
		else if (right == null)
		{
			return 1;
		}
		else if (left.status < right.status) //未读 在前
		{
			return -1;
		}
		else if (left.status > right.status)
		{
			return 1;
		}
		else if (left.mailType < right.mailType) //私人邮件在前
		{
			return 1;
		}
		else if (left.mailType > right.mailType)
		{
			return -1;
		}
		else if (left.expireTime < right.expireTime)
		{
			return -1;
		}
		else if (left.expireTime > right.expireTime)
		{
			return 1;
		}
		else
		{
			return -left.sendTime.CompareTo(right.sendTime);
		}
	}

	private void DeleteMail(uint mailID, int typeID)
	{
		GameObject mail = null;
		var key = mailID.ToString() + typeID.ToString();
		if (m_Mails.TryGetValue(key, out mail))
		{
			// Runs before Destroy so that the sibling indexes still include the entry being
			// deleted.
			OpenAnotherMail(mail.GetComponent<MailEntry>());
			Destroy(mail);
			m_Mails.Remove(key);
		}
	}

	private void OpenAnotherMail(MailEntry curMail)
	{
		int deleteMailIndex = curMail.transform.GetSiblingIndex();
		//删除最后一个之后，需要自动显示前一个，如果已经没有了，显示空view
		int openMailIndex = (deleteMailIndex + 1 >= m_Content.childCount) ? (deleteMailIndex - 1) : (deleteMailIndex + 1);
		// Deleting index 1 of three opens index 2, and deleting index 2 opens index 1; a result of
		// 0 or less opens the content view instead.
		if (openMailIndex > 0)
		{
			var mail = m_Content.GetChild(openMailIndex);
			mail.GetComponent<Toggle>().isOn = true;
		}
		else
		{
			curMail.m_MailContent.OpenMailContentView();
		}
	}
}
