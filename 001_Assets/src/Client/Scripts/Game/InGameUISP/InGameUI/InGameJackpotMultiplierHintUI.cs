/*
 * Shows a short hint label in jackpot mode in two cases. The first is when the local player eats a
 * multiplier fly bean that has hint text. The second is when several fresh multipliers appear;
 * this one plays a sound and is throttled by a minimum interval.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大乐透模式中，吃到随机倍增食物的提示，还有食物再次随机的提示
/// </summary>
public class InGameJackpotMultiplierHintUI : GameNetBehaviour
{
    [SerializeField]
    private RectTransform m_HintDisplay;            //食物再次随机的节点
    [SerializeField]
    private Text m_HintLabel;
    [SerializeField]
    private float m_DisplayTime;
    [SerializeField]
    private float m_RefreshMultiplierInterval;

    private float m_NextRefreshMultiplierTime;
    public AudioItem m_Audio;

    public override void OnFlyBeanDevoured(GameMessages.RpcFlyBeanDevoured msg)
    {
        if (!enabled)
        {
            return;
        }

        if (msg.slitherID == InGameScene.Inst.PlayerID)
        {
            FlyBeanConfigInfo info = LocalResources.FlyBeanTypeConfigTable.Find(msg.flyBeanType);
            if (info.IsMultiplier && !string.IsNullOrEmpty(info.MultiplierHint))
            {
                ShowHint(info.MultiplierHint);
            }
        }
    }

    public void OnFreshMultiplierEmerged(int count)
    {
        // Only counts above one trigger a hint, and at most once per m_RefreshMultiplierInterval
        // of real time. With an interval of 5, a hint at 10 s blocks others until 15 s.
        if (count > 1 && Time.realtimeSinceStartup >= m_NextRefreshMultiplierTime)
        {
            m_NextRefreshMultiplierTime = Time.realtimeSinceStartup + m_RefreshMultiplierInterval;
            ShowHint(Localization.JackpotMultiplierRefresh);
            SoundManager.PlayOnce(m_Audio);
        }
    }

    private void ShowHint(string text)
    {
        // A pending hide is cancelled and run at once, so the new text gets the full m_DisplayTime
        // instead of being hidden by the earlier timer.
        if (IsInvoking("HideHint"))
        {
            CancelInvoke("HideHint");
            HideHint();
        }

        m_HintLabel.text = text;
        m_HintDisplay.gameObject.SetActive(true);
        Invoke("HideHint", m_DisplayTime);
    }

    private void HideHint()
    {
        m_HintDisplay.gameObject.SetActive(false);
    }
}
