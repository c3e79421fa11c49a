/*
 * Passes a time limit to the single-player scene's ResetTimeLimit on enter, if that scene exists,
 * and then finishes.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class SetInGameTimeLimit : HutongGames.PlayMaker.FsmStateAction {
		public HutongGames.PlayMaker.FsmFloat timeLimit;

		public override void Reset ()
		{
			// The default of -1 is passed straight through to ResetTimeLimit without any check
			// here.
			timeLimit = -1;
		}

		public override void OnEnter ()
		{
			if(InGameSceneSP.Inst != null) {
				InGameSceneSP.Inst.ResetTimeLimit(timeLimit.Value);
			}

			Finish();
		}
	}
}
