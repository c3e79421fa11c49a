/*
 * Runs a single-scene menu system in which pages and popups are shown and hidden under one object,
 * with a stack of snapshots so each navigation can be undone. GoToPage and Popup turn the given
 * element into a runtime instance and push a State recording which pages, popups and home controls
 * are active. They then show the target and call its EnterUI. GoBack, CloseCurrent and GoHome pop
 * those snapshots, restore visibility and send exit and come-back notifications. After each change
 * a shared dimmer and optional backgrounds are updated from the current page or popup, and message
 * boxes, tips and a wait indicator wrap optional child components.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using LightUI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UITweenManager))]
public class UILobby : MonoBehaviour {
    // This class is designed with several key assumptions in mind:
    // - It manages all UI activities with no scene switch.
    // - All UIs are accessed through a hierarchy of UIPages and UIPopups.
    // - UIPages and UIPopups can only be opened from within another UIPage or UIPopup.
    [HideInInspector]
    public static Action OnUIEntered = null;
    [HideInInspector]
    public static Action OnUIExited = null;
    /// <summary>
    /// Hidden while the current page uses FullScreenWithBackground mode and shown otherwise; see
    /// UpdateBackground.
    /// </summary>
    public GameObject[] m_Backgrounds;
    public RectTransform m_Home;
    public RectTransform m_Menu;
    public RectTransform m_ButtonBack;
    /// <summary>
    /// Template for the shared dimmer. InitializeDimmer uses it directly if it already sits under
    /// the popup container, and otherwise clones it there.
    /// </summary>
    public RectTransform m_Dimmer;
    public Transform m_PageContainer;
    public Transform m_PopupContainer;
    public UITipsBox m_TipsBox;
    public UITipsDialog m_TipsDialog;
    public UIMessageBox m_MessageBox;
    public UIWait m_Wait;
    /// <summary>
    /// Filled from the children in Initialize and extended with every runtime instance that
    /// InitializePrefab creates, so snapshots also cover cloned elements.
    /// </summary>
    List<UIPage> m_Pages = new List<UIPage>();
    List<UIPopup> m_Popups = new List<UIPopup>();

    /// <summary>
    /// Dictionary whose Get inserts and returns a fresh V for a missing key. For bool that value is
    /// false, so an element absent from a snapshot is restored as hidden.
    /// </summary>
    private class DictionaryPro<K, V> : Dictionary<K, V> where V : new() {
        public V Get(K k) {
            if (!ContainsKey(k)) {
                this[k] = Activator.CreateInstance<V>();
            }

            return this[k];
        }
    }

    /// <summary>
    /// Snapshot of the visible UI taken just before a navigation, so that popping it undoes that
    /// navigation.
    /// </summary>
    class State {
        public DictionaryPro<UIPage, bool> pages = new DictionaryPro<UIPage, bool>();
        public DictionaryPro<UIPopup, bool> popups = new DictionaryPro<UIPopup, bool>();
        public UIPage current_page;
        public UIPopup current_popup;
        public bool home;
        public bool menu;
        public bool back;
    }

    UIPage m_CurrentPage;
    UIPopup m_CurrentPopup;
    /// <summary>
    /// The top holds the most recent snapshot; an empty stack means the lobby is at home.
    /// </summary>
    Stack<State> m_StateStack = new Stack<State>();

    UITweenManager m_TweenManager = null;

    RectTransform m_DimmerInst;
    UITweenElement m_DimmerTween;
    UIWait m_WaitInst;

    /// <summary>
    /// Maps each template to its idle instances. A reusable element keeps its single instance in
    /// the queue, while a non-reusable one leaves the queue while open and returns through
    /// ReleaseRuntimeInstance.
    /// </summary>
    Dictionary<MonoBehaviour, Queue<MonoBehaviour>> m_Prefab2Instance = new Dictionary<MonoBehaviour, Queue<MonoBehaviour>>();
    /// <summary>
    /// Reverse map from each created instance to its template, used when releasing and when
    /// comparing instances of the same element.
    /// </summary>
    Dictionary<MonoBehaviour, MonoBehaviour> m_Instance2Prefab = new Dictionary<MonoBehaviour, MonoBehaviour>();

    private void Awake() {
        // UILobbyElement.Lobby returns this static Current, so the lobby that woke most recently
        // wins.
        Current = this;
        Initialize();
    }

    /// <summary>
    /// Prefers the tween element's logical flag because a hiding element can still have an active
    /// GameObject while its out-animation plays.
    /// </summary>
    bool GetActive(Component comp) {
        if (null != comp) {
            UITweenElement tweenElement = comp.GetComponent<UITweenElement>();
            if (null != tweenElement) {
                return tweenElement.LogicallyActiveSelf;
            }

            return comp.gameObject.activeSelf;
        }

        return false;
    }

    /// <summary>
    /// Elements with a UITweenElement are animated in or out through the tween manager. Plain ones
    /// only have their GameObject toggled when the state actually changes.
    /// </summary>
    void SetActive(Component comp, bool active) {
        if (null != comp) {
            UITweenElement tweenElement = comp.GetComponent<UITweenElement>();
            if (active) {
                if (null != tweenElement) {
                    tweenElement.ActiveUI(m_TweenManager);
                } else if (!comp.gameObject.activeSelf) {
                    comp.gameObject.SetActive(true);
                }
            } else {
                if (null != tweenElement) {
                    tweenElement.DeActiveUI(m_TweenManager);
                } else if (comp.gameObject.activeSelf) {
                    comp.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Records every known page and popup plus home, menu and back. It must run before any
    /// visibility change so that the snapshot describes the view being left.
    /// </summary>
    void PushState() {
        State newState = new State();
        for (int idx = 0; idx < m_Pages.Count; ++idx) {
            newState.pages[m_Pages[idx]] = GetActive(m_Pages[idx]);
        }

        for (int idx = 0; idx < m_Popups.Count; ++idx) {
            newState.popups[m_Popups[idx]] = GetActive(m_Popups[idx]);
        }

        newState.current_page = m_CurrentPage;
        newState.current_popup = m_CurrentPopup;
        newState.home = GetActive(m_Home);
        newState.menu = GetActive(m_Menu);
        newState.back = GetActive(m_ButtonBack);

        m_StateStack.Push(newState);
    }

    void PopState() {
        if (m_StateStack.Count > 0) {
            // Cleared first so that a recorded current element that is no longer in the lists
            // leaves the field null instead of holding a stale reference.
            m_CurrentPage = null;
            m_CurrentPopup = null;

            State topState = m_StateStack.Pop();
            for (int idx = 0; idx < m_Pages.Count; ++idx) {
                // Get also covers instances created after this snapshot was taken, and hides them.
                SetActive(m_Pages[idx], topState.pages.Get(m_Pages[idx]));
                if (m_Pages[idx] ==  topState.current_page) {
                    m_CurrentPage = m_Pages[idx];
                }
            }

            for (int idx = 0; idx < m_Popups.Count; ++idx) {
                SetActive(m_Popups[idx], topState.popups.Get(m_Popups[idx]));
                if (m_Popups[idx] == topState.current_popup) {
                    m_CurrentPopup = m_Popups[idx];
                }
            }

            SetActive(m_Home, topState.home);
            SetActive(m_Menu, topState.menu);
            SetActive(m_ButtonBack, topState.back);
        }

        // Go home if there's no state to return
        if (m_StateStack.Count == 0) {
            GoHome();
        }

        // Runs even when nothing was popped, so the dimmer always matches the current element.
        UpdateDimmer();
    }

    /// <summary>
    /// Needs m_PopupContainer set; Initialize only calls it while the application is playing, since
    /// it may instantiate.
    /// </summary>
    void InitializeDimmer() {
        if (null != m_Dimmer) {
            if (m_Dimmer.transform.parent == m_PopupContainer) {
                m_DimmerInst = m_Dimmer;
            } else {
                m_DimmerInst = GameObject.Instantiate(m_Dimmer, m_PopupContainer, false) as RectTransform;
            }
            m_DimmerTween = m_DimmerInst.GetComponent<UITweenElement>();
        }
    }

    void UpdateDimmer() {
        if (null != m_DimmerInst) {
            // A popup takes priority over a dimmed page. The dimmer moves into the popup container
            // and takes the popup's former sibling slot, then the popup is sent to the end so it
            // draws above the dimmer. Example: children [A, P, D] become [A, D, P].
            if (null != m_CurrentPopup) {
                SetDimmerTweenDelay(m_CurrentPopup.GetComponent<UITweenElement>());
                SetDimmerButtonInteractable(true);
                SetActive(m_DimmerInst, true);
                m_DimmerInst.transform.SetParent(m_PopupContainer, true);
                m_DimmerInst.transform.SetSiblingIndex(Mathf.Max(m_CurrentPopup.transform.GetSiblingIndex(), 0));
                SiblingOrder.SetAsLastSibling(m_CurrentPopup.transform);
            } else if (null != m_CurrentPage && m_CurrentPage.m_Mode == UIPage.Mode.FullScreenWithDimmer) {
                SetDimmerTweenDelay(m_CurrentPage.GetComponent<UITweenElement>());
                SetDimmerButtonInteractable(true);
                SetActive(m_DimmerInst, true);
                m_DimmerInst.transform.SetParent(m_PageContainer, true);
                m_DimmerInst.transform.SetSiblingIndex(Mathf.Max(m_CurrentPage.transform.GetSiblingIndex(), 0));
                SiblingOrder.SetAsLastSibling(m_CurrentPage.transform);
            } else {
                SetActive(m_DimmerInst, false);
            }
        }
    }

    // When dimmer is active, use current tween's param
    // When dimmer is inactive, animation not played, reset to instant
    void SetDimmerTweenDelay(UITweenElement currentTween) {
        // The delay is only changed while the dimmer GameObject is still inactive, that is, just
        // before it is shown. It is copied from the element's tween so both animate together, or
        // zeroed if the element has no tween.
        if (null != m_DimmerTween && !m_DimmerInst.gameObject.activeSelf) {
            if (null != currentTween) {
                m_DimmerTween.m_DelayAnchor = currentTween.m_DelayAnchor;
                m_DimmerTween.m_DelayTime = currentTween.m_DelayTime;
            } else {
                m_DimmerTween.m_DelayAnchor = UITweenElement.TimeAnchor.Now;
                m_DimmerTween.m_DelayTime = 0;
            }
        }
    }

    void UpdateBackground() {
        if (null == m_Backgrounds || m_Backgrounds.Length == 0) {
            return;
        }
        // A FullScreenWithBackground page supplies its own backdrop, so the shared backgrounds are
        // hidden. With no page, or with any other mode, they are shown.
        if (null != m_CurrentPage && m_CurrentPage.m_Mode == UIPage.Mode.FullScreenWithBackground) {
            for (int i = 0; i < m_Backgrounds.Length; ++i) {
                if (null != m_Backgrounds[i]) {
                    m_Backgrounds[i].SetActive(false);
                }
            }
        } else {
            for (int i = 0; i < m_Backgrounds.Length; ++i) {
                if (null != m_Backgrounds[i]) {
                    m_Backgrounds[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// OnDimmerClicked turns this off so a burst of clicks triggers only one back step.
    /// UpdateDimmer turns it back on whenever it shows the dimmer.
    /// </summary>
    void SetDimmerButtonInteractable(bool interactable) {
        if (null != m_DimmerInst) {
            Button btnDimmer = m_DimmerInst.GetComponent<Button>();
            if (null != btnDimmer) {
                btnDimmer.interactable = interactable;
            }
        }
    }

    void SetAllPagesAndPopups(bool active) {
        for(int i = 0; i < m_Pages.Count; ++i) {
            SetActive(m_Pages[i], active);
        }
        for (int i = 0; i < m_Popups.Count; ++i) {
            SetActive(m_Popups[i], active);
        }
    }

    /// <summary>
    /// Clones the template under parent while the template is temporarily inactive, so the clone
    /// starts inactive and only becomes active through SetActive. The template's own active flag is
    /// restored afterwards, and the caller must already have created the template's queue.
    /// </summary>
    void InitializePrefab<T>(T prefab, List<T> list, Transform parent) where T: MonoBehaviour {
        bool pageActive = prefab.gameObject.activeSelf;
        prefab.gameObject.SetActive(false);
        T instance = GameObject.Instantiate(prefab, parent, false) as T;
        m_Prefab2Instance[prefab].Enqueue(instance);
        m_Instance2Prefab[instance] = prefab;
        list.Add(instance);
        prefab.gameObject.SetActive(pageActive);
    }

    /// <summary>
    /// Destroys only the instances currently sitting in a queue, then forgets both mappings.
    /// </summary>
    void ClearPrefabInstances() {
        foreach (KeyValuePair<MonoBehaviour, Queue<MonoBehaviour>> pair in m_Prefab2Instance) {
            if (null != pair.Value) {
                while (pair.Value.Count > 0) {
                    GameObject.DestroyImmediate(pair.Value.Dequeue().gameObject);
                }
            }
        }

        m_Prefab2Instance.Clear();
        m_Instance2Prefab.Clear();
    }

    /// <summary>
    /// Treats v as a template: the first request clones it into parent and list. Reusable elements
    /// always get that same instance back via Peek. Non-reusable ones take an instance out of the
    /// queue, so a second open before a release clones again. Example: opening non-reusable popup P
    /// twice yields I1 and I2, and after I1 is released the next open gets I1. Returns null for
    /// null.
    /// </summary>
    T GetRuntimeInstanceOf<T>(T v, List<T> list, Transform parent) where T: UILobbyElement {
        if (v == null) {
            return null;
        }

        if (!m_Prefab2Instance.ContainsKey(v)) {
            m_Prefab2Instance[v] = new Queue<MonoBehaviour>();
        }

        var queue = m_Prefab2Instance[v];
        if (queue.Count == 0) {
            InitializePrefab(v, list, parent);
        }

        if (v.m_Reusable) {
            // One prefab, one instance for reusable elements
            return queue.Peek() as T;
        } else {
            // One instance per enter/exit for different elements
            // This ensures non-reusable page will not be overwritten
            return queue.Dequeue() as T;
        }
    }

    /// <summary>
    /// Returns a non-reusable instance to its template's queue so a later open can reuse it.
    /// Reusable instances never left the queue, and elements this lobby did not create are ignored.
    /// </summary>
    void ReleaseRuntimeInstance(UILobbyElement v) {
        if (null == v) {
            return;
        }

        if (!v.m_Reusable && m_Instance2Prefab.ContainsKey(v)) {
            var prefab = m_Instance2Prefab[v];
            var queue = m_Prefab2Instance[prefab];
            queue.Enqueue(v);
        }
    }

    /// <summary>
    /// The static hooks fire after the element's own notification, for every enter or exit routed
    /// through here.
    /// </summary>
    void NotifyEnterOrExitUI<T>(T t, bool enter, int enterParam = 0) where T: UILobbyElement {
        if (null != t) {
            if (enter) {
                t.EnterUI(enterParam);

                if (OnUIEntered != null) {
                    OnUIEntered();
                }        
            } else {
                t.ExitUI();

                if (OnUIExited != null) {
                    OnUIExited();
                }
            }
        }
    }

    void NotifyComeBackUI<T>(T t) where T: UILobbyElement {
        if (null != t) {
            t.ComeBackUI();
        }
    }

    /// <summary>
    /// CloseCurrent uses this to find an earlier appearance of the current element, even when that
    /// appearance was a different instance of the same template.
    /// </summary>
    bool IsInstanceOfSamePageOrPopup(MonoBehaviour lhs, MonoBehaviour rhs) {
        if (null == lhs || null == rhs) {
            return false;
        }

        MonoBehaviour lhsPrefab;
        m_Instance2Prefab.TryGetValue(lhs, out lhsPrefab);
        MonoBehaviour rhsPrefab;
        m_Instance2Prefab.TryGetValue(rhs, out rhsPrefab);

        if (null == lhsPrefab || null == rhsPrefab) {
            // If not both pages or popups are runtime instances,
            // check if they're the same instance
            return lhs == rhs;
        } else {
            // If both pages or popups are runtime instances,
            // check if their instance sources are the same
            return lhsPrefab == rhsPrefab;
        }
    }

    /// <summary>
    /// Tweening is disabled for the whole call so any move to home applies instantly, and the push
    /// and pop must stay paired. Children are scanned only on the first call or when force is set,
    /// and clearing the pools discards the queued instances.
    /// </summary>
    public void Initialize(bool force = false) {
        m_TweenManager = GetComponent<UITweenManager>();
        m_TweenManager.PushDisableTweening(true);

        if (!m_Initialized || force) {
            // Includes inactive children and replaces the list contents.
            GetComponentsInChildren(true, m_Pages);
            GetComponentsInChildren(true, m_Popups);

            ClearPrefabInstances();

            if (Application.isPlaying) {
                InitializeDimmer();
            }
            
            m_Initialized = true;
        }

        // If no current page, open home
        if (m_StateStack.Count == 0 && null == m_CurrentPopup) {
            GoHome();
        }

        m_TweenManager.PopDisableTweening();
    }

    /// <summary>
    /// Single-argument overloads that pass 0 as the enter parameter.
    /// </summary>
    public void GoToPage(UIPage page) {
        GoToPage(page, 0);
    }

    public void Popup(UIPopup popup) {
        Popup(popup, 0);
    }

    /// <summary>
    /// Replaces the whole view with one page. After the snapshot it hides home, menu and every page
    /// and popup, shows the back button and the target, then calls EnterUI with defaultParam.
    /// Reopening the current page with no popup open does nothing, and a null page goes home.
    /// </summary>
    public void GoToPage(UIPage page, int defaultParam = 0) {
        page = GetRuntimeInstanceOf(page, m_Pages, m_PageContainer);
        if (m_CurrentPage == page && null == m_CurrentPopup) {
            return;
        }
        if (null == page) {
            GoHome();
            return;
        }

        PushState();
        
        SetActive(m_Home, false);
        SetActive(m_Menu, false);
        SetActive(m_ButtonBack, true);

        SetAllPagesAndPopups(false);

        m_CurrentPopup = null;
        SetActive(page, true);
        m_CurrentPage = page;

        NotifyEnterOrExitUI(page, true, defaultParam);

        UpdateDimmer();
        UpdateBackground();
    }

    /// <summary>
    /// Opens a popup on top of the current view without hiding anything else, so GoBack can reveal
    /// what lies underneath. Does nothing for null or for the popup that is already current.
    /// </summary>
    public void Popup(UIPopup popup, int defaultParam = 0) {
        popup = GetRuntimeInstanceOf(popup, m_Popups, m_PopupContainer);
        if (m_CurrentPopup == popup || null == popup) {
            return;
        }

        PushState();

        SetActive(popup, true);
        SiblingOrder.SetAsLastSibling(popup.transform);
        m_CurrentPopup = popup;

        NotifyEnterOrExitUI(popup, true, defaultParam);

        UpdateDimmer();
    }

    /// <summary>
    /// Undoes the last navigation. The current popup and page are read before PopState because
    /// PopState replaces them. If a popup was open, only it is released and exited; otherwise the
    /// page is. Whatever PopState restores then gets ComeBackUI.
    /// </summary>
    public void GoBack() {
        if (m_StateStack.Count == 0) {
            return;
        }

        var page = m_CurrentPopup;
        var popup = m_CurrentPage;
        PopState();

        if (null != page) {
            // Notify exit for popup (modal)
            ReleaseRuntimeInstance(page);
            NotifyEnterOrExitUI(page, false);            
        } else {
            // Notify exit for page
            ReleaseRuntimeInstance(popup);
            NotifyEnterOrExitUI(popup, false);
        }

        // If current popup or page is not null, come back notified
        if (null != m_CurrentPopup) {
            NotifyComeBackUI(m_CurrentPopup);
        }

        if(null != m_CurrentPage) {
            NotifyComeBackUI(m_CurrentPage);
        }

        UpdateBackground();
    }

    /// <summary>
    /// Releases and exits v only the first time it is seen in done. Callers pre-seed done with
    /// elements that must stay open.
    /// </summary>
    private void ReleaseAndExitOnce(UILobbyElement v, HashSet<UILobbyElement> done) {
        if (null != v && done.Add(v)) {
            ReleaseRuntimeInstance(v);
            NotifyEnterOrExitUI(v, false);
        }
    }

    /// <summary>
    /// Exits the current page and popup and every element recorded as current in any snapshot, each
    /// once, then empties the stack and shows home and menu. Example: after Home, page A, popup P,
    /// the stack holds snapshots with current none and A. A and P each get one ExitUI, and the
    /// duplicate A in the snapshot is skipped.
    /// </summary>
    public void GoHome() {
        var released = new HashSet<UILobbyElement>();
        ReleaseAndExitOnce(m_CurrentPage, released);
        ReleaseAndExitOnce(m_CurrentPopup, released);

        while (m_StateStack.Count > 0) {
            var state = m_StateStack.Pop();
            ReleaseAndExitOnce(state.current_page, released);
            ReleaseAndExitOnce(state.current_popup, released);
        }

        SetAllPagesAndPopups(false);

        m_CurrentPage = null;
        m_CurrentPopup = null;
        SetActive(m_Home, true);
        SetActive(m_Menu, true);
        SetActive(m_ButtonBack, false);

        UpdateDimmer();
        UpdateBackground();
    }

    // Close the current UI (page or popup) and go to a previous UI.
    //
    // With the concept of the stack of page/popup, we'll play a tween animation whenever
    // we switch to another page/popup. Similarly, when we want to go to a previous page/popup,
    // we'll look up the stack to find a previous page/poup, which is a bit against user's intention.
    //
    // To make the hierarchy of UI transparent to user, we implement this method. It will make
    // just like the page/popup user wants to close was never existed.
    public void CloseCurrent() {
        // ToArray lists the stack top first, so index 0 is the newest snapshot and the loop below
        // starts from the oldest.
        State[] states = m_StateStack.ToArray();
        int matchIndex = -1;
        // Finds the oldest snapshot in which the current popup, or the current page when no popup
        // is open, was already current.
        for (int i = states.Length - 1; i >= 0; --i) {
            if (m_CurrentPopup != null) {
                if (IsInstanceOfSamePageOrPopup(states[i].current_popup, m_CurrentPopup)) {
                    matchIndex = i;
                    break;
                }
            } else {
                if (IsInstanceOfSamePageOrPopup(states[i].current_page, m_CurrentPage)) {
                    matchIndex = i;
                    break;
                }
            }
        }
        // Snapshots 0 to matchIndex are discarded, and PopState restores matchIndex + 1, the view
        // from just before the element first appeared. Example: Home, A, B, A again (reusable)
        // leaves snapshots top first [B, A, none]. Closing A matches index 1, exits A and B once
        // each, and returns to home.
        if (matchIndex != -1) {
            var released = new HashSet<UILobbyElement>();
            if (matchIndex + 1 < states.Length) {
                // the page/popup PopState shows again stays open
                released.Add(states[matchIndex + 1].current_page);
                released.Add(states[matchIndex + 1].current_popup);
            }
            ReleaseAndExitOnce(null != m_CurrentPopup ? (UILobbyElement)m_CurrentPopup : m_CurrentPage, released);
            for (int i = 0; i <= matchIndex; ++i) {
                var state = states[i];
                ReleaseAndExitOnce(state.current_page, released);
                ReleaseAndExitOnce(state.current_popup, released);
                m_StateStack.Pop();
            }

            PopState();
            UpdateBackground();
        } else {
            GoBack();
        }
    }

    public void ShowTips(string msg) {
        if (null != m_TipsBox && !string.IsNullOrEmpty(msg)) {
            m_TipsBox.Show(msg);
        }
    }

    /// <summary>
    /// A new show cancels any pending auto-hide from an earlier one. With a duration at or below
    /// zero, the dialog stays until HideTipDialog is called. Invoke refers to HideTipDialog by
    /// name, so renaming that method breaks the auto-hide.
    /// </summary>
    public void ShowTipDialog(string msg, string title, RectTransform anchorTarget, Vector2 offset, float duration = 0f, bool flip = false) {
        if (null != m_TipsDialog && !string.IsNullOrEmpty(msg)) {
            m_TipsDialog.Show(msg, title, offset, anchorTarget, flip);
            CancelInvoke("HideTipDialog");
            if (duration > 0f) {
                Invoke("HideTipDialog", duration);
            }
        }
    }

    public void HideTipDialog() {
        if (null != m_TipsDialog) {
            CancelInvoke("HideTipDialog");
            m_TipsDialog.Hide();
        }
    }

    /// <summary>
    /// Without a message box the choice is resolved at once: OnYes runs if given, otherwise OnNo.
    /// </summary>
    public void ShowMessageBoxYesNo(string msg, string yes, string no, string title,
                                    Delegates.VoidCallback OnYes, Delegates.VoidCallback OnNo = null,
                                    bool showCloseButton = true) {
        if (null != m_MessageBox) {
            UIMessageBox.MessageBoxInfo messageBoxInfo = new UIMessageBox.MessageBoxInfo();
            messageBoxInfo.ShowMode = UIMessageBox.Mode.ShowYesNo;
            messageBoxInfo.Message = msg;
            messageBoxInfo.Title = title;
            messageBoxInfo.Yes = yes;
            messageBoxInfo.No = no;
            messageBoxInfo.OnConfirm = OnYes;
            messageBoxInfo.OnCancel = OnNo;
            messageBoxInfo.ShowCloseButton = showCloseButton;
            m_MessageBox.Show(messageBoxInfo);
        } else if (null == m_MessageBox) {
            if (null != OnYes) {
                OnYes();
            } else if (null != OnNo) {
                OnNo();
            }
        }
    }

    /// <summary>
    /// Confirm and cancel both run OnOK. If a message box exists but msg is empty, nothing is shown
    /// and OnOK is not called.
    /// </summary>
    public void ShowMessageBoxOK(string msg, string ok, string title, Delegates.VoidCallback OnOK = null, bool showCloseButton = true) {
        if (null != m_MessageBox && !string.IsNullOrEmpty(msg)) {
            UIMessageBox.MessageBoxInfo messageBoxInfo = new UIMessageBox.MessageBoxInfo();
            messageBoxInfo.ShowMode = UIMessageBox.Mode.ShowOK;
            messageBoxInfo.Message = msg;
            messageBoxInfo.Title = title;
            messageBoxInfo.OK = ok;
            messageBoxInfo.OnConfirm = OnOK;
            messageBoxInfo.OnCancel = OnOK;
            messageBoxInfo.ShowCloseButton = showCloseButton;
            m_MessageBox.Show(messageBoxInfo);
        } else if (null == m_MessageBox) {
            if (null != OnOK) {
                OnOK();
            }
        }
    }

    /// <summary>
    /// The wait indicator is cloned into the popup container on first use and reused afterwards.
    /// </summary>
    public void ShowWait(bool immediately = false) {
        if(null == m_WaitInst && null != m_Wait) {
            m_WaitInst = UnityEngine.Object.Instantiate(m_Wait, m_PopupContainer, false) as UIWait;
        }
        if(null != m_WaitInst) {
            m_WaitInst.Show(immediately);
        }
    }

    /// <summary>
    /// Calls GotoPage or Popup, depending on type of UILobbyElement, page or popup, respectively.
    /// Will automatically fetch UIDataBinder and fill it with args, if UIDataBinder is present in hierarchy.
    ///
    /// Example usage:
    ///     UILobbyElement el = Lobby.ShowUI(m_YourDefinedUIPageOrPopup, new CommonDataCollection() { { "id", "some_id" } });
    /// 
    /// </summary>
    /// <param name="ui">The globally acessible page or popup component.</param>
    /// <param name="args">Args to be binded in UIDataBinder later used by DataField, if any DataField exists.</param>
    public UILobbyElement ShowUI(UILobbyElement ui, CommonDataCollection args) {
        UIDataBinder dataBinder = null;
        UILobbyElement result = null;

        // The data binder receives args after GoToPage or Popup has already called EnterUI. The
        // element returned is the runtime instance, not the template passed in.
        if(ui is UIPage) {
            this.GoToPage(ui as UIPage);
            dataBinder = CurrentPage().GetComponent<UIDataBinder>();
            result = CurrentPage();
        } else if(ui is UIPopup) {
            this.Popup(ui as UIPopup);
            dataBinder = CurrentPopup().GetComponent<UIDataBinder>();
            result = CurrentPopup();
        } else if(ui != null) {
            Debug.LogWarningFormat("Unsupported UILobbyElement type '{0}', only UIPage or UIPopup is supported", ui.GetType().Name);
        }

        if(dataBinder != null) {
            dataBinder.Args = args;
        }

        return result;
    }

    public void HideWait() {
        if(null != m_WaitInst) {
            m_WaitInst.Hide();
        }
    }

    /// <summary>
    /// A message box popup is cancelled through its own OnCancel rather than popped directly. Any
    /// other popup, or a dimmed page, goes back one step, and a click with neither does nothing
    /// beyond disabling the button.
    /// </summary>
    public void OnDimmerClicked() {
        SetDimmerButtonInteractable(false);
        if (null != m_DimmerInst) {
            if (null != m_CurrentPopup) {
                UIMessageBox msgBoxPopup = m_CurrentPopup.GetComponent<UIMessageBox>();
                if (null != msgBoxPopup) {
                    msgBoxPopup.OnCancel();
                } else {
                    GoBack();
                }
            } else if (null != m_CurrentPage && m_CurrentPage.m_Mode == UIPage.Mode.FullScreenWithDimmer) {
                GoBack();
            }
        }
    }

    /// <summary>
    /// Returns the page stored in the most recent snapshot, which PopState would make current
    /// again, or null when the stack is empty.
    /// </summary>
    public UIPage GetTopStateCurrentPage() {
        var state = m_StateStack.Count > 0 ? m_StateStack.Peek() : null;
        if (null != state) {
            return state.current_page;
        }

        return null;
    }

    // For just asking if a page is current, use this function instead of eg.
    //   if(page == lobby.CurrentPage()
    // because CurrentPage could be an instance as well.
    public bool IsCurrentPage(UIPage page) {
        if (null == m_CurrentPage) {
            return false;
        }

        // Check if eg. current is instance of sampleStore and
        // page - its prefab 
        if (page.gameObject.scene.name == null && m_Instance2Prefab.ContainsKey(m_CurrentPage)) {
            // A page whose GameObject has no scene name, as with a prefab asset, is compared with
            // the template of the current instance.
            return m_Instance2Prefab[m_CurrentPage] == page;
        }

        return page == m_CurrentPage;
    }

    public bool IsCurrentPopup(UIPopup popup) {
        if (null == m_CurrentPopup) {
            return false;
        }

        // Check if eg. current is instance of sampleStore and
        // page - its prefab 
        if (popup.gameObject.scene.name == null && m_Instance2Prefab.ContainsKey(m_CurrentPopup)) {
            // Same template check as IsCurrentPage, applied to popups.
            return m_Instance2Prefab[m_CurrentPopup] == popup;
        }

        return popup == m_CurrentPopup;
    }

    #region getters
    /// <summary>
    /// Returns the live list, so changes made by callers affect later snapshots.
    /// </summary>
    public List<UIPage> GetPages() {
        return m_Pages;
    }

    public List<UIPopup> GetPopups() {
        return m_Popups;
    }

    public UIPage CurrentPage() {
        return m_CurrentPage;
    }

    public UIPopup CurrentPopup() {
        return m_CurrentPopup;
    }

    public UITweenManager TweenManager {
        get { return m_TweenManager; }
    }

    /// <summary>
    /// True only while home is showing and no popup covers it.
    /// </summary>
    public bool InHome {
        get { return (null == m_CurrentPopup) && (null != m_Home) && m_Home.gameObject.activeSelf; }
    }
    #endregion

    /// <summary>
    /// Lets a later Initialize call skip rescanning unless forced.
    /// </summary>
    bool m_Initialized = false;
    public static UILobby Current = null;
}
