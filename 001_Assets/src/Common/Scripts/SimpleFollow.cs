/*
 * Each Update, also in the editor, places this object at the target plus m_DistanceOffset and can
 * turn its forward axis back along the offset to face the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleFollow : MonoBehaviour
{ 
    public Transform m_Target;
    public Vector3 m_DistanceOffset;
    public bool m_AdjustRotation;

    void Update()
    {
        if (m_Target != null)
        {
            transform.position = m_Target.position + m_DistanceOffset;
            if (m_AdjustRotation)
            {
                transform.rotation = Quaternion.FromToRotation(Vector3.forward,-m_DistanceOffset.normalized );
            }
        }
    }
}
