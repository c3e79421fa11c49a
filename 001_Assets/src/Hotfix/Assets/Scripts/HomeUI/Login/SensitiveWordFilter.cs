/*
 * Keeps an InputField free of listed sensitive words. On every value change, each trimmed,
 * non-empty SensitiveWordTable entry is replaced in turn with Localization.SensitiveReplacement.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class SensitiveWordFilter : MonoBehaviour
{
    InputField m_Input;

    void Awake()
    {
        m_Input = GetComponent<InputField>();
        m_Input.onValueChanged.AddListener(FilterWord);
    }

    void FilterWord(string text)
    {
        string result = ReplaceSensitiveWords(text);
        // Setting text raises onValueChanged again, and this comparison ends that loop once a pass
        // changes nothing. The caret is moved to the end of the new text.
        if (result != text)
        {
            m_Input.text = result;
            m_Input.caretPosition = result.Length;
        }
    }

    string ReplaceSensitiveWords(string text)
    {
        for (int i = 0; i < LocalResources.SensitiveWordTable.Count; ++i)
        {
            string word = LocalResources.SensitiveWordTable[i].Name.Trim();
            if (!string.IsNullOrEmpty(word))
            {
                // string.Replace is ordinal and case-sensitive, and later words are matched
                // against text already changed by earlier ones.
                text = text.Replace(word, Localization.SensitiveReplacement);
            }
        }
        return text;
    }
}
