/*
 * Turntable reward list page that fetches one of three reward lists from the server, chosen by the
 * inherited m_Type. It passes each list to the base page's OnRefreshRewards. Every request is sent
 * with SendNoWait and a null third argument. The handler of the response is the only place that
 * updates the page, so nothing changes until a reply arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnTableRewardPageUI : RewardPageUI
{
    public Text m_JackPotDiamonds;

    private void Awake()
    {
        // The jackpot label is optional, and it starts hidden so that no stale value shows before
        // the first public-list reply.
        if (m_JackPotDiamonds != null)
        {
            m_JackPotDiamonds.gameObject.SetActive(false);
        }
    }

    public void RequestRewards()
    {
        switch (m_Type)
        {
            case Type.EntityReward:
                GameHttpManager.Inst.SendNoWait(
                        new GameMessages.HttpRequestWheelFlushRewardEntity(), 
                        new Delegates.ObjectCallback<GameMessages.HttpResponseWheelFlushRewardEntity>(
                            (response)=>
                            {
                                OnRefreshRewards(response.rewardList);
                            }
                    ), 
                    null
                );
                break;
            case Type.MyReward:
                GameHttpManager.Inst.SendNoWait(
                        new GameMessages.HttpRequestWheelFlushRewardMy(), 
                        new Delegates.ObjectCallback<GameMessages.HttpResponseWheelFlushRewardMy>(
                            (response) =>
                            {
                                OnRefreshRewards(response.rewardList);
                            }
                        ), 
                        null
                    );
                // This stops any pending or repeating Invoke of RequestRewards on this component.
                // Only the personal list does this, so a repeating invoke keeps running for the
                // entity and public types.
                CancelInvoke("RequestRewards");
                break;
            case Type.PublicReward:
                GameHttpManager.Inst.SendNoWait(
                    new GameMessages.HttpRequestWheelFlushRewardPublic(), 
                    new Delegates.ObjectCallback<GameMessages.HttpResponseWheelFlushRewardPublic>(
                        (response)=>
                        {
                            OnRefreshRewards(response.rewardList);
                            if (m_JackPotDiamonds != null)
                            {
                                // The pool value is shown as plain ToString output, and the label
                                // becomes visible only from this public-list reply.
                                m_JackPotDiamonds.text = response.wheelDiamondsPool.ToString();
                                m_JackPotDiamonds.gameObject.SetActive(true);
                            }
                        }
                    ),
                    null
                );
                break;
        }
    }
}
