/*
 * Shows the team chat. Typed text goes out as a CmdTeamForward through GameTeamNetManager, and
 * each RpcTeamForward handled in OnTeamForward becomes a TeamplayChatMessageItem appended to the
 * scroll view. Shown items are kept in a FIFO queue capped at m_MessageQueueLength. Items pushed
 * out of that queue, or cleared when the frame is disabled, are deactivated into a pool, and Spawn
 * reuses pooled items before instantiating new ones from the prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public sealed class TeamplayChatFrame : GameTeamNetBehaviour
{
	/// <summary>
	/// Items currently shown, oldest first; its head is the one recycled when the cap is reached.
	/// </summary>
	private Queue<TeamplayChatMessageItem> m_MessageQueue;
	/// <summary>
	/// Deactivated items waiting for reuse; Spawn takes from index 0 and Recycle appends at the
	/// end.
	/// </summary>
	private List<TeamplayChatMessageItem> m_MessageItemPool;

	[SerializeField]
	private TeamplayChatMessageItem m_MessageItemPrefab;
	[SerializeField]
	private UIScrollRect m_DisplayView;
	[SerializeField]
	private InputField m_InputField;
	[SerializeField]
	private Button m_EnterButton;

	[SerializeField, Range(10, 1000)]
	private int m_MessageQueueLength = 100;

	protected override void Awake()
	{
		base.Awake();
		// Both collections are sized up front to the cap, since the queue is never filled past it.
		m_MessageQueue = new Queue<TeamplayChatMessageItem>(m_MessageQueueLength);
		m_MessageItemPool = new List<TeamplayChatMessageItem>(m_MessageQueueLength);
	}

	private void OnEnable() 
	{
		m_EnterButton.onClick.AddListener(OnEnterButtonClick);
	}

	private void OnDisable() 
	{
		m_EnterButton.onClick.RemoveListener(OnEnterButtonClick);
		// Disabling returns every shown message to the pool, so the view starts empty when the
		// frame is opened again.
		RecycleAll();
		m_InputField.text = string.Empty;
	}

	private void Update() 
	{
		// Shows the placeholder only while the field is unfocused and hides it while the field is
		// focused, even if the text is empty.
		if(m_InputField && m_InputField.placeholder)
		{
			if(!m_InputField.placeholder.gameObject.activeSelf && !m_InputField.isFocused)
			{
				m_InputField.placeholder.gameObject.SetActive(true);
			}
			else if(m_InputField.placeholder.gameObject.activeSelf && m_InputField.isFocused)
			{
				m_InputField.placeholder.gameObject.SetActive(false);
			}
		}
	}

	private void OnEnterButtonClick()
	{
		// A missing field or empty text sends nothing and leaves the input as it is.
		if(!m_InputField || string.IsNullOrEmpty(m_InputField.text))
		{
			return;
		}

		SendTeamMessage(m_InputField.text);
		m_InputField.text = string.Empty;
	}

	private TeamplayChatMessageItem Spawn() 
	{
		TeamplayChatMessageItem item = null;

		if(m_MessageItemPool.Count > 0)
		{
			item = m_MessageItemPool[0];
			m_MessageItemPool.RemoveAt(0);
		}
		else
		{
			item = Instantiate(m_MessageItemPrefab);
		}

		item.gameObject.SetActive(true);

		return item;
	}

	private void Recycle(TeamplayChatMessageItem item)
	{
		item.gameObject.SetActive(false);
		m_MessageItemPool.Add(item);
	}
	
	private void RecycleAll()
	{
		// The queue is copied to an array and cleared before recycling, so afterwards the queue is
		// empty and every shown item sits in the pool.
		TeamplayChatMessageItem[] items = new TeamplayChatMessageItem[m_MessageQueue.Count];
		m_MessageQueue.CopyTo(items, 0);
		m_MessageQueue.Clear();

		for(int i = 0; i < items.Length; ++i)
		{
			Recycle(items[i]);
		}
	}

	private void SendTeamMessage(string buff)
	{
		var cmdContext = new GameMessages.CmdTeamForward();
		cmdContext.buff = buff;

		GameTeamNetManager.Inst.Send(cmdContext);
	}

	public override void OnTeamForward(GameMessages.RpcTeamForward msg) 
	{
		// Messages from a role missing from the room's member lookup are dropped with a warning,
		// and no item is spawned for them.
		if (TeamplayRoomContext.instance.memberLookup.ContainsKey(msg.fromRoleID) == false)
		{
            Debug.LogWarningFormat("Received chat msg from role does not exists!roleID={0}", msg.fromRoleID);
            return;
		}
		
		var item = Spawn();
		var info = TeamplayRoomContext.instance.memberLookup[msg.fromRoleID].info;
		item.name = info.name;
		if(item.Create(info.name, msg.buff, msg.fromRoleID, info))
		{
			item.transform.SetParent(m_DisplayView.content, false);
			item.transform.localScale = Vector3.one;
			item.transform.SetAsLastSibling();

			// With the default cap of 100, the 101st message dequeues and recycles the oldest item
			// before the new one is enqueued.
			if(m_MessageQueue.Count >= m_MessageQueueLength)
			{
				var recycleItem = m_MessageQueue.Dequeue();
				Recycle(recycleItem);
			}

			m_MessageQueue.Enqueue(item);

			// With the BottomToTop direction, value 0 is the bottom end, so the view jumps to the
			// newest message.
			m_DisplayView.verticalScrollbar.direction = Scrollbar.Direction.BottomToTop;
			m_DisplayView.verticalScrollbar.value = 0;
		}
		else
		{
			Debugger.LogError("Failed to send chat message");
		}
	}
}
