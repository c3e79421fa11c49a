/*
 * A PlayMaker action that, when a scene exists, destroys all slithers, all beans or both according
 * to its two flags, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using GameMessages;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class ClearScene : FsmStateAction
    {
        public FsmBool clearSlithers;
        public FsmBool clearBeans;
        public override void Reset()
        {
            // Both flags default to true, so a freshly added action clears everything.
            clearSlithers = true;
            clearBeans = true;
        }

        public override void OnEnter()
        {
            if (InGameScene.Inst != null)
            {
                if (clearSlithers.Value)
                {
                    InGameSceneSP.Inst.DestroyAllSlithers();
                }

                if (clearBeans.Value)
                {
                    InGameSceneSP.Inst.DestroyAllBeans();
                }
            }

            Finish();
        }
    }
}
