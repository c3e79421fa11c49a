/*
 * Plays a grade change on the sibling GradeItem: star loss, star gain, grade up, grade down, or
 * unlocking from a negative grade. SetGrade limits each step to one grade and remembers the final
 * target. OnAnimate, started after m_AnimateDelay, picks the effect from the old and new mappings
 * and schedules InvokeSetNewGrade and InvokeOnComplete. InvokeOnComplete chains another SetGrade
 * and OnAnimate step until the final grade is reached and only then fires m_OnComplete, so a
 * multi-grade jump plays as consecutive single steps.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMessages;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class InGameGradeEffect : MonoBehaviour
{
    public GameObject m_StarUpLightPrefab;
    public List<Transform> m_MoveFromPoints = new List<Transform>();
    public Image m_MovingImage;
    public GameObject m_GradeUpPrefab;
    public GameObject m_GradeUpLightPrefab;
    public GameObject m_GradeDownPrefab;
    public AudioItem m_GradeUpAudio;

    public float m_LightDuration = 1.0f;
    public float m_MoveDuration = 0.2f;

    public float m_GradeUpDuration = 4.3f;
    public float m_GradeDownDuration = 1.0f;

    public float m_AnimateDelay = 2.4f;

    public bool m_PlayOnce = true;

    private GradeMappingInfo m_OldMapping;
    private GradeMappingInfo m_NewMapping;

    private int m_FinalNewGrade;
    private int m_NewGrade;
    private GradeItem m_GradeItem;
    private bool m_Showed;
    public UnityEvent m_OnComplete;

    void Awake()
    {
        m_GradeItem = GetComponent<GradeItem>();
    }

    void OnEnable()
    {
        // The animation is scheduled only on the first enable; later enables just show the final
        // grade, because m_Showed is never reset.
        if (!m_Showed)
        {
            m_Showed = true;
            Invoke("OnAnimate", m_AnimateDelay);
        }
        else
        {
            m_GradeItem.SetGrade(m_FinalNewGrade);
        }
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Replaces any pending start with one at the new delay.
    /// </summary>
    public void StartDelay(float delay)
    {
        m_AnimateDelay = delay;
        CancelInvoke("OnAnimate");
        Invoke("OnAnimate", m_AnimateDelay);
    }
    private void OnAnimate()
    {
        // Nothing plays until SetGrade has loaded both mappings.
        if (m_OldMapping == null || m_NewMapping == null)
            return;
        //特殊情况：段位从未晋升改为负（解段位瞬间）
        if (m_GradeItem.Grade < 0 && m_NewGrade > m_GradeItem.Grade && m_GradeItem.m_Locked != null)
        {
            // Unlock case: the shown grade is negative, the target is higher, and a locked marker
            // exists. The grade-up burst appears over that marker, the grade is set after
            // m_GradeUpDuration, and completion fires at a fixed 4 seconds.
            var gradeup = GameObject.Instantiate(m_GradeUpPrefab);
			gradeup.SetActive(true);
            gradeup.transform.SetParent(m_GradeItem.transform, false);
            gradeup.transform.position = m_GradeItem.m_Locked.transform.position;
            SoundManager.PlayOnce(m_GradeUpAudio);
            Invoke("InvokeSetNewGrade", m_GradeUpDuration);
            Invoke("InvokeOnComplete", 4);
        }

        else if (m_OldMapping.GradeId == m_NewMapping.GradeId)
        {
            // Same grade id, so only stars differ. A drop plays the down effect on one star, a
            // rise moves or flashes onto the next star, and equal stars complete at once.
            if (m_NewMapping.Star < m_OldMapping.Star)
            {

                Transform downStar;
                // The star slot is index m_Progress when the new mapping's StarCount is above 0,
                // otherwise m_Progress - 1.
                if (m_NewMapping.StarCount > 0)
                {
                    downStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress);
                }
                else
                {
                    downStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress - 1);
                }

				if (m_GradeDownPrefab != null) {
					var gradedown = GameObject.Instantiate (m_GradeDownPrefab);
					gradedown.SetActive(true);
					gradedown.transform.SetParent (downStar, false);
				}

                // Grade update and completion share the same m_GradeDownDuration delay.
                Invoke("InvokeSetNewGrade", m_GradeDownDuration);
                Invoke("InvokeOnComplete", m_GradeDownDuration);
            }
            else if (m_NewMapping.Star > m_OldMapping.Star)
            {
                Transform nextStar;
                if (m_NewMapping.StarCount > 0)
                {
                    nextStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress);
                }
                else
                {
                    nextStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress - 1);
                }

                // Without a moving image or source points, the light appears directly on the star
                // with no flight.
                if (m_MovingImage == null || m_MoveFromPoints == null || m_MoveFromPoints.Count == 0)
                {
                    var light = GameObject.Instantiate(m_StarUpLightPrefab);
					light.SetActive(true);
                    light.transform.SetParent(nextStar, false);
                    Invoke("InvokeOnComplete", m_LightDuration);
                    Invoke("InvokeSetNewGrade", m_LightDuration * 0.5f);

                }
                else
                {
                    Vector3 from = Vector3.zero;
                    // Takes the first active source point and removes it, so each later star gain
                    // in a chained run starts from a different point. If none is active, the
                    // flight starts at the world origin. Once the list is empty, later steps use
                    // the light-only branch.
                    for(int i = 0; i < m_MoveFromPoints.Count; i++)
                    {
                        var thePoint = m_MoveFromPoints[i];
                        if (thePoint.gameObject.activeSelf)
                        {
                            from = thePoint.position;
                            m_MoveFromPoints.RemoveAt(i);
                            break;
                        };
                    }

                    m_MovingImage.gameObject.SetActive(true);
                    m_MovingImage.transform.position = from;
                    m_MovingImage.transform.DOMove(nextStar.position, m_MoveDuration)
                        .OnComplete(() =>
                    {
                        m_MovingImage.gameObject.SetActive(false);
                        var light = GameObject.Instantiate(m_StarUpLightPrefab);
						light.SetActive(true);
                        light.transform.SetParent(nextStar, false);
                        // The grade changes halfway through the light and completion follows at
                        // its end; with the default 1.0 that is 0.5 s and 1.0 s.
                        Invoke("InvokeOnComplete", m_LightDuration);
                        Invoke("InvokeSetNewGrade", m_LightDuration * 0.5f);
                        return;
                    });
                }

            }
            else
            {
                InvokeOnComplete();
            }
        }
        else if (m_NewMapping.GradeId > m_OldMapping.GradeId)
        {
            // Grade id rose: a burst plays on the grade icon and a light plays on the stars'
            // parent, with the same timing as the unlock case.
            var gradeup = GameObject.Instantiate(m_GradeUpPrefab);
            gradeup.SetActive(true);
            gradeup.transform.SetParent(m_GradeItem.transform, false);
            gradeup.transform.position = m_GradeItem.m_GradeIcon.transform.position;

			var light = GameObject.Instantiate(m_GradeUpLightPrefab);
			light.SetActive(true);
            light.transform.SetParent(m_GradeItem.m_GradeStars.transform.parent, false);

            SoundManager.PlayOnce(m_GradeUpAudio);
            Invoke("InvokeSetNewGrade", m_GradeUpDuration);
            Invoke("InvokeOnComplete", 4);
        }
        else
        {
            // Grade id fell: no effect is spawned, only the two timers run.
            Invoke("InvokeSetNewGrade", m_GradeDownDuration);
            Invoke("InvokeOnComplete", m_GradeDownDuration);
        }

    }

    private void InvokeSetNewGrade()
    {
        m_GradeItem.SetGrade(m_NewGrade);
    }

    /// <summary>
    /// Clamps the step to one grade. Example: old 3, new 6 becomes 3 to 4 with final 6; the chained
    /// calls then run 4 to 5 and 5 to 6. Each call also resets the GradeItem to the step's old
    /// grade.
    /// </summary>
    public void SetGrade(int oldGrade, int newGrade)
    {
        m_FinalNewGrade = newGrade;

        if (newGrade - oldGrade >= 2)
        {
            newGrade = oldGrade + 1;
        }
        else if (oldGrade - newGrade >= 2)
        {
            newGrade = oldGrade - 1;
        }

        LocalResources.GetGradeInfo(oldGrade, out m_OldMapping);
        LocalResources.GetGradeInfo(newGrade, out m_NewMapping);
        m_NewGrade = newGrade;
        m_GradeItem.SetGrade(oldGrade);
    }

    public void ForceFinishAnimate()
    {
        // Runs only if the shown grade differs from the final one. It cancels every pending
        // Invoke, and InvokeOnComplete then finds the step equal to the final grade and fires
        // m_OnComplete.
        if (m_GradeItem.Grade != m_FinalNewGrade)
        {
            m_NewGrade = m_FinalNewGrade;
            m_GradeItem.SetGrade(m_FinalNewGrade);
            CancelInvoke();
            InvokeOnComplete();
        }
    }

    private void InvokeOnComplete()
    {
        // The final grade is not reached yet, so the next single-grade step starts immediately,
        // without m_AnimateDelay.
        if (m_FinalNewGrade != m_NewGrade)
        {
            SetGrade(m_NewGrade, m_FinalNewGrade);
            OnAnimate();
        }
        else
        {
            if (m_OnComplete != null)
                m_OnComplete.Invoke();
        }
    }
}
