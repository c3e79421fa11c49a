/*
 * Handles what happens after the local player dies. Outside witness mode it respawns automatically
 * after a delay. In witness mode it shows a panel with the length, the kill streak and the respawn
 * button area. OnPlayerDead is subscribed in Start and removed in OnDestroy, and it schedules
 * either OnReSpawnClicked or ShowReSpawnPanel. ShowReSpawnPanel resets the start time and the
 * auto-click flag that LateUpdate uses for the button countdown while the button and panel are
 * visible. OnReSpawnClicked sends the respawn command, fires the PlayMaker event and closes the
 * panel; OnRpcKiller sets the killer line shown on it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameReSpawnUI : GameNetBehaviour
{
    public GameObject m_Container;
    public Text m_Length;
    public Text m_Kill;
    public Text m_KillerTips;
    public Text m_WarmTips;
    public Button m_ReSpawnButton;
    public GameObject m_WitnessMode;
    public string m_ReSpawnFormat;
    public float m_CountDownTime = 3.0f;
    public float m_ShowDelayTime = 2.0f;
    private float m_StartTime;
    private Text m_ButtonText;
    private bool m_AutoClicked;
    private CanvasGroup m_Alpha;
    public float m_ShowDuration = 0.5f;
    public string m_FsmReSpawnEventName = "PLAYER RESPAWN";
    public static InGameReSpawnUI Inst;
    void Start()
    {
        Inst = this;
        m_ReSpawnButton.onClick.AddListener(OnReSpawnClicked);
        m_Alpha = m_Container.GetComponent<CanvasGroup>();

        PlayerController.OnPlayerDead += OnPlayerDead;
    }
    void OnDestroy()
    {
        PlayerController.OnPlayerDead -= OnPlayerDead;
    }
    private int m_LastSecs;
    private float ShowReSpawnPanelDelay = 3;
    void LateUpdate()
    {
        // Once the player is alive again or the game has ended, any pending respawn or panel timer
        // is cancelled and the panel is closed.
        if ((PlayerController.Inst != null && !PlayerController.Inst.SlitherBody.Dead) || InGameScene.Inst.IsGameOver)
        {
            CancelInvoke("OnReSpawnClicked");
            CancelInvoke("ShowReSpawnPanel");
            m_Container.SetActive(false);
        }
        if (m_ReSpawnButton.gameObject.activeSelf && m_Container.activeSelf)
        {
            // Seconds left are counted from when the panel was shown, including the show delay,
            // and clamped at 0. With the defaults the total is 3 + 2 = 5, so 1.2 s after showing
            // the button reads ceil(3.8) = 4.
            int secs = Mathf.CeilToInt(Mathf.Max(m_CountDownTime + m_ShowDelayTime - (Time.time - m_StartTime), 0));
            // The text is reformatted only when the whole-second value changes.
            if (m_LastSecs != secs)
            {
                m_ButtonText.text = string.Format(m_ReSpawnFormat, secs);
                m_LastSecs = secs;
            }
            // The auto-click fires once per showing, because m_AutoClicked is reset only in
            // ShowReSpawnPanel.
            if (!m_AutoClicked && secs == 0)
            {
                m_ReSpawnButton.onClick.Invoke();
                m_AutoClicked = true;
            }
        }
    }

    private void OnPlayerDead()
    {
        // In normal mode the button is hidden and the respawn fires on its own after
        // m_ShowDelayTime, 2 s by default.
        if (!GameRuntimeMP.WitnessMode)
        {
            m_ReSpawnButton.gameObject.SetActive(false);
            Invoke("OnReSpawnClicked", m_ShowDelayTime);
        }
        else
        {
            // In witness mode the panel appears after ShowReSpawnPanelDelay, 3 s.
            Invoke("ShowReSpawnPanel", ShowReSpawnPanelDelay);
        }
    }

    private void ShowReSpawnPanel() {
        m_Container.SetActive(true);
        m_Alpha.alpha = 0;
        // When the screen is black, it is faded back and the panel fades in at once. Otherwise the
        // panel's fade-in waits 1 s.
        if (InGameUI.Inst.IsBlack())
        {
            InGameUI.Inst.FadeScreen();
            m_Alpha.DOFade(1.0f, m_ShowDuration);
        }
        else
        {
            m_Alpha.DOFade(1.0f, m_ShowDuration).SetDelay(1f);
        }
        if (PlayerController.Inst != null)
        {
            // The length text is the player's score rounded down.
            m_Length.text = Mathf.FloorToInt(PlayerController.Inst.Slither.Score).ToString();
            m_Kill.text = PlayerController.Inst.Slither.ContinueKill.ToString();
        }

        m_WitnessMode.SetActive(GameRuntimeMP.WitnessMode);
        // This reads back the flag set on the line above, so the button is shown only when the
        // witness object is off.
        m_ReSpawnButton.gameObject.SetActive(!m_WitnessMode.activeSelf);
        // The button text is cached here, and the countdown in LateUpdate writes to it.
        m_ButtonText = m_ReSpawnButton.GetComponentInChildren<Text>();
        m_StartTime = Time.time;
        m_AutoClicked = false;
    }


    void OnReSpawnClicked()
    {
        // The respawn command is sent only when a login exists. The FSM event and the panel close
        // happen either way.
        if (GameRuntimeMP.GameLogin != null)
        {
            GameNetManager.Inst.Send(new GameMessages.CmdReSpawn { });
        }
        PlayMakerFSM FSM = InGameScene.Inst.GetComponent<PlayMakerFSM>();
        if (FSM != null)
        {
            FSM.SendEvent(m_FsmReSpawnEventName);
        }
        m_Container.SetActive(false);
    }

    public override void OnRpcKiller(GameMessages.RpcKiller msg)
    {
        uint killerID = msg.killer;
        if (killerID == 0) /**Boundary*/
        {
            m_KillerTips.text = Localization.HitBoundTip;
        }
        else
        {
            Slither killer = InGameScene.Inst.FindSlither(killerID);

            if (killer != null)
            {
                m_KillerTips.text = string.Format(Localization.HitSomeOneTip, killer.name);
            }
            else
            {
                // If the killer cannot be found in the scene, the tip is left blank.
                m_KillerTips.text = string.Empty;
            }
        }
    }
}
