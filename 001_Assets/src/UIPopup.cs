using UnityEngine;

// A modal element of the UILobby stack: shown over the current page by UILobby.Popup.
public class UIPopup : UILobbyElement {
    public override void GoBack() {
        Lobby.GoBack();
    }
}
