/*
 * Lobby entry button for the match mode. It switches between a plain image and an animated effect,
 * and shows a countdown before the daily match window opens. Start refreshes the match info and
 * subscribes to player-info changes, and OnDestroy removes that subscription. Each refresh resets
 * the button to its plain look. Its async callback then copies the required level and total
 * attempts from the server and, if the player is high enough, starts polling CheckState every half
 * second. CheckMatch opens the page or popup on m_Prefab, or shows the required level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchButton : MonoBehaviour {
    public GameObject m_EffectBtn;
    public UITimeText m_CountDown;
    public GameObject m_ImageBtn;
    public DynamicPrefab m_Prefab;

    /// <summary>
    /// Defaults used until the server's match info replaces them in the refresh callback.
    /// </summary>
    private int openLevel = 5;
    private int mathNum = 10; 

    bool m_TipsShowed;

    void Start() {
        RefreshMatchInfo();
        LocalPlayerDatabase.OnPlayerInfoChanged += RefreshMatchInfo;
    }
    void OnDestroy() {
        LocalPlayerDatabase.OnPlayerInfoChanged -= RefreshMatchInfo;
    }
    void RefreshMatchInfo() {
        // Unity's overloaded == is true once the object is destroyed, and the static event or the
        // async callback can still reach this method afterwards.
        if (this == null) {
            return;
        }
        m_ImageBtn.SetActive(true);
        m_EffectBtn.SetActive(false);
        m_CountDown.gameObject.SetActive(false);
        LocalPlayerDatabase.RefreshMatchInfo(delegate { 
            if (this == null) {
                return;
            }
            openLevel = LocalPlayerDatabase.MatchInfo.matchLevel;
            mathNum = LocalPlayerDatabase.MatchInfo.matchTimesTotal;
            if (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= openLevel) {
                InvokeCheckState();
            }
            
        });
    }

    void InvokeCheckState() {
        InvokeRepeating("CheckState", 0.5f, 0.5f);
    }

    public void CheckMatch() {
        if (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level < openLevel) {
            UILobby.Current.ShowTips(string.Format(Localization.MatchOpenLevel, openLevel));
            return;
        }
        // A page is checked first, so a prefab with both components opens as a page; with neither,
        // nothing happens.
        if (m_Prefab.gameObject.GetComponent<UIPage>() != null) {
            UILobby.Current.GoToPage(m_Prefab.gameObject.GetComponent<UIPage>());
        } else if (m_Prefab.gameObject.GetComponent<UIPopup>() != null) {
            UILobby.Current.Popup(m_Prefab.gameObject.GetComponent<UIPopup>());
        }
    }

    void CheckState() {
        int now = UtcTimeStamp.Now;
        // Inside the window, bounds inclusive; openHour and closeHour are compared with
        // UtcTimeStamp.Now, so they use the same units.
        if (LocalPlayerDatabase.MatchInfo.openHour <= now && now <= LocalPlayerDatabase.MatchInfo.closeHour) {
            if (m_CountDown.gameObject.activeSelf) {
                m_CountDown.gameObject.SetActive(false);
            }
            // The effect shows only when the player's level is high enough and attempts remain,
            // for example 3 used of 10.
            if ((LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= openLevel) && (LocalPlayerDatabase.MatchInfo.matchTimes < mathNum)) {
                m_EffectBtn.SetActive(true);
                m_ImageBtn.SetActive(false);
            } else {
                m_EffectBtn.SetActive(false);
                m_ImageBtn.SetActive(true);
            } 
        } else {
            // Outside the window: the countdown shows only when opening is in the future and less
            // than 43200 seconds away. Past or far-off openings give a negative or large sec and
            // hide it.
            int sec = LocalPlayerDatabase.MatchInfo.openHour - now;
            if (sec > 0 && sec < 43200) {
                m_CountDown.SetTime(sec);
                if (!m_CountDown.gameObject.activeSelf) {
                    m_CountDown.gameObject.SetActive(true);
                }
            } else if (m_CountDown.gameObject.activeSelf) {
                m_CountDown.gameObject.SetActive(false);
            }
        }
    }
}
