/*
 * Drives the on-screen active skill buttons. Each InGameActiveSkillItem turns a touch or the 1 key
 * into a CmdSendSkill network message, and InGameActiveSkillSlots owns the items, the cooldown
 * button and a pooled range indicator. Skills with a range above 0.001 show the indicator while
 * held and are sent on release; all other skills are sent on press. After sending, an item stays
 * disabled until the server's RpcActiveSkillsSync refills the slots and re-enables only the first
 * one. That message also starts the cooldown and ends the indicator with an Exit or Blink trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InGameActiveSkillItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image m_Icon;

    SkillInfo m_SkillInfo;
    InGameActiveSkillSlots m_Slots;

    public bool EnableButton { get; set; }

    Color m_NormalColor;
    Color m_PressedColor;

    bool m_Pressing;

    void Awake()
    {
        m_NormalColor = m_Icon.color;
        // The pressed look keeps the icon's colour but at half alpha.
        m_PressedColor = new Color(m_NormalColor.r, m_NormalColor.g, m_NormalColor.b, 0.5f);

        // Static event; OnDestroy unsubscribes, so a destroyed item is not called when the player
        // dies.
        PlayerController.OnPlayerDead += OnPlayerDead;
    }

    void OnDestroy()
    {
        PlayerController.OnPlayerDead -= OnPlayerDead;
    }

    /// <summary>
    /// Death clears the held state and the dimmed colour, so a press cut short by death does not
    /// leave the button pressed.
    /// </summary>
    void OnPlayerDead()
    {
        m_Pressing = false;
        m_Icon.color = m_NormalColor;
    }

    /// <summary>
    /// The skill ID must exist in SkillTable, since the lookup result is dereferenced at once for
    /// its icon.
    /// </summary>
    public void SetInfo(InGameActiveSkillSlots slots, int skillID)
    {
        m_Slots = slots;
        m_Icon.gameObject.SetActive(true);
        m_SkillInfo = LocalResources.SkillTable.Get(skillID);
        m_Icon.sprite = SpriteSource.Inst.FindSprite(m_SkillInfo.Icon);
    }

    public void Clear()
    {
        m_Icon.sprite = null;
        m_Icon.gameObject.SetActive(false);
        m_SkillInfo = null;
    }

    /// <summary>
    /// The button is disabled right after sending; only OnActiveSkillsSync turns it back on, and
    /// only for the first slot.
    /// </summary>
    void SendSkill()
    {
        var msg = new GameMessages.CmdSendSkill();
        msg.skillID = m_SkillInfo.Id;
        GameNetManager.Inst.Send(msg);
        EnableButton = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Ignores the press while one is already held, while disabled or cooling down, without a
        // skill, or when the local body is missing or dead.
        if (m_Pressing || !EnableButton || m_Slots == null || m_Slots.m_CdButton.Counting
            || m_SkillInfo == null || PlayerController.Inst == null || PlayerController.Inst.SlitherBody == null
            || PlayerController.Inst.SlitherBody.Dead)
        {
            return;
        }

        m_Icon.color = m_PressedColor;

        // A range above 0.001 waits for release with the indicator shown; a range at or below that
        // counts as none and fires immediately.
        if (m_SkillInfo.SkillRange > 0.001f)
        {
            m_Pressing = true;
            m_Slots.StartShowSkillRange(m_SkillInfo.SkillRange);
        }
        else
        {
            SendSkill();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The colour is restored before the checks, so it returns to normal even when the release
        // is ignored.
        m_Icon.color = m_NormalColor;

        if (!m_Pressing || !EnableButton || m_Slots == null || (m_SkillInfo == null) ||
            PlayerController.Inst == null || PlayerController.Inst.SlitherBody == null || PlayerController.Inst.SlitherBody.Dead)
        {
            return;
        }

        m_Pressing = false;
        // Only range skills are sent on release; instant ones were already sent in OnPointerDown.
        if (m_SkillInfo != null && m_SkillInfo.SkillRange > 0.001f)
        {
            SendSkill();
            m_Slots.EndShowSkillRange();
        }
    }

    void Update()
    {
        // Key 1 mirrors a touch, passing null event data that neither handler reads; every item
        // polls the key, but only an enabled item gets past the guards.
        if (Input.GetKeyDown(KeyCode.Alpha1)
            || Input.GetKeyDown(KeyCode.Keypad1))
        {
            OnPointerDown(null);
        }
        else if(Input.GetKeyUp(KeyCode.Alpha1)
            || Input.GetKeyUp(KeyCode.Keypad1))
        {
            OnPointerUp(null);
        }
    }
}

public class InGameActiveSkillSlots : GameNetBehaviour
{
    public UICdButton m_CdButton;
    public Animator m_SkillRangeEffect;
    public InGameActiveSkillItem[] m_SkillItems;
    public RectTransform m_Container;
    public float m_XOffset;

    public Text m_TotalSkillCountTxt;
    public GameObject m_UseSkillGuide;
    /// <summary>
    /// Preference key stored through LocalPlayerDatabase that records whether the use-skill guide
    /// has been shown.
    /// </summary>
    const string BATTLE_ROYALE_USE_SKILL_KEY = "BATTLE_ROYALE_USE_SKILL_KEY";

    Animator m_SkillRangeEffectInst;
    /// <summary>
    /// Set when the button is released; the next sync consumes it to play the indicator's exit or
    /// blink.
    /// </summary>
    bool m_EndShowSkillRange;

    bool m_ShowedUseSkillTips;
    int m_LastSkillCount = 0;

    protected override void Awake()
    {
        base.Awake();

        // The whole skill bar is turned off in witness mode.
        if (GameRuntimeMP.WitnessMode)
        {
            gameObject.SetActive(false);
        }

        for (int i = 0; i < m_SkillItems.Length; ++i)
        {
            // Only slot 0 starts enabled, and every slot starts empty until the first sync fills
            // it.
            m_SkillItems[i].EnableButton = i == 0;
            m_SkillItems[i].Clear();
        }

        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnHandStatusChanged += UpdateSetting;
        }

        if(LocalPlayerDatabase.PlayerInfo != null)
            m_ShowedUseSkillTips = LocalPlayerDatabase.GetPrefValue(BATTLE_ROYALE_USE_SKILL_KEY);
    }

    void Start()
    {
        if (!GameRuntimeMP.BattleRoyaleMode)
        {
            m_TotalSkillCountTxt.transform.parent.gameObject.SetActive(false);
        }
        UpdateSetting();
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnHandStatusChanged -= UpdateSetting;
        }
    }

    /// <summary>
    /// Keeps the indicator on the head each frame. Once the game is over or the body is missing or
    /// dead, it returns the instance to the pool and clears the reference.
    /// </summary>
    void LateUpdate()
    {
        if (m_SkillRangeEffectInst != null)
        {
            if (InGameScene.Inst != null && !InGameScene.Inst.IsGameOver
                && PlayerController.Inst != null && PlayerController.Inst.SlitherBody != null && !PlayerController.Inst.SlitherBody.Dead)
            {
                m_SkillRangeEffectInst.transform.position = PlayerController.Inst.SlitherBody.m_Head.position;
            }
            else
            {
                PoolSpawner.DeSpawn(m_SkillRangeEffectInst.gameObject);
                m_SkillRangeEffectInst = null;
            }
        }
    }

    public void StartShowSkillRange(float range)
    {
        m_EndShowSkillRange = false;
        // One spawned instance is reused across presses; the pool is asked only when none is held.
        if (m_SkillRangeEffectInst == null)
        {
            m_SkillRangeEffectInst = PoolSpawner.Spawn(m_SkillRangeEffect.gameObject, null).GetComponent<Animator>();
        }
        m_SkillRangeEffectInst.gameObject.SetActive(true);
        // Scale is twice the range on every axis; e.g. range 3 gives scale 6.
        m_SkillRangeEffectInst.transform.localScale = Vector3.one * range * 2f;
        m_SkillRangeEffectInst.transform.position = PlayerController.Inst.SlitherBody.m_Head.position;
    }

    public void EndShowSkillRange()
    {
        m_EndShowSkillRange = true;
    }

    /// <summary>
    /// Slots beyond the received ID count are cleared; e.g. 2 IDs with 3 items fill items 0 and 1
    /// and empty item 2.
    /// </summary>
    public override void OnActiveSkillsSync(GameMessages.RpcActiveSkillsSync msg)
    {
        for (int i = 0; i < m_SkillItems.Length; ++i)
        {
            if (i < msg.skillIDs.Length)
            {
                int skillID = msg.skillIDs[i];

                m_SkillItems[i].SetInfo(this, skillID);
                m_SkillItems[i].EnableButton = i == 0;
            }
            else
            {
                m_SkillItems[i].Clear();
            }
        }

        if (msg.lastSkillSuccess)
        {
            m_CdButton.StartCdTotal(msg.cdMax);            
        }

        // Runs only if the button was released while the indicator is up. Success plays Exit;
        // failure plays Blink, still starts the cooldown and shows the no-enemy tip.
        if (m_EndShowSkillRange && m_SkillRangeEffectInst != null)
        {
            m_SkillRangeEffectInst.SetTrigger(msg.lastSkillSuccess ? "Exit" : "Blink");
            m_EndShowSkillRange = false;
            if (!msg.lastSkillSuccess)
            {
                m_CdButton.StartCdTotal(msg.cdMax);
                UILobby.Current.ShowTips(Localization.NoEnemyNearbyTips);
            }
        }

        if (GameRuntimeMP.BattleRoyaleMode)
        {
            TryShowGuides(msg.skillIDs.Length);
        }
    }

    /// <summary>
    /// Refreshes the count text only when the count changes, and shows the guide once; the flag is
    /// saved, so later sessions skip it too.
    /// </summary>
    void TryShowGuides(int skillCount)
    {
        if (skillCount != m_LastSkillCount)
        {
            m_LastSkillCount = skillCount;
            m_TotalSkillCountTxt.text = skillCount.ToString();
        }

        if (!m_ShowedUseSkillTips && skillCount > 0)
        {
            m_ShowedUseSkillTips = true;
            LocalPlayerDatabase.SetPrefValue(BATTLE_ROYALE_USE_SKILL_KEY, true);
            m_UseSkillGuide.SetActive(true);
        }
    }

    /// <summary>
    /// With HandStatus on, the container is mirrored (scale.x -1) and placed at minus the parent's
    /// width plus m_XOffset. E.g. width 1080 and offset 100 give x = -980; otherwise x is -100.
    /// </summary>
    void UpdateSetting()
    {
        if (!Application.isPlaying)
            return;
        var pos = m_Container.anchoredPosition;
        var scale = m_Container.localScale;
        if (GameSettings.Inst != null && GameSettings.Inst.HandStatus)
        {
            pos.x = -m_Container.parent.GetComponent<RectTransform>().rect.width + m_XOffset;
            scale.x = -1;
        }
        else
        {
            pos.x = -m_XOffset;
            scale.x = 1;
        }

        m_Container.anchoredPosition = pos;
        m_Container.localScale = scale;
    }
}
