/*
 * In witness mode, shows the witness-mode marker and stops and hides the continue countdown at
 * start. Otherwise both are left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryRanksUI : MonoBehaviour
{
    public GameObject m_WitnessMode;
    public InGameCountdownUI m_ContiueCountDown;

    void Start()
    {
        if (GameRuntimeMP.WitnessMode)
        {
            m_WitnessMode.SetActive(true);
            m_ContiueCountDown.StopCountDown();
            m_ContiueCountDown.gameObject.SetActive(false);
        }
    }
}
