/*
 * Shows another player's action state and text, and UpdateActionStatus stores that player's role
 * ID so OnClickWitness can join their game as a witness.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
public class ActionStatusUI : MonoBehaviour
{
    public UIStateItem m_ButtonStatus;
    public Text m_StateText;

    private uint m_ID;
    public void UpdateActionStatus(uint uid,int state,string txt = "")
    {
        m_ID = uid;
        m_ButtonStatus.State = state;
        m_StateText.text = txt;
    }

    public void OnClickWitness()
    {
        EnterMainGame.Inst.StartGame(m_ID, GameMessages.JoinType.JOIN_WITNESS);
    }
}
