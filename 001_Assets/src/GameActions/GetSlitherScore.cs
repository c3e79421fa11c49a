/*
 * Copies a Slither component's Score into a float variable. It does this once on enter, and also
 * on every update unless everyFrame is off.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GetSlitherScore : HutongGames.PlayMaker.FsmStateAction {
		[HutongGames.PlayMaker.RequiredField]
		public HutongGames.PlayMaker.FsmGameObject slither;

		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		public HutongGames.PlayMaker.FsmFloat store;

		public bool everyFrame;

		/// <summary>
		/// Looked up once in OnEnter. A change to the slither variable afterwards is not picked up
		/// until the state is entered again.
		/// </summary>
		Slither m_Slither;

		public override void Reset ()
		{
			slither = null;
			store = null;
			everyFrame = true;
		}

		public override void OnEnter ()
		{
			if(slither.Value != null) {
				m_Slither = slither.Value.GetComponent<Slither>();
			}

			DoGetScore();

			if(!everyFrame)
				Finish();
		}

		public override void OnUpdate ()
		{
			DoGetScore();
		}

		/// <summary>
		/// If the GameObject had no Slither component, or was null on enter, store keeps its
		/// previous value.
		/// </summary>
		void DoGetScore() {
			if(m_Slither != null) {
				store.Value = m_Slither.Score;
			}
		}
	}
}
