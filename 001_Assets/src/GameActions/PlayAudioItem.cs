/*
 * Plays one AudioItem through SoundManager, either on the narrator path or as a one-shot sound,
 * and finishes at once without waiting for playback.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class PlayAudioItem : HutongGames.PlayMaker.FsmStateAction {
		public AudioItem audioItem;
		public HutongGames.PlayMaker.FsmBool isNarrator;

		public override void Reset ()
		{
			isNarrator = false;
		}

		public override void OnEnter ()
		{
			// isNarrator defaults to false in Reset, so the one-shot path is the default.
			if(isNarrator.Value) {
				SoundManager.PlayNarrator(audioItem);
			} else {
				SoundManager.PlayOnce(audioItem);
			}
			Finish();
		}
	}
}
