using UnityEngine;

// An item of a masked scroll list, told when it scrolls into or out of the visible area.
public class UIMaskItem : MonoBehaviour
{
    public virtual void OnVisibleInUIMask() { }

    public virtual void OnInvisibleInUIMask() { }
}
