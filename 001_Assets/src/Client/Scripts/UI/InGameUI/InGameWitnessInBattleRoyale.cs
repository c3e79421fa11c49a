/*
 * In witness mode, shows the followed player's active skills as non-clickable slots, plus a button
 * that sends a switch request. The button is disabled for two seconds after each press.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using GameMessages;

public class InGameWitnessInBattleRoyale : GameNetBehaviour {

    public InGameActiveSkillItem[] m_SkillItems;
    public Text m_TotalSkillCountTxt;
    public Button m_SwitchWitnessButton;

    private int m_LastSkillCount;
    /// <summary>
    /// One message object is reused for every send, and its followID is never set here.
    /// </summary>
    private CmdSwitchWitness m_CmdMsg = new CmdSwitchWitness();

    void Awake()
    {
        base.Awake();
        foreach (var item in m_SkillItems)
        {
            item.Clear();
        }
        if (!GameRuntimeMP.WitnessMode)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnSwitchOther()
    {
        GameNetManager.Inst.Send<CmdSwitchWitness>(m_CmdMsg);
        // This turns off the Button component itself, so clicks are ignored until
        // DelayEnableSwitchButton runs.
        m_SwitchWitnessButton.enabled = false;
        Invoke("DelayEnableSwitchButton", 2);
    }

    void DelayEnableSwitchButton()
    {
        m_SwitchWitnessButton.enabled = true;
    }

    public override void OnActiveSkillsSync(RpcActiveSkillsSync msg)
    {
        // Slots beyond the skill count are cleared; skills beyond the slot count appear only in
        // the total.
        for (var i = 0; i < m_SkillItems.Length; i++ )
        {
            if (i < msg.skillIDs.Length)
            {
                var skillID = msg.skillIDs[i];
                m_SkillItems[i].SetInfo(null, skillID);
                m_SkillItems[i].EnableButton = false;
            }
            else
            {
                m_SkillItems[i].Clear();
            }
        }

        var curSkillCount = msg.skillIDs.Length;
        // The text is written only on change; the count starts at 0, so an initial zero-skill sync
        // leaves the text as it was.
        if (curSkillCount != m_LastSkillCount)
        {
            m_LastSkillCount = curSkillCount;
            m_TotalSkillCountTxt.text = curSkillCount.ToString();
        }
    }
}
