/*
 * Base component for pages and popups: it collects its UIEventListener children at Awake and
 * passes the lobby's enter, exit and come-back notifications on to them, dropping destroyed
 * listeners as it goes.
 */
using UnityEngine;
using System.Collections.Generic;
[AddComponentMenu("")]
public class UILobbyElement : MonoBehaviour {
    public Delegates.VoidCallback OnCloseOnce = null;
    /// <summary>
    /// True shares one instance per template; false gives each open its own instance, which returns
    /// to the pool on close.
    /// </summary>
    public bool m_Reusable = true;

    List<UIEventListener> m_UIEventListeners = new List<UIEventListener>();

    public UILobby Lobby {
        get { return UILobby.Current; }
    }

    void Awake() {
        GetComponentsInChildren(true, m_UIEventListeners);
    }

    /// <summary>
    /// Sends a final exit to the remaining listeners when the element is destroyed.
    /// </summary>
    void OnDestroy() {
        for(int i = 0; i < m_UIEventListeners.Count; ) {
            if(m_UIEventListeners[i] == null) {
                m_UIEventListeners.RemoveAt(i);
            } else {
                m_UIEventListeners[i].OnExitUI();
                ++i;
            }
        }
    }

    public virtual void GoBack() { }

    public void AddUIEventListeners(IEnumerable<UIEventListener> listeners) {
        m_UIEventListeners.AddRange(listeners);
    }

    public void PopUp(UIPopup popup) {
        Lobby.Popup(popup);
    }

    public void GoToPage(UIPage page) {
        Lobby.GoToPage(page);
    }

    public void EnterUI(int param = 0) {
        // The index only advances when no entry was removed, so no listener is skipped.
        for (int i = 0; i < m_UIEventListeners.Count;) {
            if (m_UIEventListeners[i] == null) {
                m_UIEventListeners.RemoveAt(i);
            } else {
                m_UIEventListeners[i].OnEnterUI(param);
                ++i;
            }
        }
    }

    public void ExitUI() {
        for (int i = 0; i < m_UIEventListeners.Count;) {
            if (m_UIEventListeners[i] == null) {
                m_UIEventListeners.RemoveAt(i);
            } else {
                m_UIEventListeners[i].OnExitUI();
                ++i;
            }
        }

        // Cleared after running, so it fires on only one exit.
        if (OnCloseOnce != null) {
            OnCloseOnce();
            OnCloseOnce = null;
        }
    }

    public void ComeBackUI() {
        for (int i = 0; i < m_UIEventListeners.Count;) {
            if (m_UIEventListeners[i] == null) {
                m_UIEventListeners.RemoveAt(i);
            } else {
                m_UIEventListeners[i].OnComeBackUI();
                ++i;
            }
        }
    }
}
