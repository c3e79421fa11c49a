/*
 * A PlayMaker action that, on entering its state, passes the initial bean count, the bean
 * compensation threshold and the AI count to InGameSceneSP.AdjustSceneParams when a scene exists,
 * then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class AdjustSceneParamsSP : FsmStateAction
    {
        public FsmInt initialBeanCount;
        public FsmFloat compensateBeanThreshold;
        public FsmInt aiCount;

        public override void Reset()
        {
            initialBeanCount = 0;
            compensateBeanThreshold = 0;
            aiCount = 0;
        }

        public override void OnEnter()
        {
            if (InGameScene.Inst != null)
            {
                // In the default unchecked context the cast wraps a negative count, so -1 becomes
                // 4294967295.
                InGameSceneSP.Inst.AdjustSceneParams((uint)initialBeanCount.Value, compensateBeanThreshold.Value, aiCount.Value);
            }

            Finish();
        }
    }
}
