/*
 * Requests either the player's own or the public jackpot wheel rewards for the tier loaded in
 * m_JackpotAwardUI, and passes the reward list to the base page's OnRefreshRewards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class JackpotRewardPageUI : RewardPageUI
{
    public JackpotAwardUI m_JackpotAwardUI;

    public void RequestRewards()
    {
        switch (m_Type)
        {
            case Type.MyReward:
                Debugger.Log("RequestMyRewards");
                GameMessages.HttpRequestJackpotWheelFlushRewardMy request = new GameMessages.HttpRequestJackpotWheelFlushRewardMy();
                request.type = (int)m_JackpotAwardUI.m_TableType;
                GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseJackpotWheelFlushRewardMy>(request, response =>
                {
                    // Unity's overloaded equality makes this true once the component has been
                    // destroyed, so a late response does not touch a destroyed page.
                    if (this == null)
                    {
                        return;
                    }
                    OnRefreshRewards(response.rewardList);
                }, null);
                // Only the my-reward page stops its request cycle after one send. The public page
                // leaves it running.
                StopRequestRewards();
                break;
            case Type.PublicReward:
                Debugger.Log("RequestPublicReward");
                GameMessages.HttpRequestJackpotWheelFlushRewardPublic request2 = new GameMessages.HttpRequestJackpotWheelFlushRewardPublic();
                request2.type = (int)m_JackpotAwardUI.m_TableType;
                GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseJackpotWheelFlushRewardPublic>(request2, response =>
                {
                    if (this == null)
                    {
                        return;
                    }
                    OnRefreshRewards(response.rewardList);
                }, null);
                break;
        }
    }
}
