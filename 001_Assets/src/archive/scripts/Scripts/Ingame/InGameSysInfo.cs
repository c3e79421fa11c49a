/*
 * Shows system info messages. OnRpcSysInfoWords sends type 5 straight to a lobby tip and queues
 * all other types, and Update takes one at a time while flag is clear. For type 0, ResetContent
 * fills the popup with table text formatted with the message parameters, or with the raw id if
 * there is no table entry. It sets an icon for ids 32 and 33, and Show then scales the popup down
 * and fades it out, clearing flag once the fade ends. Other types leave the popup alone and clear
 * flag after two seconds. Every dequeued message also goes to InGameSlogans and may play a
 * matching sound.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class InGameSysInfo : GameNetBehaviour
{

	public InGameSlogans m_InGameSlogans;

	public UIStateImage m_MsgIcon;
	public GameObject m_Content;

	[Serializable]
	public class MsgAudioPair
	{
		public int id = 0;
		public AudioItem audio;
	}
	public MsgAudioPair[] m_MsgAudioPairs;


	// Use this for initialization
	void Start()
	{
		m_Content.SetActive(false);
		if(m_MsgIcon != null)
			m_MsgIcon.gameObject.SetActive(false);
		Inst = this;

	}

	/// <summary>
	/// True while a message is showing or waiting out its delay, which stops Update from taking the
	/// next one.
	/// </summary>
	bool flag = false;

	// Update is called once per frame
	void Update()
	{
		if (m_Msgs.Count > 0 && !flag)
		{
			flag = true;
			GameMessages.RpcSysInfoWords msg = m_Msgs.Dequeue();

			Show(msg, m_Content);

		}
	}

	private void ResetContent(GameMessages.RpcSysInfoWords msg)
	{
		if (msg.type == 0)
		{
			m_Content.SetActive(true);
			// It starts at 1.5 scale for Show to tween down to 1, and a zero-length fade makes it
			// fully opaque at once.
			m_Content.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			m_Content.transform.GetComponent<CanvasGroup>().DOFade(1.0f, 0);

			string infoStr = string.Empty;

			if (LocalResources.BulletScreenTable.Get(msg.wordID) != null)
			{
				// A null parameter list is replaced by an empty array before it is passed to
				// string.Format.
				string[] paramlist = msg.paramList == null ? m_EmptyParamList : msg.paramList;
				infoStr = string.Format(LocalResources.BulletScreenTable.Get(msg.wordID).ContentOther, paramlist);
			}
			else
			{
				infoStr = msg.wordID.ToString();
			}

			m_Content.GetComponentInChildren<Text>().text = infoStr;

			if (m_MsgIcon != null)
			{
				if (msg.wordID == 32)
				{
					var nameInfo = InGameSceneMP.Inst.GetNameInfo(msg.playerID);
					if (nameInfo != null)
						m_MsgIcon.State = nameInfo.teamOrderID - 1;
				}
				else if (msg.wordID == 33)
				{
					// A playerID of 1 selects icon state 3.
					m_MsgIcon.State = 3 + (int)msg.playerID - 1;
				}

				m_MsgIcon.gameObject.SetActive(msg.wordID == 32 || msg.wordID == 33);
			}
		}
		else
		{
			StartCoroutine(ClearEff());
		}

		m_InGameSlogans.AddSlogan(msg);

	}

	private IEnumerator ClearEff()
	{
		yield return Yielders.GetWaitForSeconds(2);
		flag = false;
	}

	private void Show(GameMessages.RpcSysInfoWords msg, GameObject content)
	{

		ResetContent(msg);

		if (msg.type == 0)
		{
			// Timing: the popup scales down over 0.3 s, waits 1.8 s, then fades out over 0.3 s, so
			// it lasts about 2.4 s before flag clears.
			content.transform.DOScale(1.0f, 0.3f).OnComplete(delegate ()
			{
				content.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetDelay(1.8f).OnComplete(delegate ()
				{
					if (msg.type == 0)
					{
						this.flag = false;
					}
					content.SetActive(false);
				});
			});
		}

		PlaySound(msg);
	}

	private void PlaySound(GameMessages.RpcSysInfoWords msg)
	{
		for (int flagID = 0; flagID < m_MsgAudioPairs.Length; flagID++)
		{
			if (m_MsgAudioPairs[flagID].id == msg.wordID)
			{
				SoundManager.PlayOnce(m_MsgAudioPairs[flagID].audio);
				break;
			}
		}
	}

	/// <summary>
	/// Builds a message locally and sends it down the same path as one from the server.
	/// </summary>
	public void DoLocalSysInfoWords(int wordID, int type = 0, string[] paramList = null, uint playerID = 0, string name = "")
	{
		GameMessages.RpcSysInfoWords msg = new GameMessages.RpcSysInfoWords();
		msg.wordID = wordID;
		msg.type = type;
		msg.paramList = paramList;
		msg.playerID = playerID;
		msg.name = name;
		OnRpcSysInfoWords(msg);
	}

	string[] m_EmptyParamList = new string[0];

	public static InGameSysInfo Inst;

	Queue<GameMessages.RpcSysInfoWords> m_Msgs = new Queue<GameMessages.RpcSysInfoWords>();

	public override void OnRpcSysInfoWords(GameMessages.RpcSysInfoWords msg)
	{
		// Type 5 skips the queue and the popup and is formatted straight into a lobby tip.
		if (msg.type == 5)
		{
			string[] paramlist = msg.paramList == null ? m_EmptyParamList : msg.paramList;
			UILobby.Current.ShowTips(string.Format(LocalResources.BulletScreenTable.Get(msg.wordID).ContentOther, paramlist));
		}
		else
		{
			m_Msgs.Enqueue(msg);
		}
	}

	/// <summary>
	/// Only searches messages still waiting in the queue, not the one currently on screen.
	/// </summary>
	public bool HasMsgId(int msgID)
	{
		foreach (var msg in m_Msgs)
		{
			if (msg.wordID == msgID)
			{
				return true;
			}
		}
		return false;
	}


	public override void OnFlyBeanDevoured(GameMessages.RpcFlyBeanDevoured msg)
	{
		// Only in single or team mode, and only when the local player's slither eats fly bean type
		// 11, is word 101 queued as a type 0 popup.
		if (!GameRuntimeMP.SingleMode && !GameRuntimeMP.TeamMode) return;
		if (!GameRuntimeMP.WitnessMode && InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID == msg.slitherID)
		{
			FlyBeanConfigInfo flybean = LocalResources.FlyBeanTypeConfigTable.Find(msg.flyBeanType);
			if (flybean != null && flybean.Id == 11)
			{
				GameMessages.RpcSysInfoWords sysInfo = new GameMessages.RpcSysInfoWords();
				sysInfo.type = 0;
				sysInfo.wordID = 101;
				sysInfo.paramList = new string[0];
				OnRpcSysInfoWords(sysInfo);
			}

		}
	}
}
