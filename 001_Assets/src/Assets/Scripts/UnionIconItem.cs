/*
 * Component carrying only a public icon index, which defaults to zero.
 */
using UnityEngine;

public class UnionIconItem : MonoBehaviour {
    public int m_UnionIconIdx = 0;
}
