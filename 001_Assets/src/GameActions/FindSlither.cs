/*
 * A PlayMaker action that stores the game object of a slither in a variable, or null when none is
 * found. It picks either the player's slither or one looked up in the scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions {
    [ActionCategory("GameActions")]
    public class FindSlither : FsmStateAction
    {
        public FsmInt slitherId;
        public FsmString slitherName;
        public FsmBool isPlayer;
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmGameObject store;

        public override void Reset()
        {
            slitherId = 0;
            slitherName = null;
            isPlayer = false;
            store = null;
        }

        public override void OnEnter()
        {
            Slither slither = null;
            if (isPlayer.Value)
            {
                if (PlayerController.Inst != null)
                {
                    slither = PlayerController.Inst.Slither;
                }
            }
            else
            {
                if (InGameScene.Inst != null)
                {
                    // The name is tried first, and the id is only a fallback when the name is
                    // empty or matches nothing. The id defaults to 0.
                    if (!string.IsNullOrEmpty(slitherName.Value))
                    {
                        slither = InGameScene.Inst.FindSlither(slitherName.Value);
                    }

                    if (slither == null)
                    {
                        slither = InGameScene.Inst.FindSlither((uint)slitherId.Value);
                    }
                }
            }

            // A failed lookup clears the variable, so a stale object never stays in it.
            store.Value = slither != null ? slither.gameObject : null;

            Finish();
        }
    }
}
