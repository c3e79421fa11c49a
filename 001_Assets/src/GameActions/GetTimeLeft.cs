/*
 * Exposes the in-game scene's TimeLeft as a float variable. It reads the value on enter and then
 * on every update until the state exits, unless everyFrame is false.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GetTimeLeft : HutongGames.PlayMaker.FsmStateAction {

		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		public HutongGames.PlayMaker.FsmFloat store;

		public bool everyFrame;

		public override void Reset ()
		{
			store = null;
			everyFrame = true;
		}

		public override void OnEnter ()
		{
			// InGameScene.Inst is used without a null check, so the scene must exist while this
			// action runs.
			store.Value = InGameScene.Inst.TimeLeft;

			if(!everyFrame)
				Finish();
		}

		public override void OnUpdate ()
		{
			store.Value = InGameScene.Inst.TimeLeft;
		}
	}
}
