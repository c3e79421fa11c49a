/*
 * A PlayMaker action that fills a game-object variable with an object carrying the given tag. It
 * first tries Unity's global tag search and then walks the lobby UI hierarchy, which also reaches
 * inactive children.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameActions
{
    [ActionCategory("GameActions")]
    public class FindWithTagInUI : FsmStateAction
    {
        [UIHint(UIHint.Tag)]
        public FsmString withTag;
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmGameObject store;

        public override void Reset()
        {
            withTag = null;
            store = null;
        }

        public override void OnEnter()
        {
            // For "Untagged" the variable is left exactly as it was, without being cleared.
            if (withTag.Value != "Untagged")
            {
                // FindGameObjectWithTag returns only active objects, which is why the hierarchy
                // walk follows.
                store.Value = GameObject.FindGameObjectWithTag(withTag.Value);

                if (store.Value == null && UILobby.Current != null)
                {
                    Transform transform = RecursiveFindWithTag(UILobby.Current.transform, withTag.Value);
                    if (transform != null)
                    {
                        store.Value = transform.gameObject;
                    }
                }
            }

            Finish();
        }

        /// <summary>
        /// A depth-first search that checks the node before its children in child order and returns
        /// the first match, or null.
        /// </summary>
        private Transform RecursiveFindWithTag(Transform t, string tag)
        {
            if (t.tag.Equals(tag)) {
                return t;
            }

            int childCount = t.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                Transform child = t.GetChild(i);

                Transform result = RecursiveFindWithTag(child, tag);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }
    }
}
