/*
 * Shows a level-reward box, its sprite and a level caption from SetReward; OnOpenClicked opens
 * that box and closes this popup when opening completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRewardUI : MonoBehaviour
{
    public BoxSprite m_Box;

    public Text m_Level;

    public BoxOpenUI m_BoxOpenUI;

    private int m_BoxID;

    public void SetReward(int boxID)
    {
        m_BoxID = boxID;
        m_Box.SetBoxId(boxID);
        // The number shown is whatever MathUtility.ExtractNumbers returns for the box's Desc text.
        m_Level.text = string.Format(Localization.LevelFormat2, MathUtility.ExtractNumbers(LocalResources.BoxTable.Get(boxID).Desc));
    }

    public void OnOpenClicked()
    {
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_BoxID, GameMessages.BoxType.Level, () => { GetComponent<UIPopup>().GoBack(); });
    }
}
