/*
 * A Button-based skill entry with a label, a description, an icon over a background and an
 * optional tip panel. displayTip reads and writes the tip object's own active flag, and tintColor
 * gives the icon and background the same color.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TalentedSkillInfoItem : Button, IPointerEnterHandler, IPointerExitHandler {
    public Text label;
    public Text description;
    public Image icon;
    public Image background;
    [SerializeField] RectTransform m_Tip;

    public bool displayTip {
        get { return m_Tip.gameObject.activeSelf; }
        set { m_Tip.gameObject.SetActive(value); }
    }

    public Color tintColor {
        set {
            icon.color = value;
            background.color = value;
        }
    }

    protected override void OnEnable() {
        base.OnEnable();
        // Adding the listener here and removing it in OnDisable keeps repeated enable cycles from
        // stacking duplicate listeners.
        onClick.AddListener(OnPointerClick);
    }

    protected override void OnDisable() {
        base.OnDisable();
        onClick.RemoveListener(OnPointerClick);
    }

    private void OnPointerClick() {
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
    }
}

public static class TalentedSkillInfoItemExtensions {
    /// <summary>
    /// Fills an item in one call; name renames the item's GameObject, and the background and icon
    /// take separate sprites.
    /// </summary>
    public static void Set(this TalentedSkillInfoItem item,
        string name, string labelText, string descriptionText, Sprite backgroundSprite, Sprite iconSprite) {
        item.name = name;
        item.label.text = labelText;
        item.description.text = descriptionText;
        item.icon.sprite = iconSprite;
        item.background.sprite = backgroundSprite;
    }
}
