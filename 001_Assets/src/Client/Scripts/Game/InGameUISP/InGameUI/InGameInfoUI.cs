/*
 * Shows a server-sent info line on this object's Text and clears it after the message's duration
 * in seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示显示在画面上方居中的文字
/// </summary>
public class InGameInfoUI : GameNetBehaviour
{
    void Cancel()
    {
        GetComponent<Text>().text = string.Empty;
    }

    public override void OnInfoSync(GameMessages.RpcInfoSync msg)
    {
        GetComponent<Text>().text = msg.info;

        Invoke("Cancel", msg.durationSec);
    }

}
