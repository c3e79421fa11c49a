/*
 * SetBoxId picks the sprite and resets the box to closed. OpenBox and the Show/Hide pairs only
 * toggle the child objects.
 */
using UnityEngine;
using UnityEngine.UI;

// A reward box's picture (the BoxTable row's icon), shown closed or opened, with its timer icon and glow.
public class BoxSprite : MonoBehaviour
{
    public Image m_Image;
    public GameObject m_Opened;
    public GameObject m_TimeIcon;
    public GameObject m_Effect;

    private int m_BoxId;

    public void SetBoxId(int boxId, string icon = null)
    {
        m_BoxId = boxId;
        // A given icon name overrides the table. With no icon and no table row, FindSprite gets
        // null.
        if (icon == null)
        {
            BoxInfo info = LocalResources.BoxTable.Get(boxId);
            icon = info != null ? info.Icon : null;
        }
        m_Image.sprite = SpriteSource.Inst.FindSprite(icon);
        m_Opened.SetActive(false);
    }

    public void OpenBox()
    {
        m_Opened.SetActive(true);
    }

    public void ShowTimeIcon()
    {
        m_TimeIcon.SetActive(true);
    }

    public void HideTimeIcon()
    {
        m_TimeIcon.SetActive(false);
    }

    public void ShowEff()
    {
        m_Effect.SetActive(true);
    }

    public void ClearEff()
    {
        m_Effect.SetActive(false);
    }
}
