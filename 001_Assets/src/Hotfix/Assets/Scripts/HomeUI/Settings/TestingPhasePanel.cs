/*
 * Test panel that shows the device ID and lets a tester replace the tourist ID. The ID is saved to
 * PlayerPrefs under "TestingPhase" and to LocalPlayerDatabase, testing info is reset, and the
 * loading scene is reloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestingPhasePanel : MonoBehaviour
{
    public string m_LoadingScene;

    public Text m_Text;

    public InputField m_InputField;

    void OnEnable()
    {
        m_Text.text = VirtualUniqueDeviceID.ID;
        m_InputField.text = LocalPlayerDatabase.TestingPhaseTouristID;
    }

    public void OnChangeTouristID()
    {
        string id = m_InputField.text.Trim();
        // Trim never returns null, so the effective check is for empty or whitespace-only input.
        if (id == null || id == string.Empty)
        {
            UILobby.Current.ShowTips(Localization.InvalidInputTips);
            return;
        }
        PlayerPrefs.SetString("TestingPhase", id);
        LocalPlayerDatabase.TestingPhaseTouristID = id;
        Reload();
    }

    public void Copy()
    {
        ClipboardTool.CopyToSystemClipboard(m_Text.text);
        UILobby.Current.ShowTips(Localization.CopySuccess);
    }

    public void Reduction()
    {
        // Restores the tourist ID to the device ID and reloads the same way as a manual change.
        PlayerPrefs.SetString("TestingPhase", VirtualUniqueDeviceID.ID);
        LocalPlayerDatabase.TestingPhaseTouristID = VirtualUniqueDeviceID.ID;
        Reload();
    }

    void Reload()
    {
        OfflineManager.Inst.ResetTestingInfo();

        UILobby.Current.ShowTips(Localization.MsgBoxTouristLogin);
        UILobby.Current.ShowWait(true);
        // The scene load is delayed 0.5 s by method name, after the tip and wait indicator have
        // been shown.
        Invoke("DoReLoad", 0.5f);
    }

    void DoReLoad()
    {
        SceneManager.LoadScene(m_LoadingScene);
    }
}
