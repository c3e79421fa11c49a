using UnityEngine;
using UnityEngine.UI;

// A number on a Text that grows to a new value over m_GrowDuration seconds (GrowTo) or is set at once.
[RequireComponent(typeof(Text))]
public class UINumberGrow : MonoBehaviour
{
    public float m_GrowDuration = 1f;
    public string m_Format = "{0}";

    private long m_From;
    private long m_Number;
    private float m_GrowStartTime;
    private bool m_Growing;
    private bool m_Pure;

    public void SetNumber(long number)
    {
        m_Growing = false;
        m_Pure = false;
        m_Number = number;
        Show(number);
    }

    // Sets the number without the format (the plain figure).
    public void SetNumberPure(long number)
    {
        SetNumber(number);
        m_Pure = true;
        Show(number);
    }

    public void GrowTo(long number)
    {
        m_From = m_Growing ? Current() : m_Number;
        m_Number = number;
        m_GrowStartTime = Time.time;
        m_Growing = true;
    }

    private long Current()
    {
        float t = m_GrowDuration > 0 ? Mathf.Clamp01((Time.time - m_GrowStartTime) / m_GrowDuration) : 1f;
        return t >= 1f ? m_Number : m_From + (long)((m_Number - m_From) * (double)t);
    }

    private void Update()
    {
        if (!m_Growing)
            return;
        long current = Current();
        Show(current);
        if (current == m_Number)
            m_Growing = false;
    }

    private void Show(long number)
    {
        GetComponent<Text>().text = m_Pure ? number.ToString() : string.Format(m_Format, number);
    }
}
