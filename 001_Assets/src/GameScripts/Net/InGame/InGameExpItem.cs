/*
 * Animates an experience bar from the old level and fill to the new ones. SetInfo turns the
 * experience values into fractions and computes the total distance to travel, measured in whole
 * bars. OnAnimate starts the run, Update advances a counter at a speed taken from an
 * AnimationCurve and wraps the bar each time a level is crossed, and ForceFinishAnimate jumps to
 * the final state. The fill is drawn through the _Fill value of a per-instance material copy.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;
using DG.Tweening;
using Spine;

public class InGameExpItem : MonoBehaviour
{
    public Image m_ExpBar;
    public Transform m_Icon;
    public Text m_LevelText;
    public Text m_ExpGainText;

    public float m_DelayAnimate = 0;
    public AnimationCurve m_SpeedToProgress;

    public bool m_PlayOnce = true;
    private Material m_Material;

    private int m_OldLevel = 0;
    private int m_NewLevel = 0;
    private int m_ExpGain = 0;

    private float m_OldPro = 0;
    private float m_NewPro = 0;
    private float m_ChangedPro = 0;
    private float m_ChangedProCnt = 0;

    private bool m_Animating;
    void Awake()
    {
        m_Animating = false;
    }

    void Start()
    {
        bool gradeChanged = GameRuntimeMP.GameOverGradeChanged;
        // The automatic start is skipped when the match ended with a grade change.
        if (!gradeChanged)
        {
            Invoke("OnAnimate", m_DelayAnimate);
        }
        
    }

    void OnEnable()
    {
        // With m_PlayOnce off, every re-enable rewinds the bar to the old progress and replays it
        // after the delay.
        if (!m_PlayOnce)
        {
            SetProgress(m_OldPro);
            Invoke("OnAnimate", m_DelayAnimate);
        }
    }

    void OnDisable()
    {
        CancelInvoke("OnAnimate");
        // Disabling cancels a pending start and snaps to the final values, so a hidden bar never
        // stays part-filled.
        ForceFinishAnimate();
    }

    public void InitExpTransform(bool small)
    {
        if (small == false)
        {
            m_ExpBar.transform.localScale = Vector3.one;
            m_Icon.localScale = Vector3.one;
            this.transform.localPosition = Vector3.zero;
        }
    }

    public void SetInfo(LevelInfo curLevelInfo, LevelInfo newLevelInfo, int addExp)
    {
        if (m_Material == null)
        {
            // The material is copied so that setting _Fill does not change other images that share
            // the original material.
            m_Material = new Material(m_ExpBar.material);
            m_ExpBar.material = m_Material;
        }
        m_ExpGain = addExp;
        m_OldLevel = curLevelInfo.level;
        m_NewLevel = newLevelInfo.level;
        // Progress is curExp / nextExp in float; a nextExp of 0 yields Infinity or NaN rather than
        // an exception.
        m_OldPro = curLevelInfo.curExp * 1.0f / curLevelInfo.nextExp;
        m_NewPro = newLevelInfo.curExp * 1.0f / newLevelInfo.nextExp;
        SetProgress(m_OldPro);
        m_LevelText.text = curLevelInfo.level.ToString();
        if (newLevelInfo.level > curLevelInfo.level)
        {
            // Levels crossed minus the old fill plus the new fill. Example: level 3 at 0.8 to
            // level 5 at 0.3 gives 5 - 3 - 0.8 + 0.3 = 1.5 bars, which is 0.2 to finish level 3, 1
            // for level 4 and 0.3 into level 5.
            m_ChangedPro = newLevelInfo.level - curLevelInfo.level - m_OldPro + m_NewPro;
        }
        else if (newLevelInfo.curExp > curLevelInfo.curExp)
        {
            // When neither branch applies, m_ChangedPro keeps its earlier value (0 at first), so
            // Update ends the run on its first frame.
            m_ChangedPro = m_NewPro - m_OldPro;
        }

    }

    private void SetProgress(float pro)
    {
        // Progress from 0 to 1 maps onto 0.07 to 1, so an empty bar still shows a 7% sliver; 0.5
        // becomes 0.535.
        float percent = 0.07f + pro * (1.0f - 0.07f);
        if (m_Material != null)
        {
            m_Material.SetFloat("_Fill", Mathf.Clamp01(percent));
        }
    }

    public void OnAnimate()
    {
        // A run already in progress is not restarted.
        if (m_Animating)
            return;
        SetProgress(m_OldPro);
        m_ChangedProCnt = 0;
        m_Animating = true;
        var number = m_ExpGainText.GetComponent<UINumberEffect>();
        if (number != null)
        {
            number.SetNum(m_ExpGain);
            number.Animate(0);
        }
    }

    public void ForceFinishAnimate()
    {
        if (m_Animating)
        {
            m_Animating = false;
            m_ExpGainText.GetComponent<UINumberEffect>().ForceFinish();
        }
        else
        {
            // With no run active, the gain text is written directly as "+" followed by the amount.
            m_ExpGainText.text = "+" + m_ExpGain;
        }

        SetProgress(m_NewPro);
        if (m_LevelText != null)
        {
            m_LevelText.text = m_NewLevel.ToString();
        }
    }

    void Update()
    {
        if (m_Animating)
        {
            // The curve is sampled at the distance already travelled, so speed can change along
            // the run. Unscaled delta keeps the bar moving even when Time.timeScale is 0.
            float spd = m_SpeedToProgress.Evaluate(m_ChangedProCnt);
            float addProg = spd * Time.unscaledDeltaTime;
            m_ChangedProCnt += addProg;
            float newProg = m_OldPro + m_ChangedProCnt;
            // Whole bars passed are added to the old level for display and removed from the fill.
            // Example: 0.8 + 0.5 = 1.3 shows old level + 1 with a fill of 0.3. Exactly 1.0 is
            // shown as a full bar.
            if (newProg > 1.0f)
            {
                int changedLevel = Mathf.FloorToInt(newProg);
                m_LevelText.text = (m_OldLevel + changedLevel).ToString();
                newProg = newProg - changedLevel;
            }
            SetProgress(newProg);

            // Any overshoot on the last frame is replaced by the exact final fill.
            if (m_ChangedProCnt >= m_ChangedPro)
            {
                m_Animating = false;
                SetProgress (m_NewPro);
            }
        }
    }

}
