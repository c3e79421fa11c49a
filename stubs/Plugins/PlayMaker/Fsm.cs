// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine an action runs in, and its events.
namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		readonly PlayMakerFSM m_Owner;

		internal Fsm(PlayMakerFSM owner)
		{
			m_Owner = owner;
		}

		// The transitions an event takes are scene data: the event goes to the component as SendEvent.
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null && m_Owner != null)
				m_Owner.SendEvent(fsmEvent.Name);
		}
	}

	public class FsmEvent
	{
		public string Name;
	}
}
