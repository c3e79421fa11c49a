/*
 * Shows one wheel slot. Awake caches the name, icon and selection marker by child path. SetInfo
 * shows the item name, a count line and the icon, and hides the marker. Selected toggles the
 * marker, which JackpotAwardUI uses to highlight the winning grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelItem : MonoBehaviour
{
    private Transform m_EffectSelected;
    private Image m_Icon;
    private Text m_Name;

    void Awake()
    {
        m_Name = transform.Find("Name").GetComponent<Text>();
        m_Icon = transform.Find("Frame/Icon").GetComponent<Image>();
        m_EffectSelected = transform.Find("Selected");
    }

    public void SetInfo(DropItem item, LotteryItem lottery)
    {
        if (m_EffectSelected != null)
        {
            m_EffectSelected.gameObject.SetActive(false);
        }
        string count = string.Empty;
        // A count of 1 shows the name only. Larger counts add the formatted amount in parentheses
        // on a second line.
        if (lottery.ItemCount > 1)
        {
            count = "\n(" + StringUtility.FormatAmount(lottery.ItemCount) + ")";
        }
        m_Name.text = item.Name + count;
        m_Icon.sprite = SpriteSource.Inst.FindSprite(item.Icon);
        // Silver icons take the sprite's native size. Other icons keep the image's current size.
        if (lottery.Entity == (int)Entity.SILVER)
        {
            m_Icon.SetNativeSize();
        }
    }

    public void Selected(bool active)
    {
        if (m_EffectSelected != null)
        {
            m_EffectSelected.gameObject.SetActive(active);
        }
    }
}
