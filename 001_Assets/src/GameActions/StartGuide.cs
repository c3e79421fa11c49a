/*
 * Starts a guide through EnterMainGame using a guide id and player name from FSM variables, and
 * finishes whether or not EnterMainGame exists.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class StartGuide : HutongGames.PlayMaker.FsmStateAction {

		public HutongGames.PlayMaker.FsmInt guideID;
		public HutongGames.PlayMaker.FsmString playerName;
		public override void Reset ()
		{
			guideID = null;
			playerName = null;
		}

		public override void OnEnter ()
		{
			// When EnterMainGame.Inst is null the request is dropped and no event is raised.
			if(EnterMainGame.Inst != null) {
				EnterMainGame.Inst.StartGuide(playerName.Value, guideID.Value);
			}
			Finish();
		}
	}
}
