/*
 * Two list-entry views. RoomItem shows a jackpot room's entry range, ticket, base score and
 * quality background, and its Awake adds a listener that shows the hover effect on pointer enter
 * and hides it on exit. SkillItem fills a description and three sprites from a SkillInfo and can
 * show or hide its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomItem : MonoBehaviour
{
    public Text m_EnterConditionTxt;
    public Text m_TicketTxt;
    public Text m_BaseScoreTxt;
    public UIStateRawImage m_Bg;
    public GameObject m_Effect;

    void Awake()
    {
        var listener = gameObject.AddComponent<EventTriggerListener>();
        listener.onEnter = OnPointEnter;
        listener.onExit = OnPointExit;
    }

    void Start()
    {
        m_Effect.SetActive(false);
    }

    public void SetInfo(JackpotRoomInfo info)
    {
        m_EnterConditionTxt.text = GetEnterConditionTips(info);
        // The ticket text is optional, so room entries without one skip it.
        if (m_TicketTxt != null)
        {
            m_TicketTxt.text = StringUtility.FormatAmount(info.Ticket);
        }
        m_BaseScoreTxt.text = info.BaseScore.ToString();
        // Quality is 1-based, so quality 1 selects background state 0.
        m_Bg.State = info.Quality - 1;
    }

    private string GetEnterConditionTips(JackpotRoomInfo info)
    {
        // A MaxSugarBean of 0 means there is no upper bound, giving the "above" text. Min 1000 and
        // max 5000 give the two formatted amounts joined by "-".
        if (info.MaxSugarBean == 0)
        {
            return string.Format(Localization.AboveFormat, StringUtility.FormatAmount(info.MinSugarBean));
        }
        else
        {
            return string.Format("{0}-{1}", StringUtility.FormatAmount(info.MinSugarBean), StringUtility.FormatAmount(info.MaxSugarBean));
        }
    }

    private void OnPointEnter()
    {
        m_Effect.SetActive(true);
    }

    private void OnPointExit()
    {
        m_Effect.SetActive(false);
    }
}

public class SkillItem : MonoBehaviour
{
    public Image m_IconImg;
    public Text m_SkillDescTxt;
    public Image m_QualityImg;
    public Image m_CategoryImg;

    public void SetInfo(SkillInfo info)
    {
        // A null info leaves the previous content shown.
        if (info != null)
        {
            m_SkillDescTxt.text = info.Desc;
            m_IconImg.sprite = SpriteSource.Inst.FindSprite(info.Icon);
            // The quality enum's name is used as the sprite name.
            m_QualityImg.sprite = SpriteSource.Inst.FindSprite(((GameMessages.TalentedSkillQuality)info.Quality).ToString());
            m_CategoryImg.sprite = SpriteSource.Inst.FindSprite(info.DescIcon);
        }
    }

    public void Show(bool show)
    {
        // The last two children are never touched. With five children, only 0 to 2 toggle, and
        // with two or fewer nothing changes.
        for (int i = 0; i < transform.childCount - 2; i++)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            if (obj != null)
            {
                obj.SetActive(show);
            }
        }
    }
}
