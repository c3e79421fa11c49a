/*
 * Keeps this transform first or last among its siblings. It checks every LateUpdate, or, with
 * m_EveryFrame off, once after each enable, and it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SiblingOrder : MonoBehaviour 
{
    public enum Order
    {
        Frist,
        Last,
    } 
    public SiblingOrder.Order m_Order;
    private bool initialized = false;
    public bool m_EveryFrame = true;

    void OnEnable()
    {
        initialized = false;
    }
	
	void LateUpdate ()
	{
	    if (m_EveryFrame || !initialized)
	    {
	        initialized = true;
            switch (m_Order)
	        {
                case SiblingOrder.Order.Frist:
	                SetAsFirstSibling(transform);
                    break;
                case SiblingOrder.Order.Last:
                    SetAsLastSibling(transform);
	                break;
                default:
	                break;
	        }
	    }
	}

    public static void SetAsLastSibling(Transform t)
    {
        // Objects without a parent are left alone.
        if (t == null || t.parent == null)
        {
            return;
        }

        // Moves it only when it is out of place, so repeated calls do not change the hierarchy.
        if (t.GetSiblingIndex() != t.parent.childCount - 1)
        {
            t.SetAsLastSibling();
        }
    }

    public static void SetAsFirstSibling(Transform t)
    {
        if (t == null)
        {
            return;
        }

        if (t.GetSiblingIndex() != 0)
        {
            t.SetAsFirstSibling();
        }
    }
}
