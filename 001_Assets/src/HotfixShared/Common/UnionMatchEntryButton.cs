/*
 * Holds an Inspector-assigned effect GameObject, which is null-checked when the component is
 * enabled.
 */
using UnityEngine;

public class UnionMatchEntryButton : MonoBehaviour {


    void OnEnable()
    {
        if (m_Effect != null)
        {
        }
    }


    public GameObject m_Effect;


}
