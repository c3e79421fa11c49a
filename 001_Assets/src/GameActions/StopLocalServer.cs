/*
 * Stops the single-player local server on enter and finishes immediately.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class StopLocalServer : HutongGames.PlayMaker.FsmStateAction {

		public override void Reset ()
		{
		}

		public override void OnEnter ()
		{
			LocalServerSP.Stop();
			Finish();
		}
	}
}
