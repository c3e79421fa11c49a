/*
 * A PlayMaker action that asks InGameSceneSP to create an AI slither from a name, an AI level and
 * a starting score, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class CreateAISlitherSP : FsmStateAction
    {
        public FsmString slitherName;
        public FsmInt aiLevel;
        public FsmFloat score;

        public override void Reset()
        {
            slitherName = null;
            aiLevel = 0;
            // A new action starts its AI with a score of 20 unless the designer changes it.
            score = 20;
        }

        public override void OnEnter()
        {
            if (InGameSceneSP.Inst != null)
            {
                InGameSceneSP.Inst.CreateAI(slitherName.Value, aiLevel.Value, score.Value);
            }

            Finish();
        }
    }
}
