/*
 * Shows a lobby message box, either Yes/No or OK-only, and keeps the state active until the player
 * answers. It then fires the matching FSM event.
 */
using UnityEngine;


namespace GameActions{
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class ShowMessageBox : HutongGames.PlayMaker.FsmStateAction {
		public HutongGames.PlayMaker.FsmString content;
		public HutongGames.PlayMaker.FsmString title;
		public HutongGames.PlayMaker.FsmString ok;
		public HutongGames.PlayMaker.FsmString cancel;

		public HutongGames.PlayMaker.FsmBool showYesNo;

		public HutongGames.PlayMaker.FsmEvent onOK;
		public HutongGames.PlayMaker.FsmEvent onCancel;

		public override void Reset ()
		{
			content = null;
			title = null;
			ok = null;
			cancel = null;
			showYesNo = true;
		}

		public override void OnEnter ()
		{
			// With no current lobby, no box is shown and the action finishes without firing either
			// event.
			if(UILobby.Current != null) {
				if(showYesNo.Value) {
					// The action does not finish here; it stays active until the callback for the
					// player's button runs.
					UILobby.Current.ShowMessageBoxYesNo(content.Value, ok.Value, cancel.Value, title.Value, OnOK, OnCancel);
				} else {
					UILobby.Current.ShowMessageBoxOK(content.Value, ok.Value, title.Value, OnOK);
				}
			} else {
				Finish();
			}
		}

		/// <summary>
		/// The event is sent before Finish, so the FSM receives the chosen transition.
		/// </summary>
		void OnOK() {
			Fsm.Event(onOK);
			Finish();
		}

		void OnCancel() {
			Fsm.Event(onCancel);
			Finish();
		}
	}

}
