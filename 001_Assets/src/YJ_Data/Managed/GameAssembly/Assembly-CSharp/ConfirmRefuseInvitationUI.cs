/*
 * Sends a refuse-invitation request. When the callback given after the null argument runs, it
 * stores the current UTC timestamp in RefuseInvitationTime.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;
using Delegates;
using DG.Tweening;

public class ConfirmRefuseInvitationUI : MonoBehaviour
{
    public void RefuseInvitation()
    {
        GameMessages.HttpRequestRefuseInvitation request = new GameMessages.HttpRequestRefuseInvitation();
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, null, ()=> { LocalPlayerDatabase.RefuseInvitationTime = UtcTimeStamp.Now; });        
    }
}
