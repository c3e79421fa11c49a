/*
 * Shows or hides the lobby tip dialog, then finishes at once. When showing, it passes the message,
 * the offset, the duration, the flip flag and an optional anchor.
 */
using UnityEngine;


namespace GameActions{
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class ShowUITipsDialog : HutongGames.PlayMaker.FsmStateAction {
		public HutongGames.PlayMaker.FsmBool show;
		public HutongGames.PlayMaker.FsmFloat duration;
		public HutongGames.PlayMaker.FsmString message;
        public HutongGames.PlayMaker.FsmVector2 offset;
        public HutongGames.PlayMaker.FsmBool flip;
        public HutongGames.PlayMaker.FsmGameObject anchorTarget;

		public override void Reset ()
		{
			// show defaults to false, so an action left unconfigured hides the dialog.
			show = false;
            flip = false;
            duration = 0;
			message = null;
            offset = new HutongGames.PlayMaker.FsmVector2();
            anchorTarget = null;
		}

		public override void OnEnter ()
		{
            if (UILobby.Current != null)
            {
                if (show.Value)
                {
                    // The anchor stays null if no target is set or the target has no
                    // RectTransform.
                    RectTransform anchorRectTrans = null;
                    if (anchorTarget.Value != null)
                        anchorRectTrans = anchorTarget.Value.GetComponent<RectTransform>();

                    // The second argument is always string.Empty for every tip shown by this
                    // action.
                    UILobby.Current.ShowTipDialog(message.Value, string.Empty, anchorRectTrans, offset.Value, duration.Value, flip.Value);
                }
                else
                {
                    // Hiding does not depend on message, duration or anchor.
                    UILobby.Current.HideTipDialog();
                }
            }
			Finish();
		}
	}

}
