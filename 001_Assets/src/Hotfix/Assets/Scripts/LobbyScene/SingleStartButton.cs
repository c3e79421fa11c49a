/*
 * Start button that forwards clicks to GameLobbyUI.Inst.OnStartGameClicked when a lobby UI
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Button))]
public class SingleStartButton : MonoBehaviour
{
    public static SingleStartButton Inst;
    private Button m_Button;

    void Awake()
    {
        Inst = this;
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OnClicked);
    }

    void OnClicked()
    {
        GameMessages.GamePlayMode mode = (GameMessages.GamePlayMode)LocalPlayerDatabase.PlayerInfo.matchMode;
        GameMessages.GamePlayMode inGameMode = (GameMessages.GamePlayMode)LocalPlayerDatabase.PlayerInfo.inGamePlayMode;
        if (mode != GameMessages.GamePlayMode.NONE || inGameMode != GameMessages.GamePlayMode.NONE)
        {
            StartGame();
        }
        else
        {
            StartGame();
        }
    }

    void StartGame()
    {
        // With no GameLobbyUI instance the click does nothing.
        if (GameLobbyUI.Inst != null)
        {
            GameLobbyUI.Inst.OnStartGameClicked();          //新开始按钮
        }
    }
}
