using UnityEngine;

// Base of the panels and widgets that hear when the UILobbyElement (page or popup) holding them
// is entered, exited or come back to (UILobbyElement.EnterUI/ExitUI/ComeBackUI).
public class UIEventListener : MonoBehaviour {
    public virtual void OnEnterUI(int param = 0) { }

    public virtual void OnExitUI() { }

    public virtual void OnComeBackUI() { }
}
