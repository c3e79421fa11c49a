/*
 * Sets the swiper input type in GameSettings from an int and saves the player settings straight
 * away.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class SetSwiperType : HutongGames.PlayMaker.FsmStateAction {
		public HutongGames.PlayMaker.FsmInt swiperType;

		public override void OnEnter ()
		{
			// The int is cast directly to SwiperInputType before it is saved.
			GameSettings.Inst.SwiperType = (SwiperInputType)swiperType.Value;
			GameSettings.Inst.SavePlayerSettings();

			Finish ();
		}
	}
}
