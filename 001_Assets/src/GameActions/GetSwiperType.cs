/*
 * Writes the current swiper input type from GameSettings into an int variable, as the enum's
 * underlying integer, and finishes straight away.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GetSwiperType : HutongGames.PlayMaker.FsmStateAction {
		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		public HutongGames.PlayMaker.FsmInt store;

		public override void OnEnter ()
		{
			store.Value = (int)GameSettings.Inst.SwiperType;

			Finish ();
		}
	}
}
