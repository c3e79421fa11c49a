/*
 * Shows a checkmark toggle for the auto accelerate setting, used only in battle royale mode. A
 * click flips the checkmark, writes its state to GameSettings.Inst.AccelarateEnable, saves
 * settings and shows a tip. OnAccelarateChanged keeps the checkmark in step when the setting
 * changes elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameAutoAccelarateButton : MonoBehaviour
{
    public GameObject m_Gou;

    void Awake()
    {
        if (GameRuntimeMP.BattleRoyaleMode == false)
        {
            // Deactivating in Awake keeps Start from running, so no click listener is added
            // outside battle royale mode.
            gameObject.SetActive(false);
        }
        else
        {
            if (GameSettings.Inst != null)
            {
                GameSettings.Inst.OnAccelarateChanged += this.OnAccelarateChanged;
            }
        }
    }

    void Start()
    {
        m_Gou.SetActive(GameSettings.Inst.AccelarateEnable);
        var btn = GetComponent<Button>();
        btn.onClick.AddListener(this.OnClicked);
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnAccelarateChanged -= this.OnAccelarateChanged;
        }
    }

    void OnAccelarateChanged()
    {
        m_Gou.SetActive(GameSettings.Inst.AccelarateEnable);
    }

    void OnClicked()
    {
        m_Gou.SetActive(!m_Gou.activeSelf);
        string tips = m_Gou.activeSelf ? Localization.TipsAccelarateOn : Localization.TipsAccelarateOff;
        GameSettings.Inst.AccelarateEnable = m_Gou.activeSelf;
        GameSettings.Inst.SavePlayerSettings();
        UILobby.Current.ShowTips(tips);
    }
}
