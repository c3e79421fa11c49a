using UnityEngine;
using UnityEngine.UI;

// The VIP frame ("kuang") around a head, with the charm and gift levels written on it.
public class VipKuang : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class writes these texts; whoever shows the frame fills them.
    /// </summary>
    public Text m_CharmLevelTxt;
    public Text m_GiftsLevelTxt;
}
