/*
 * Holds the icon, label and button of one reward slot, filled and wired by GloryRoadItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryRoadReward : MonoBehaviour
{
    public Image m_ItemIcon;
    public Text m_ItemText;
    public Button m_ItemButton;
}
