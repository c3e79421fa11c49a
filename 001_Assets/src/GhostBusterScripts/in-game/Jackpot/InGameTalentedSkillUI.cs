/*
 * Shows the local player's talented skills in a row of item slots and pops up timed prompts, all
 * driven by network callbacks. OnTalentedSkillInit rebuilds the static role-to-skill lookup and
 * seeds the ordered display list with the local role's skills that show in battle.
 * OnTalentedSkillSync merges incoming skill states into that list, then redraws each slot by list
 * index and queues an activation prompt when a slot turns Active. OnTalentedSkillSetOff marks the
 * matching slot, spawns a notification and may queue a set-off prompt. Update drains the prompt
 * queue one entry at a time, showing each for m_PromptDuration seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameTalentedSkillUI : GameNetBehaviour {
    /// <summary>
    /// Slot i always displays entry i of m_DisplayedSkillsInfo, so the list order decides which
    /// slot a skill occupies.
    /// </summary>
    [SerializeField] private InGameTalentedSkillItem[] m_Items;
    [SerializeField] private RectTransform m_NotificationPrefab;
    [SerializeField] private RectTransform m_PromptPane;
    [SerializeField] private Text m_PromptTitle;
    [SerializeField] private Text m_PromptLabel;
    [SerializeField] private AudioItem m_ActivatePromptClip;
    /// <summary>
    /// Seconds a prompt stays visible; Update waits for the pending HidePrompt before it shows the
    /// next queued prompt.
    /// </summary>
    [SerializeField] private float m_PromptDuration = 2f;

    /// <summary>
    /// Ordered skills the local player sees; each entry is replaced wholesale by the latest synced
    /// data for that skill ID.
    /// </summary>
    private List<GameMessages.TalentedSkillInfo> m_DisplayedSkillsInfo;
    private Queue<SkillPrompt> m_PromptDisplayQueue;
    /// <summary>
    /// One SkillPrompt per skill ID, kept across OnTalentedSkillInit because nothing here clears
    /// it, so display limits and cooldowns carry over.
    /// </summary>
    private Dictionary<int, SkillPrompt> m_PromptLookup;
    /// <summary>
    /// Set when an activation prompt arrives while nothing is waiting, so a burst of activations
    /// plays the sound once, right before the next prompt is shown.
    /// </summary>
    private bool m_PlayActivateSFX;

    /// <summary>
    /// count is how many times the prompt has been queued; nextDisplayTime is the earliest
    /// realtimeSinceStartup at which it may be queued again.
    /// </summary>
    class SkillPrompt {
        public string title;
        public string text;
        public int count;
        public float nextDisplayTime;
    }

    /// <summary>
    /// Static and shared by every instance: each role ID maps to its distinct, nonzero talented
    /// skill IDs, rebuilt on every init message.
    /// </summary>
    public static Dictionary<uint, List<uint>> TalentedSkillLookup = new Dictionary<uint, List<uint>>();

    protected override void Awake() {
        base.Awake();

        m_PromptDisplayQueue = new Queue<SkillPrompt>();
        m_PromptLookup = new Dictionary<int, SkillPrompt>();
        m_DisplayedSkillsInfo = new List<GameMessages.TalentedSkillInfo>();

        for (int i = 0; i < m_Items.Length; i++) {
            // Slots stay hidden until the first sync fills them.
            m_Items[i].gameObject.SetActive(false);
        }
    }

    void Update() {
        // HidePrompt is pending exactly while a prompt is on screen, so the next prompt appears on
        // the first frame after the current one hides.
        if (m_PromptDisplayQueue.Count > 0 && !IsInvoking("HidePrompt")) {
            if (m_PlayActivateSFX && m_ActivatePromptClip != null) {
                m_PlayActivateSFX = false;
                SoundManager.PlayOnce(m_ActivatePromptClip);
            }

            SkillPrompt prompt = m_PromptDisplayQueue.Dequeue();
            DisplayPrompt(prompt.title, prompt.text);
        }
    }

    void DisplayPrompt(string title, string text) {
        m_PromptTitle.text = title;
        m_PromptLabel.text = text;
        m_PromptPane.gameObject.SetActive(true);

        Invoke("HidePrompt", m_PromptDuration);
    }

    void HidePrompt() {
        m_PromptPane.gameObject.SetActive(false);
    }

    public override void OnTalentedSkillInit(GameMessages.RpcTalentedSkillInit msg) {
        if (!enabled) return;

        for (int i = 0; i < m_Items.Length; i++) {
            m_Items[i].gameObject.SetActive(false);
        }

        TalentedSkillLookup.Clear();
        m_DisplayedSkillsInfo.Clear();
        // roleID and talentedSkillsID are parallel arrays. For roles [A, A, B] and skills [5, 0,
        // 7] the lookup becomes A:[5], B:[7]; a zero skill only makes sure the role has a key.
        for (int i = 0; i < msg.roleID.Length; i++) {
            uint roleId = msg.roleID[i];
            uint talentedSkillId = msg.talentedSkillsID[i];
            if (!TalentedSkillLookup.ContainsKey(roleId)) {
                TalentedSkillLookup.Add(roleId, new List<uint>());
            }

            if (talentedSkillId != 0 && !TalentedSkillLookup[roleId].Contains(talentedSkillId)) {
                TalentedSkillLookup[roleId].Add(talentedSkillId);
            }
        }

        // Only the local role's skills that show in battle, outside witness mode, enter the
        // display list; these entries carry just an ID until a sync supplies state and progress.
        List<uint> playerTalentedSkills = TalentedSkillLookup[LocalPlayerDatabase.LoginInfo.roleID];
        for (int i = 0; i < playerTalentedSkills.Count; i++) {
            SkillInfo skill = LocalResources.SkillTable.Get((int)playerTalentedSkills[i]);
            if (skill.ShowInBattle && !GameRuntimeMP.WitnessMode) {
                int index = m_DisplayedSkillsInfo.FindIndex(x => x.id == playerTalentedSkills[i]);
                if (index < 0) {
                    GameMessages.TalentedSkillInfo info = new GameMessages.TalentedSkillInfo();
                    info.id = playerTalentedSkills[i];
                    m_DisplayedSkillsInfo.Add(info);
                }
            }
        }
    }

    public override void OnTalentedSkillSetOff(GameMessages.RpcTalentedSkillSetOff msg) {
        if (!enabled) return;

        for (int i = 0; i < msg.skillIDs.Length; i++) {
            // The list index doubles as the slot index.
            int index = m_DisplayedSkillsInfo.FindIndex(x => x.id == msg.skillIDs[i]);
            if (index >= 0) {
                m_Items[index].SetOff();
            }

            SkillInfo skill = LocalResources.SkillTable.Get((int)msg.skillIDs[i]);
            // The notification and prompt happen for every set-off skill, whether or not it has a
            // slot.
            if (!string.IsNullOrEmpty(skill.Brief)) {
                DisplayNotification(skill.Brief);
            }

            if (skill.SetOffPromptTimes > 0) {
                QueuePrompt(skill.Id, skill.SkillName, skill.SetOffPrompt, skill.SetOffPromptTimes, skill.SetOffPromptCD);
            }
        }
    }

    /// <summary>
    /// The first request for a skill creates and queues its prompt. Later requests queue the same
    /// object again only while its count is below the limit and the cooldown has passed. With count
    /// 2 and cooldown 5, requests at t=0 and t=6 are queued and those at t=3 and t=20 are dropped.
    /// Activation and set-off requests share one entry per skill, so the first title and text are
    /// kept.
    /// </summary>
    void QueuePrompt(int skillId, string title, string text, int count, int cooldown) {
        SkillPrompt prompt = null;
        if (m_PromptLookup.ContainsKey(skillId)) {
            if (m_PromptLookup[skillId].count < count) {
                if (Time.realtimeSinceStartup >= m_PromptLookup[skillId].nextDisplayTime) {
                    prompt = m_PromptLookup[skillId];
                    prompt.count++;
                    prompt.nextDisplayTime = Time.realtimeSinceStartup + cooldown;
                    m_PromptDisplayQueue.Enqueue(prompt);
                }
            }
        } else {
            prompt = new SkillPrompt();
            prompt.title = title;
            prompt.text = text;
            prompt.count = 0;
            m_PromptLookup.Add(skillId, prompt);
            prompt.count++;
            prompt.nextDisplayTime = Time.realtimeSinceStartup + cooldown;
            m_PromptDisplayQueue.Enqueue(prompt);
        }
    }

    void DisplayNotification(string description) {
        // The clone keeps its local layout under this object (worldPositionStays false). Its root
        // must carry a Text component.
        RectTransform notification = Instantiate(m_NotificationPrefab);
        notification.transform.SetParent(this.transform, false);
        notification.GetComponent<Text>().text = description;
        notification.gameObject.SetActive(true);
    }

    public override void OnTalentedSkillSync(GameMessages.RpcTalentedSkillSync msg) {
        if (!enabled) return;

        // Merge first, so any newly activated skill already has a slot when the slots are redrawn.
        UpdateCache(msg);

        for (int i = 0; i < m_Items.Length; i++) {
            if (i < m_DisplayedSkillsInfo.Count) {
                GameMessages.TalentedSkillInfo info = m_DisplayedSkillsInfo[i];
                SkillInfo skill = LocalResources.SkillTable.Get((int)info.id);

                // Sprite names are the icon name and the quality enum's name, each followed by
                // "_s".
                string suffix = "_s";
                Sprite icon = SpriteSource.Inst.FindSprite(skill.Icon + suffix);
                GameMessages.TalentedSkillQuality quality = (GameMessages.TalentedSkillQuality)skill.Quality;
                Sprite background = SpriteSource.Inst.FindSprite(quality + suffix);
                Sprite description = SpriteSource.Inst.FindSprite(skill.DescIcon);
                string name = skill.SkillName + " [" + skill.Id + "]";
                m_Items[i].Set(name, skill.SkillName, skill.DescInBattle, background, icon, description);
                m_Items[i].progress = info.progressPercent;
                // Comparing against the slot's stored state means a prompt is queued only on the
                // transition into Active, not on every sync that repeats Active.
                if (m_Items[i].state != info.State) {
                    m_Items[i].state = info.State;
                    if (m_Items[i].state == GameMessages.TalentedSkillState.Active) {
                        if (skill.ActivatePromptTimes > 0) {
                            if (m_PromptDisplayQueue.Count == 0) {
                                m_PlayActivateSFX = true;
                            }

                            QueuePrompt(skill.Id, skill.SkillName, skill.ActivatePrompt,
                                        skill.ActivatePromptTimes, skill.ActivatePromptCD);
                        }
                    }
                }

                m_Items[i].gameObject.SetActive(true);
            } else {
                // Slots past the end of the list are hidden.
                m_Items[i].gameObject.SetActive(false);
            }
        }
    }

    public override void OnJackpotGameOverSummary(GameMessages.RpcJackpotGameOverSummary msg) {
        if (!enabled) return;

        // Deactivating the object stops Update, so any prompts still queued are never shown.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Known IDs are overwritten in place. Unknown IDs are appended only if they pass the same
    /// show-in-battle and witness-mode filter used at init, so arrival order fixes their slots.
    /// </summary>
    void UpdateCache(GameMessages.RpcTalentedSkillSync msg) {
        for (int i = 0; i < msg.skills.Length; i++) {
            GameMessages.TalentedSkillInfo skill = msg.skills[i];
            int index = m_DisplayedSkillsInfo.FindIndex(x => x.id == skill.id);
            if (index >= 0) { // Existing one
                m_DisplayedSkillsInfo[index] = skill;
            } else { // Newly activated
                SkillInfo info = LocalResources.SkillTable.Get((int)skill.id);
                if (info.ShowInBattle && !GameRuntimeMP.WitnessMode) {
                    m_DisplayedSkillsInfo.Add(skill);
                }
            }
        }
    }

    /// <summary>
    /// Builds an init message of 16 entries, four roles with four skill slots each; the zero slots
    /// only register the role when passed through OnTalentedSkillInit.
    /// </summary>
    GameMessages.RpcTalentedSkillInit DummyRpcTalentedSkillInit() {
        GameMessages.RpcTalentedSkillInit dummy = new GameMessages.RpcTalentedSkillInit();
        dummy.roleID = new uint[4 * 4];
        dummy.talentedSkillsID = new uint[4 * 4];


        dummy.roleID[0] = 10000048;
        dummy.roleID[1] = 10000048;
        dummy.roleID[2] = 10000048;
        dummy.roleID[3] = 10000048;

        dummy.talentedSkillsID[0] = 10021;
        dummy.talentedSkillsID[1] = 10029;
        dummy.talentedSkillsID[2] = 100502;
        dummy.talentedSkillsID[3] = 200101;

        dummy.roleID[4] = 10000041;
        dummy.roleID[5] = 10000041;
        dummy.roleID[6] = 10000041;
        dummy.roleID[7] = 10000041;

        dummy.talentedSkillsID[4] = 200202;
        dummy.talentedSkillsID[5] = 200603;
        dummy.talentedSkillsID[6] = 100206;
        dummy.talentedSkillsID[7] = 100305;

        dummy.roleID[8] = 10000042;
        dummy.roleID[9] = 10000042;
        dummy.roleID[10] = 10000042;
        dummy.roleID[11] = 10000042;

        dummy.talentedSkillsID[8] = 200701;
        dummy.talentedSkillsID[9] = 200302;
        dummy.talentedSkillsID[10] = 0;
        dummy.talentedSkillsID[11] = 100202;

        dummy.roleID[12] = 10000043;
        dummy.roleID[13] = 10000043;
        dummy.roleID[14] = 10000043;
        dummy.roleID[15] = 10000043;

        dummy.talentedSkillsID[12] = 200402;
        dummy.talentedSkillsID[13] = 200201;
        dummy.talentedSkillsID[14] = 0;
        dummy.talentedSkillsID[15] = 0;

        return dummy;
    }
}
