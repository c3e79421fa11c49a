/*
 * A result-list row for one player. The row shows the avatar, a signed reward amount (or a notice
 * when the reward is zero), an optional tip behind an info button, a played-out mark and a set of
 * skill slots. The Set extension fills every part in one call. The component itself only handles
 * the info button while enabled, applies one text colour, and replays a highlight effect.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using GameMessages;

public class InGameJackpotResultItem : MonoBehaviour
{
    public HeadItem avatar;
    public Text reward;
    public Text notice;
    public RectTransform tip;
    public Button infoButton;
    public Image playedOut;
    public TalentedSkillInfoItem[] skillInfoItems;
    [SerializeField]
    private Transform m_HighlightVFX;

    /// <summary>
    /// The listener is added on enable and removed on disable, so repeated enable cycles keep
    /// exactly one listener.
    /// </summary>
    void OnEnable()
    {
        infoButton.onClick.AddListener(OnInfoButtonClicked);
    }

    void OnDisable()
    {
        infoButton.onClick.RemoveListener(OnInfoButtonClicked);
    }

    private void OnInfoButtonClicked()
    {
        // Flips the tip's visibility on each click; Set decides its starting state through
        // tipShow.
        tip.gameObject.SetActive(!tip.gameObject.activeSelf);
    }

    public Color textColor
    {
        // Reads only the name text's colour, because the setter gives all three texts the same
        // value.
        get { return avatar.m_AccountNameText.color; }
        set
        {
            avatar.m_AccountNameText.color = value;
            reward.color = value;
            notice.color = value;
        }
    }

    public void PlayHighlightVFX()
    {
        // Deactivating first makes the activation below a fresh enable even when the effect was
        // already active.
        m_HighlightVFX.gameObject.SetActive(false);
        m_HighlightVFX.gameObject.SetActive(true);
    }
}

public static class InGameJackpotResultItemExtensions
{
    public static void Set(this InGameJackpotResultItem item, uint roleID, PlayerPublicInfo playerInfo, long reward, Color textColor, SkillInfo[] skills, string tipText = null, bool tipShow = false, bool hideInfoButton = false, bool showPlayedOut = false)
    {
        item.avatar.SetInfo( roleID, playerInfo);
        // A reward of 0 shows the notice instead. A positive reward gets a "+" prefix: 1500
        // becomes "+" plus FormatAmount(1500).
        if (reward != 0)
        {
            if(reward > 0)  item.reward.text = "+" + StringUtility.FormatAmount(reward);
            else item.reward.text = StringUtility.FormatAmount(reward);
            item.reward.gameObject.SetActive(true);
            item.notice.gameObject.SetActive(false);
        }
        else
        {
            item.reward.gameObject.SetActive(false);
            item.notice.gameObject.SetActive(true);
        }
        item.textColor = textColor;
        // An empty tipText hides the info button but leaves the tip's current active state as it
        // was.
        if (!string.IsNullOrEmpty(tipText))
        {
            item.infoButton.gameObject.SetActive(!hideInfoButton);
            item.tip.GetComponentInChildren<Text>().text = tipText;
            item.tip.gameObject.SetActive(tipShow);
        }
        else
        {
            item.infoButton.gameObject.SetActive(false);
        }
        item.playedOut.gameObject.SetActive(showPlayedOut);

        // Slots past skills.Length are hidden, and skills past the slot count are ignored. With 3
        // slots and 2 skills, slots 0 and 1 are filled and slot 2 is hidden.
        for (int i = 0; i < item.skillInfoItems.Length; i++)
        {
            if (i < skills.Length)
            {
                SkillInfo skillInfo = skills[i];
                string suffix = "_s";
                // Icon and quality background are both looked up by name plus "_s". The background
                // name is the enum name of the cast quality value.
                Sprite spriteIcon = SpriteSource.Inst.FindSprite(skillInfo.Icon + suffix);
                TalentedSkillQuality skillQuality = (TalentedSkillQuality)skillInfo.Quality;
                Sprite spriteBackground = SpriteSource.Inst.FindSprite(skillQuality.ToString() + suffix);
                // Shows the name with the id in brackets: skill 12 named Dash gives "Dash[12]".
                string displayName = skillInfo.SkillName + "[" + skillInfo.Id + "]";
                item.skillInfoItems[i].Set(displayName, skillInfo.SkillName, skillInfo.DescInBattle, spriteBackground, spriteIcon);
                item.skillInfoItems[i].gameObject.SetActive(true);
            }
            else
            {
                item.skillInfoItems[i].gameObject.SetActive(false);
            }
        }
    }
}
