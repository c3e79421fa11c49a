/*
 * Shows spectator counts from the server, plus quit and join buttons. The RPC handlers only store
 * changed numbers and set m_Changed. Update applies them to the text once on the next frame, which
 * keeps text writes out of the message handlers.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;

public class InGameWitnessUI : GameNetBehaviour
{
    public GameObject m_CtrlUI;
    public Text m_TotalWitnessText;
    public Text m_MyWitnessText;
    public GameObject m_JoinGameButton;

    int m_TotalWitnessNum = 0;
    int m_MyWitnessNum = 0;
    bool m_Changed = false;

    void Start()
    {
        m_CtrlUI.gameObject.SetActive(GameRuntimeMP.WitnessMode);
        // m_MyWitnessText is never shown here; the viewer's own count appears inside the total
        // text instead.
        m_TotalWitnessText.gameObject.SetActive(false);
        m_MyWitnessText.gameObject.SetActive(false);

        m_JoinGameButton.SetActive(GameRuntimeMP.SingleMode || GameRuntimeMP.MessMode);
    }

    void Update()
    {
        if (!m_Changed)
            return;
        m_Changed = false;

        // The total is hidden while it is 0.
        m_TotalWitnessText.gameObject.SetActive(m_TotalWitnessNum != 0);

        if (m_MyWitnessNum != 0)
        {
            // For example, a total of 12 and an own count of 3 displays "12(3)".
            m_TotalWitnessText.text = string.Format("{0}({1})", m_TotalWitnessNum, m_MyWitnessNum);
        }
        else
        {
            m_TotalWitnessText.text = m_TotalWitnessNum.ToString();
        }
    }

    public void OnClickQuitGame()
    {
        InGameSceneMP.Inst.BackToLobby();
    }

    public void OnClickJoinGame()
    {
		var type = JoinType.JOIN_NORMAL;

		// Starts a normal single-mode join, passing the initial follow target's ID as the first
		// argument.
		EnterMainGame.Inst.StartGame(GameRuntimeMP.GameLogin.followID, type, null, 0, 0, GamePlayMode.SINGLE, null, null, 0, 0, string.Empty, 0);
	}

    public override void OnWitnessTotal(RpcWitnessTotal msg)
    {
        if (msg.num != m_TotalWitnessNum)
        {
            m_TotalWitnessNum = msg.num;
            m_Changed = true;
        }
    }

    public override void OnWitnessMy(RpcWitnessMy msg)
    {
        if (msg.num != m_MyWitnessNum)
        {
            m_MyWitnessNum = msg.num;
            m_Changed = true;
        }
    }
}
