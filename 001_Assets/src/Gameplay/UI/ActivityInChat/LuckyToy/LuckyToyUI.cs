using UnityEngine;

// The lucky toy machine's page; m_ThemeId is the LuckyToyTable theme it shows (the first one).
public class LuckyToyUI : MonoBehaviour
{
    public static int m_ThemeId = 1;
}
