/*
 * Runs once when the state machine reaches its end state. It first fires the in-game scene's
 * end-of-game event, then reports a one-time analytics event for this device, and then finishes.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GameEnd : HutongGames.PlayMaker.FsmStateAction {
		public override void OnEnter ()
		{
			if(InGameScene.Inst != null) {
				InGameScene.Inst.OnGameEnd.Invoke();
			}


            // Both keys are per-device flags, and PlayerPrefs.GetInt returns 0 for a missing key.
            // The event is reported only if neither the "end" flag nor the "skip" flag has been
            // set yet.
            if(PlayerPrefs.GetInt("newGuide_end" + VirtualUniqueDeviceID.ID) <= 0 && PlayerPrefs.GetInt("newGuide_skip" + VirtualUniqueDeviceID.ID) <= 0) {
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 102.ToString(), Application.identifier);

                // Setting the flag to 1 and saving stops the event from being reported again on
                // later runs.
                PlayerPrefs.SetInt("newGuide_end" + VirtualUniqueDeviceID.ID, 1);
                PlayerPrefs.Save();
            }

			Finish ();
		}
	}
}
