using UnityEngine;

// A tween a UITweenElement plays when the lobby shows (OnActiveUI) or hides (OnDeActiveUI) its object.
public abstract class UITweener : MonoBehaviour
{
    public abstract void OnActiveUI(UITweenElement te);

    public abstract void OnDeActiveUI(UITweenElement te);

    // Jumps to the shown (active) or hidden end.
    public abstract void CompleteUI(bool active);

    public abstract float Duration(bool active);
}
