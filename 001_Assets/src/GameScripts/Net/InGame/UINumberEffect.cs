/*
 * Shows a number counting linearly from a start value to a target over m_MaxDurationTime seconds
 * of Time.time. SetNum sets the target and starts the count, Update advances it each frame, and
 * ForceFinish jumps to the target.
 */
using UnityEngine;
using UnityEngine.UI;

// A number on a Text that counts from a start value to its target within m_MaxDurationTime seconds.
[RequireComponent(typeof(Text))]
public class UINumberEffect : MonoBehaviour
{
    public float m_MaxDurationTime = 1f;
    public string m_Format = "{0}";

    private int m_From;
    private int m_Target;
    private float m_StartTime;
    private bool m_Animating;

    public void SetNum(int num, int from = 0)
    {
        m_Target = num;
        Animate(from);
    }

    public void Animate(int from)
    {
        m_From = from;
        m_StartTime = Time.time;
        m_Animating = true;
        Show(from);
    }

    public void ForceFinish()
    {
        m_Animating = false;
        Show(m_Target);
    }

    private void Update()
    {
        if (!m_Animating)
            return;
        // A duration of zero or less ends at once. Halfway from 0 to 10 shows (int)(10 * 0.5) = 5,
        // and the cast cuts fractions toward zero.
        float t = m_MaxDurationTime > 0 ? (Time.time - m_StartTime) / m_MaxDurationTime : 1f;
        if (t >= 1f)
            ForceFinish();
        else
            Show(m_From + (int)((m_Target - m_From) * t));
    }

    private void Show(int num)
    {
        // m_Format must contain {0}, which receives the number.
        GetComponent<Text>().text = string.Format(m_Format, num);
    }
}
