/*
 * A PlayMaker action that creates the player's slither with the stored initial score, optionally
 * placed in the centre, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class CreatePlayerSlitherSP : FsmStateAction
    {
        public FsmBool firstInCenter;

        public override void Reset()
        {
            firstInCenter = false;
        }

        public override void OnEnter()
        {
            if (InGameSceneSP.Inst != null)
            {
                InGameSceneSP.Inst.CreatePlayer(LocalPlayerDatabase.ServerParamsInitialScore, firstInCenter.Value);
                // After the player is created, the stored score is overwritten with the scene's
                // server-param value, so later creations use that value.
                LocalPlayerDatabase.ServerParamsInitialScore = InGameSceneSP.Inst.Settings.m_ServerParams.initialScore;
            }

            Finish();
        }
    }
}
