// Stand-in for PlayMaker's PlayMakerFSM component. Its states and transitions are scene data that can't be had here:
// SendEvent is logged; StartAction runs one action (from code or the player) until it finishes.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	readonly List<FsmStateAction> m_Running = new List<FsmStateAction>();
	Fsm m_Fsm;

	/// <summary>
	/// Only logs here; PlayMaker's SendEvent fires the event in the state machine.
	/// </summary>
	public void SendEvent(string eventName)
	{
		Debug.Log("PlayMakerFSM " + name + ": event " + eventName);
	}

	public void StartAction(FsmStateAction action)
	{
		if (m_Fsm == null) m_Fsm = new Fsm(this);
		action.Enter(m_Fsm);
		if (action.Finished)
			action.OnExit();
		else
			m_Running.Add(action);
	}

	void Update()
	{
		foreach (FsmStateAction action in m_Running.ToArray())
		{
			action.OnUpdate();
			if (action.Finished)
			{
				m_Running.Remove(action);
				action.OnExit();
			}
		}
	}
}
