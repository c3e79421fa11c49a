/*
 * In team mode, moves this panel's anchored x between two set offsets to follow the left- or
 * right-hand setting, updating whenever that setting changes.
 */
using UnityEngine;


public class InGameSKillPanelHandAdapter : MonoBehaviour
{

    public float m_LeftXOffset;
    public float m_RightXOffset;

    void Start()
    {
        // Subscribes and then applies the setting once, so the first layout matches. OnDestroy
        // unsubscribes under the same condition.
        if (GameSettings.Inst != null && GameRuntimeMP.TeamMode)
        {
            GameSettings.Inst.OnHandStatusChanged += UpdateSetting;
            UpdateSetting();
        }
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null && GameRuntimeMP.TeamMode)
        {
            GameSettings.Inst.OnHandStatusChanged -= UpdateSetting;
        }
    }

    void UpdateSetting()
    {
        if (!Application.isPlaying) return;

        RectTransform trans = GetComponent<RectTransform>();
        Vector2 pos = trans.anchoredPosition;
        // A true HandStatus uses the right offset. It also falls back to the left offset if the
        // settings instance is gone.
        if (GameSettings.Inst != null && GameSettings.Inst.HandStatus)
        {
            pos.x = m_RightXOffset;
        }
        else
        {
            pos.x = m_LeftXOffset;
        }
        trans.anchoredPosition = pos;
    }
}
