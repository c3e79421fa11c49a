// Stand-in for PlayMaker (HutongGames.PlayMaker): the base of the game's state actions. The state machines themselves
// are scene data that can't be had here; PlayMakerFSM.StartAction runs one action (OnEnter, then OnUpdate each frame
// until it calls Finish, then OnExit).
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }

		internal bool Finished { get; private set; }

		public virtual void Reset() { }

		public virtual void OnEnter() { }

		public virtual void OnUpdate() { }

		public virtual void OnExit() { }

		public void Finish()
		{
			Finished = true;
		}

		internal void Enter(Fsm fsm)
		{
			Fsm = fsm;
			Finished = false;
			OnEnter();
		}
	}
}
