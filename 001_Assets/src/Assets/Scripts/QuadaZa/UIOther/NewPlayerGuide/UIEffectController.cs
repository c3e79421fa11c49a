using UnityEngine;

// Keeps a UI object's particle effects drawn above the UI while enabled; effects are not drawn here, so it
// only carries the enabled switch the guide sets.
public class UIEffectController : MonoBehaviour
{
}
