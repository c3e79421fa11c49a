/*
 * A PlayMaker action that calls InGameScene.BackToLobby when a scene exists and finishes in the
 * same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class BackToLobby : FsmStateAction
    {
        public override void OnEnter()
        {
            if (InGameScene.Inst != null)
            {
                InGameScene.Inst.BackToLobby();
            }

            Finish();
        }
    }
}
