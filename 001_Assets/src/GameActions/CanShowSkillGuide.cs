/*
 * A PlayMaker action that stores Settings.ShowSkillGuide in a bool variable, once or on every
 * frame when everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions
{
    [ActionCategory("GameActions")]
    public class CanShowSkillGuide : FsmStateAction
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
            // Null settings give false, so the guide stays hidden until the settings exist.
            store.Value = LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.ShowSkillGuide;

            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            store.Value = LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.ShowSkillGuide;
        }
    }
}
