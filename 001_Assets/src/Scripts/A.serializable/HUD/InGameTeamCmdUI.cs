/*
 * Runs the team-command buttons: placement for the hand setting, one-time button setup on the
 * first respawn, keys 1 to 3 and clicks sent to the server, and the server's sync reply. The local
 * cooldown blocks input, and the sync reply restarts the cooldown on each button. Each accepted
 * command is also announced in the system info feed and on the minimap.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamCmdUI : GameNetBehaviour
{
    public InGameTeamCmdGuideUI m_GuideUI;

    public UICdButton[] m_CdButtons;

    public AudioItem[] m_TeamCmdAudios;

    public float m_XOffset;
    public RectTransform m_BtnPanel;

    /// <summary>
    /// Time when commands become available again. Update sets it locally, and every sync from the
    /// server overwrites it.
    /// </summary>
    private long m_CdTimeStamp;

    private bool m_InitCdBtn;
    
    void Start()
    {
        PlayerController.OnPlayerRespawn += OnPlayerRespawn;

        gameObject.SetActive(!GameRuntimeMP.WitnessMode);

        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnHandStatusChanged += UpdateSetting;
        }
        UpdateSetting();
    }

    void OnDestroy()
    {
        PlayerController.OnPlayerRespawn -= OnPlayerRespawn;

        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnHandStatusChanged -= UpdateSetting;
        }
    }

    void UpdateSetting()
    {
        if (!Application.isPlaying) return;

        Vector2 pos = m_BtnPanel.anchoredPosition;
        if (GameSettings.Inst != null && GameSettings.Inst.HandStatus)
        {
            // Right-handed layout moves the panel left by the parent's width, then adds the offset
            // back.
            pos.x = -m_BtnPanel.parent.GetComponent<RectTransform>().rect.width + m_XOffset;
        }
        else
        {
            pos.x = -m_XOffset;
        }
        m_BtnPanel.anchoredPosition = pos;
    }

    private void OnPlayerRespawn()
    {
        GameMessages.NameInfo nameinfo = InGameSceneMP.Inst.PlayerNameInfo;
        
        // The flag is set first, so setup runs on the first respawn only.
        if (!m_InitCdBtn)
        {
            m_InitCdBtn = true;
            int cmdShortCut = 2;
            for (int i = 0; i < m_CdButtons.Length; i++)
            {
                if (i == 0)
                {
                    UIStateImage tree = m_CdButtons[i].GetComponentInChildren<UIStateImage>();
                    if (tree != null && nameinfo != null)
                    {
                        // Button 0 shows the player's own team, as team ids start at 1 and image
                        // states at 0.
                        tree.State = nameinfo.teamOrderID - 1;
                    }

                    continue;
                }
                
                if (nameinfo != null)
                {
                    // Button i stands for team i, and the player's own team button is hidden.
                    m_CdButtons[i].gameObject.SetActive(i != nameinfo.teamOrderID);
                }
                TeamLocalInfo info = LocalResources.TeamLocalTable.Get(i);
                if (info != null)
                {
                    m_CdButtons[i].SetShortCutTips(string.Format(Localization.TeamCmdShortCutTipsFormat, cmdShortCut, info.Name));
                }

                // Shortcut numbers go only to visible buttons and start at 2. For team 2, button 1
                // gets 2 and button 3 gets 3.
                if (m_CdButtons[i].gameObject.activeSelf)
                {
                    m_CdButtons[i].SetShortCutKeyText(cmdShortCut.ToString());
                    cmdShortCut++;
                }
            }
        }
    }

    public void OnCmdButtonClick(int param)
    {
        GameMessages.CmdTeamCommand cmd = new GameMessages.CmdTeamCommand();
        // A click on button 0 sends command 1, and any other button sends command 2 with that
        // button's team id as the target.
        cmd.cmdID = param == 0 ? 1 : 2;//1集合,2进攻
        cmd.teamOrderID = param;
        GameNetManager.Inst.Send(cmd);
    }

    void SetCdTimeStamp(int cdTimeStamp)
    {
        m_CdTimeStamp = cdTimeStamp;
        for (int i = 0; i < m_CdButtons.Length; i++)
        {
            m_CdButtons[i].StartCd(cdTimeStamp);
        }
    }

    public override void OnTeamCommandSync(GameMessages.RpcTeamCommandSync msg)
    {
        if (!GameRuntimeMP.TeamMode) return;

        SetCdTimeStamp(msg.cdTimestamp);

        // Command id 0 means the request hit cooldown, so the player only sees a tip, after the
        // cooldown has been applied.
        if (msg.cmdID == 0)
        {
            UILobby.Current.ShowTips(Localization.TeamCmdCooldownTips);
            return;
        }

        GameMessages.RpcSysInfoWords sysInfoWord = new GameMessages.RpcSysInfoWords();
        sysInfoWord.type = 0;

        var nameInfo = InGameSceneMP.Inst.GetNameInfo(msg.fromID);
        string from = nameInfo != null ? nameInfo.name : string.Empty;
        // The color comes from the local player's team, and the sender's name falls back to empty
        // when unknown.
        var cmdLocal = LocalResources.TeamLocalTable.Get(InGameSceneMP.Inst.PlayerNameInfo.teamOrderID);

        if (msg.cmdID == 1)
        {
            sysInfoWord.wordID = 32;
            sysInfoWord.paramList = new string[] { cmdLocal.Color, from };
        }
        else if(msg.cmdID == 2)
        {
            var targetTeam = LocalResources.TeamLocalTable.Get(msg.to) ;
            sysInfoWord.wordID = 33;
            sysInfoWord.paramList = new string[] { cmdLocal.Color, from, targetTeam.Color, targetTeam.Name };
        }
        // The target id is cast straight into playerID, including for the gather command.
        sysInfoWord.playerID = (uint)msg.to;

        InGameSysInfo.Inst.OnRpcSysInfoWords(sysInfoWord);

        InGameMiniMap.Inst.OnTeamCommand(msg);    
    }

    void Update()
    {
        //input
        if (m_CdTimeStamp < UtcTimeStamp.Now  && InGameSceneMP.Inst.PlayerNameInfo != null)
        {
            // Key 1 always picks button 0. Keys 2 and 3 pick the two other teams in the order of
            // their shortcut labels. For team 1 they pick 2 and 3, for team 2 they pick 1 and 3,
            // and for team 3 they pick 1 and 2.
            int index = -1;
            if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
            {
                index = 0;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
            {
                index = InGameSceneMP.Inst.PlayerNameInfo.teamOrderID == 1 ? 2 : 1;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
            {
                index = InGameSceneMP.Inst.PlayerNameInfo.teamOrderID == 3 ? 2 : 3;
            }

            if (index >= 0 && m_CdButtons.Length > index && m_CdButtons[index].gameObject.activeSelf)
            {
                // Moving the cooldown one unit ahead blocks repeat presses until the server's sync
                // sets the real cooldown.
                m_CdTimeStamp = UtcTimeStamp.Now + 1;
                OnCmdButtonClick(index);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1) ||
               Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2) ||
               Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {
            // A press during cooldown shows the guide's cooldown tip, which only appears while the
            // guide is still active.
            if (InGameSceneMP.Inst.PlayerNameInfo != null)
            {
                m_GuideUI.ShowCmdCooldownTips();
            }
        }
    }
}
