/*
 * A PlayMaker action that copies Settings.enableSkipGuide into a bool variable. With everyFrame it
 * keeps copying on each update instead of finishing after the first copy.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions
{
    [ActionCategory("GameActions")]
    public class CanGuideSkip : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmBool store;

        public bool everyFrame;

        public override void Reset()
        {
            store = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            // Settings is read without a null check here, unlike in CanShowSkillGuide.
            store.Value = LocalPlayerDatabase.Settings.enableSkipGuide;

            // Without Finish the action stays active, and PlayMaker keeps calling OnUpdate.
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            store.Value = LocalPlayerDatabase.Settings.enableSkipGuide;
        }
    }
}
