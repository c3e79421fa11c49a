/*
 * Posts two one-shot jackpot notices through InGameSysInfo as locally built system messages. The
 * first appears once a minute of play has elapsed, and the second once a minute or less remains.
 * Both checks run every second, starting one second after Start, and each cancels its own repeat
 * after firing.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 大乐透模式下，1分钟提示和最后1分钟倒计时 
/// </summary>

public class InGameJackpotWarningUI : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("CheckOneMinWarning", 1f, 1);
        InvokeRepeating("CheckLastMinWarning", 1f, 1);
    }

    //1分钟的倒计时提示
    void CheckOneMinWarning()
    {
        // Elapsed time is the total match time minus the time left, so with 300 total and 239
        // left, 61 s have passed and the notice fires.
        float timeElapsed = GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft;
        if (timeElapsed >= 60.0f)
        {
            GameMessages.RpcSysInfoWords rpc = new GameMessages.RpcSysInfoWords();
            rpc.type = (int)GameMessages.SysInfoType.SYSTEM_INFO_JACKPOT;
            rpc.wordID = (int)GameMessages.SysInfoType.SYSTEM_INFO_JACKPOT_1MIN_COUNTDOWN;
            // Both notices pass "1" as their only parameter.
            rpc.paramList = new string[] { 1.ToString() };
            InGameSysInfo.Inst.OnRpcSysInfoWords(rpc);
            CancelInvoke("CheckOneMinWarning");
        }
    }

    //1分钟结束倒计时
    void CheckLastMinWarning()
    {
        if (InGameSceneMP.Inst.TimeLeft <= 60.0f)
        {
            GameMessages.RpcSysInfoWords rpc = new GameMessages.RpcSysInfoWords();
            rpc.type = (int)GameMessages.SysInfoType.SYSTEM_INFO_JACKPOT;
            rpc.wordID = (int)GameMessages.SysInfoType.SYSTEM_INFO_JACKPOT_1MIN_END;
            rpc.paramList = new string[] { 1.ToString() };
            InGameSysInfo.Inst.OnRpcSysInfoWords(rpc);
            CancelInvoke("CheckLastMinWarning");
        }
    }

}
