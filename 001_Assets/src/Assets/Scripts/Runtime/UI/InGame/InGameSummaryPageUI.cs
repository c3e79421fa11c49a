/*
 * Holds per-page flags for a summary page and notifies a listener when the page becomes ready to
 * show its next button; InGameSummaryGrade sets that readiness after its grade display.
 */
using UnityEngine;
using Delegates;

public class InGameSummaryPageUI : MonoBehaviour
{
    public bool m_CanReturn = true;
    public bool m_Witness = true;
    public bool m_ReadyShowNextButton = true;
    [HideInInspector]
    public bool m_Visible = true;
    public bool m_ShowFreeFlower;

    public bool CanVisible
    {
        get
        {
            // A page is visible only when m_Visible is set and, in witness mode, only if m_Witness
            // is set too.
            return m_Visible && (m_Witness || !GameRuntimeMP.WitnessMode);
        }
    }

    public InGameCountdownUI m_CountDown;

    public void OnClickSomeButton()
    {
        if(m_CountDown != null)
            m_CountDown.StopCountDown();
    }

    public VoidCallback m_ReadyShowNextButtonCallback;

    public bool ReadyShowNextButton
    {
        get
        {
            return m_ReadyShowNextButton;
        }
        set
        {
            // The callback fires only on a false-to-true change, so setting true repeatedly fires
            // it once.
            if(!m_ReadyShowNextButton && value)
            {
                m_ReadyShowNextButton = value;
                if(m_ReadyShowNextButtonCallback != null)
                {
                    m_ReadyShowNextButtonCallback();
                }
            }
            m_ReadyShowNextButton = value;
        }
    }
}
