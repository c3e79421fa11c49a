/*
 * Luck coin turntable prompt: confirming returns the lobby to home, opens the Carnival module,
 * then runs the callback stored by OnComplete, if any.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnTableConfirmLuckCoinUI : MonoBehaviour {

    private Delegates.VoidCallback OnConfirm;

    public void OnComplete(Delegates.VoidCallback onConfirm = null)
    {
        OnConfirm = onConfirm;
    }

    public void OnClickConfirm()
    {
        UILobby.Current.GoHome();
        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.Carnival, null);
        if (OnConfirm != null) OnConfirm.Invoke();
    }
}
