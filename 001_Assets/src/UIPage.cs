using UnityEngine;

// A full page of the UILobby stack: UILobby.GoToPage hides the others and shows it.
public class UIPage : UILobbyElement {
    public enum Mode {
        Normal,
        FullScreenWithBackground,
        FullScreenWithDimmer
    }

    public Mode m_Mode;

    public override void GoBack() {
        Lobby.GoBack();
    }
}
