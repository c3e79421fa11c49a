/*
 * Flower button that can send one free flower: a free send to a non-NPC other player skips the
 * base click flow.
 */
using UnityEngine;
using UnityEngine.Events;

public class InGameFlowerButton : FlowerButton
{
    public bool m_CanSendFlowerFree;

    public UnityEvent m_OnFlowerSentEvent;

    public override void OnClicked()
    {
        //本人不能送给本人
        if (!m_IsNpc && m_ID != LocalPlayerDatabase.LoginInfo.roleID && m_CanSendFlowerFree)
        {
            SendFlower();
        }
        else
        {
            base.OnClicked();
        }
    }

    protected override void SendFlower()
    {
        LocalPlayerDatabase.SendFlower(m_ID, m_CanSendFlowerFree, delegate ()
            {
                OnSendFlowerSuccess();
                // Free use is one-shot: after it succeeds, the button hides and later clicks take
                // the base path.
                if (m_CanSendFlowerFree)
                {
                    gameObject.SetActive(false);
                    m_CanSendFlowerFree = false;
                }
                if (m_OnFlowerSentEvent != null)
                    m_OnFlowerSentEvent.Invoke();
            
            },1);
    }

    public override void SetFlowerInfo(uint id, string name, bool npc = false)
    {
        base.SetFlowerInfo(id, name, npc);
        // Unless m_ShowOnSelfOrNPC is set, the button hides for id 0, the local role or an NPC.
        var doClose = !m_ShowOnSelfOrNPC && (m_ID== 0 || m_ID == LocalPlayerDatabase.LoginInfo.roleID || m_IsNpc);//自己或NPC
        if (doClose)
        {
            gameObject.SetActive(false);
        }


    }
}
