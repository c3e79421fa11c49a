/*
 * Each frame, watches for the local player being inactive or the in-game screen being black, and
 * arms a delayed CheckPlayerCreated call when that starts. The call is cancelled as soon as the
 * player is active. If the condition still holds when the call runs, the game is not over and the
 * respawn UI is hidden, it closes any loading tips and shows a message box whose confirm returns
 * to the lobby.
 */
using UnityEngine;

/// <summary>
/// 开局玩家不存在的异常检查
/// </summary>
public class InGameAnomalyCheck : MonoBehaviour
{
    //是不是已经触发检查
    private bool m_WaitForPlayerCreated = false;

    //什么时候开始检查
    //正常进入房间
    public float m_MaxPlayerCreateDelayNormal = 3;
    //一开始进入房间就处于BlackState
    public float m_MaxPlayerCreateDelayEnter = 1;


    private void Update()
    {
        if (!m_WaitForPlayerCreated)
        {
            if (!IsPlayerActive() || InGameUI.Inst.IsBlack())
            {
                m_WaitForPlayerCreated = true;
                // The delay is m_MaxPlayerCreateDelayEnter when the screen is already black as the
                // wait begins, and m_MaxPlayerCreateDelayNormal otherwise.
                Invoke("CheckPlayerCreated", (InGameUI.Inst.IsBlack() ? m_MaxPlayerCreateDelayEnter : m_MaxPlayerCreateDelayNormal));
            }
        }

        // This runs in the same frame as the arming. If the player is active but the screen is
        // black, the call is armed and cancelled every frame, so it never fires.
        if (IsPlayerActive())
        {
            CancelInvoke("CheckPlayerCreated");
            m_WaitForPlayerCreated = false;
        }
    }

    private bool IsPlayerActive()
    {
        if (PlayerController.Inst == null)
        {
            return false;
        }

        return PlayerController.Inst.gameObject.activeSelf;
    }

    private bool IsReSpawnUIShowing()
    {
        if (InGameReSpawnUI.Inst == null)
        {
            return false;
        }
        return InGameReSpawnUI.Inst.m_Container.activeSelf;
    }

    private void CheckPlayerCreated()
    {
        if (m_WaitForPlayerCreated)
        {
            //如果一直不存在，提示客户端出现故障
            //如果没进入和等待重生界面
            //MsgBoxPlayerNotCreated
            if (!IsPlayerActive() || InGameUI.Inst.IsBlack())
            {
                if (!InGameScene.Inst.IsGameOver && !IsReSpawnUIShowing())
                {
                    if(LoadingGameTips.Inst != null)
                    {
                        LoadingGameTips.Inst.HideAndDestroy();
                    }

                    UILobby.Current.ShowMessageBoxOK(
                        Localization.MsgBoxPlayerNotCreated,
                        Localization.MsgBoxOK,
                        Localization.MsgBoxTitle,
                        InGameScene.Inst.BackToLobby,
                        true);


                    Debugger.LogWarning("InGameAnomalyCheck:MsgBoxPlayerNotCreated");
                }
            }
            // Cleared whether or not the box was shown, so Update can arm a fresh check on the
            // next frame.
            m_WaitForPlayerCreated = false;
        }
    }
}
