/*
 * Toggles GameRuntimeMP.AutoSwitchWitnessOn on each click and swaps the on/off labels; the button
 * is hidden in battle royale mode.
 */
using UnityEngine;

public class InGameAutoSwitchButton : MonoBehaviour
{
    public GameObject m_TextOn, m_TextOff;

    void Awake()
    {
        gameObject.SetActive(!GameRuntimeMP.BattleRoyaleMode);//大逃杀模式下关闭自动切换
        // The labels always start in the off state, whatever the flag currently holds.
        SetState(false);

        EventTriggerListener.Get(gameObject).onClick=delegate () {
            
            var accept = !GameRuntimeMP.AutoSwitchWitnessOn;
            SetState(accept);
            GameRuntimeMP.AutoSwitchWitnessOn = accept;
        };

    }

    public void SetState(bool accept)
    {
        m_TextOn.SetActive(accept);
        m_TextOff.SetActive(!accept);
    }
}
