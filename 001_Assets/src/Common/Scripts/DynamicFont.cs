using UnityEngine;
using UnityEngine.UI;

// Gives Text components the game's font (m_Font) in place of the one they were made with.
public class DynamicFont : MonoBehaviour
{
    private static DynamicFont s_Inst;

    public Font m_Font;

    public static DynamicFont Inst
    {
        get
        {
            if (s_Inst == null)
                s_Inst = new GameObject("DynamicFont").AddComponent<DynamicFont>();
            return s_Inst;
        }
    }

    private void Awake()
    {
        s_Inst = this;
    }

    public void ReplaceFont(Text text)
    {
        if (text != null && m_Font != null)
            text.font = m_Font;
    }
}
