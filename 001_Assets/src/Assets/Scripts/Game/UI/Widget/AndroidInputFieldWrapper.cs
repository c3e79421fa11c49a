/*
 * On Android, a button tap opens the native soft keyboard, and the confirmed text is written back
 * into m_targetField. On other platforms, Start disables the GameObject. Awake hooks up the click,
 * Start initializes the keyboard and subscribes to the shared edit-finish event, and OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidInputFieldWrapper : MonoBehaviour
{
    public bool m_isPassword;
    public InputField m_targetField;
    /// <summary>
    /// Holds the most recently clicked wrapper. Every subscribed instance receives each edit-finish
    /// event, so OnEditFinish ignores any event unless this field points to itself.
    /// </summary>
    private static AndroidInputFieldWrapper s_activeWrapper;
    // Use this for initialization
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnFieldClick);
    }

    void Start()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            gameObject.SetActive(false);
            return;
        }
        AndroidSoftKeyboard.Initialize();

        AndroidSDKAdapter.OnEditFinishEvent += OnEditFinish;
    }

    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            HideInput();
        }
    }

    void OnDestroy()
    {
        AndroidSDKAdapter.OnEditFinishEvent -= OnEditFinish;
    }

    public void OnFieldClick()
    {
        // The text is masked in the log when m_isPassword is set.
        Debug.Log("OnClick : " + (m_isPassword ? "***" : m_targetField.text));
        s_activeWrapper = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidSoftKeyboard.ShowInput(m_targetField.text, m_isPassword, "Confirm", "Cancel");
        }
    }

    public void HideInput()
    {
        Debug.Log("HideInput");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidSoftKeyboard.HideInput();
        }
    }

    void OnEditFinish(string content)
    {
        if (s_activeWrapper != this)
        {
            return;
        }
        Debug.Log("OnEditFinish 2 : " + (m_isPassword ? "***" : content));

        m_targetField.text = content;
    }
}
