/*
 * After the base class loads a tier, sets every UIStateImage, UIStateRawImage and UIStateItem
 * under this table to the tier's enum value, so the visuals follow the tier. Start hides the wheel
 * item prefab template.
 */
using UnityEngine;
using UnityEngine.UI;

using GameMessages;

public class JackpotTurnTable : TurnTable
{
    public void Start()
    {
        m_WheelItemPrefab.gameObject.SetActive(false);
    }

    public void LoadTurnTable(TableType type)
    {
        base.LoadTurnTable(type);
        SetUIState(type);
    }
    private void SetUIState(TableType type)
    {
        // Without the includeInactive flag, inactive children such as the hidden prefab keep their
        // old state. Components on this object itself are included.
        UIStateImage[] imgs = GetComponentsInChildren<UIStateImage>();
        if (imgs != null)
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].State = (int)type;
            }
        }
        UIStateRawImage[] rimgs = GetComponentsInChildren<UIStateRawImage>();
        if (rimgs != null)
        {
            for (int i = 0; i < rimgs.Length; i++)
            {
                rimgs[i].State = (int)type;
            }
        }
        UIStateItem[] items = GetComponentsInChildren<UIStateItem>();
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].State = (int)type;
            }
        }
    }
}
