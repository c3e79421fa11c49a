/*
 * Closes itself, then shows an in-game tip during a game or jumps to the gold tree module
 * otherwise.
 */
using UnityEngine;

public class GoldNotEnoughUI : UIPopup 
{
    public void OnGotoGoldTree()
    {
        GoBack();
        if (GameRuntimeMP.InGame)
        {
            UILobby.Current.ShowTips(Localization.InGameGetGold);
        }
        else
        {
            JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.GoldTree, null, 0);
        }
    }
}
