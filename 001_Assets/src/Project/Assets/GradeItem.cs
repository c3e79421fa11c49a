/*
 * Draws one grade badge in several layouts, and the optional fields that are assigned decide which
 * parts appear. A negative grade shows the locked state with the unlock level and hides everything
 * else. Otherwise LocalResources.GetGradeInfo turns the grade into a GradeInfo row and a mapping
 * with star data. The row Id puts the grade in the godly range (13 to 17) or the glory range (18
 * and up), and each range changes the title sprite, rank number and digit font. Initialize runs on
 * the first SetGrade and keeps the prefab's godly font and sprite so they can be put back later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeItem : MonoBehaviour
{
    /// <summary>
    /// Row Ids from 13 up to 17 count as godly; 18 and above count as glory.
    /// </summary>
    private const int GODLY_START_ID = 13;
    private const int GLORY_START_ID = 18;
    public Text m_GradeName;
    public Image m_GradeIcon;
    public UIProgressImage m_GradeStars;
    public Text m_CountText;
    public GameObject m_Locked;
    public Text m_GodlyRankTxt;
    public GameObject m_GodlyGrade;
    public Image m_GradeDesc;

    /// <summary>
    /// Copies of the prefab's original font and sprite, taken once in Initialize, because SetGrade
    /// later overwrites them with the glory versions.
    /// </summary>
    private Font m_GodlyFont;
    private Sprite m_WordGodlyGradeSprite;
    private bool m_Initialized;
    private int m_GradeId;
    /// <summary>
    /// Shared by all badges and loaded from Resources on first use.
    /// </summary>
    private static Font m_GloryNumberFont;

    void Initialize()
    {
        if (m_Initialized)
        {
            return;
        }

        if (m_GodlyRankTxt != null)
        {
            m_GodlyFont = m_GodlyRankTxt.font;
        }
        if (m_GodlyGrade != null)
        {
            m_WordGodlyGradeSprite = m_GodlyGrade.GetComponent<Image>().sprite;
        }
        m_Initialized = true;
    }

    public int Grade
    {
        get
        {
            // Returns the raw value passed to SetGrade, not the resolved row Id.
            return m_Grade;
        }
        set
        {
            SetGrade(value);
        }
    }

    int m_Grade;
    public void SetGrade(int _grade)
    {
        Initialize();

        // Stored before the locked check, so Grade also reports negative values.
        m_Grade = _grade;

        //没有分数的情况下，开启赛季开关
        if (_grade < 0)
        {
            if (m_Locked != null)
            {
                m_Locked.SetActive(true);
                // Writes the unlock level into the first Text under the lock, including an
                // inactive one.
                m_Locked.GetComponentInChildren<Text>(true).text = string.Format(Localization.GradeUnlockTips, LocalPlayerDatabase.Settings.gradeUnlockLevel);
            }
            if (m_GradeName != null)
            {
                m_GradeName.enabled = false;
            }
            if (m_GradeIcon != null)
            {
                m_GradeIcon.gameObject.SetActive(false);
            }
            if (m_GradeStars != null)
            {
                m_GradeStars.gameObject.SetActive(false);
            }
            if (m_GradeDesc != null)
            {
                m_GradeDesc.gameObject.SetActive(false);
            }
            if (m_GodlyGrade != null)
            {
                m_GodlyGrade.gameObject.SetActive(false);
            }
            if (m_GodlyRankTxt != null)
            {
                m_GodlyRankTxt.gameObject.SetActive(false);
            }
            return;
        }

        GradeMappingInfo gradeMapping;
        GradeInfo gradeInfo = LocalResources.GetGradeInfo(_grade, out gradeMapping);
        // Row Id that drives IsGradeGodly and IsGradeGlory below.
        m_GradeId = gradeInfo.Id;

        // An assigned m_GradeDesc selects the sprite-title layout; otherwise a coloured text name
        // is used.
        if (m_GradeDesc != null)
        {
            //文字名+数值的表示
            m_GradeDesc.sprite = SpriteSource.Inst.FindSprite(gradeInfo.NameIcon);
            m_GradeDesc.gameObject.SetActive(true);

            //大神称号
            if (m_GodlyGrade != null)
            {
                m_GodlyGrade.SetActive(IsGradeGodly || IsGradeGlory);

                if (IsGradeGodly)
                {
                    m_GodlyGrade.GetComponent<Image>().sprite = m_WordGodlyGradeSprite;
                }
                else if (IsGradeGlory)
                {
                    m_GodlyGrade.GetComponent<Image>().sprite = SpriteSource.Inst.FindSprite("GloryDuan");
                }
            }

            //大神等级数值
            if (m_GodlyRankTxt != null)
            {
                m_GodlyRankTxt.gameObject.SetActive(IsGradeGodly || IsGradeGlory);
                if (IsGradeGodly)
                {
                    m_GodlyRankTxt.font = m_GodlyFont;
                    // The rank counts from the start of its range, so Id 15 shows 2, Id 20 also
                    // shows 2, and the first Id of each range shows 0.
                    m_GodlyRankTxt.text = (gradeInfo.Id - GODLY_START_ID).ToString();
                }
                else if (IsGradeGlory)
                {
                    m_GodlyRankTxt.font = GloryNumberFont;
                    m_GodlyRankTxt.text = (gradeInfo.Id - GLORY_START_ID).ToString();
                }
            }
        }
        else if (m_GradeName != null)
        {
            //文字的表示
            m_GradeName.enabled = true;
            m_GradeName.text = gradeInfo.Name;
            m_GradeName.color = gradeInfo.Color;
            Outline outline = m_GradeName.GetComponent<Outline>();
            if (outline != null)
            {
                outline.effectColor = gradeInfo.OutLineColor;
            }
        }

        if (m_GradeIcon != null)
        {
            m_GradeIcon.gameObject.SetActive(true);
            m_GradeIcon.sprite = SpriteSource.Inst.FindSprite(gradeInfo.Icon);
        }

        //星级
        if (m_GradeStars != null)
        {
            m_GradeStars.gameObject.SetActive(true);
            // With StarCount above 0, the stars fill to Star out of StarCount; otherwise the bar
            // shows full and Star is printed as a number.
            if (gradeMapping.StarCount > 0)
            {
                m_GradeStars.m_Progress = gradeMapping.Star;
                m_GradeStars.m_MaxProgress = gradeMapping.StarCount;
                m_GradeStars.UpdateProgress();
                if (m_CountText != null)
                {
                    m_CountText.gameObject.SetActive(false);
                }
            }
            else
            {
                int count = gradeMapping.Star;
                m_GradeStars.m_Progress = 1;
                m_GradeStars.m_MaxProgress = 1;
                m_GradeStars.UpdateProgress();
                if (m_CountText != null)
                {
                    m_CountText.gameObject.SetActive(true);
                    m_CountText.text = count.ToString();
                    // In the sprite layout the number takes the range font; in the text layout it
                    // takes the grade's colours.
                    if (m_GradeDesc != null)
                    {
                        if (IsGradeGodly)
                        {
                            m_CountText.font = m_GodlyFont;
                        }
                        else if (IsGradeGlory)
                        {
                            m_CountText.font = GloryNumberFont;
                        }
                    }
                    else
                    {
                        m_CountText.color = gradeInfo.Color;
                        Outline outline = m_CountText.GetComponent<Outline>();
                        if (outline != null)
                        {
                            outline.effectColor = gradeInfo.OutLineColor;
                        }
                    }
                }
            }
        }

        if (m_Locked != null)
        {
            // Clears a lock left over from an earlier negative grade.
            m_Locked.SetActive(false);
        }
    }

    bool IsGradeGodly
    {
        get
        {
            // True for 13 <= Id < 18.
            return GLORY_START_ID > m_GradeId && m_GradeId >= GODLY_START_ID;
        }
    }

    bool IsGradeGlory
    {
        get
        {
            return m_GradeId >= GLORY_START_ID;
        }
    }

    static Font GloryNumberFont
    {
        get
        {
            if (m_GloryNumberFont == null)
            {
                m_GloryNumberFont = Resources.Load<Font>("Font/GloryNumber");
            }
            return m_GloryNumberFont;
        }
    }
}
