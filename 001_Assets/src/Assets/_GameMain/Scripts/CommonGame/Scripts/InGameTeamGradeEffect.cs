/*
 * Animates a change of grade on the GradeItem on the same object. SetGrade looks up the old and
 * new grade mappings, shows the old grade, and schedules OnAnimate after m_AnimateDelay. A gained
 * star within the same grade flies an image into the next star slot. A higher grade id spawns the
 * grade-up effect and applies the new grade later. Both paths end by raising m_OnComplete.
 * Disabling the object cancels any pending invokes.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameTeamGradeEffect : MonoBehaviour
{
    public GameObject m_StarUpPrefab;
    public float m_MoveDuration = 0.2f;
    public float m_MovingImageScale = 4f;
    public float m_GradeUpDuration = 4.3f;
    public float m_AnimateDelay = 0.5f;
    public bool m_PlayOnce = true;
    public Image m_MovingImage;
    public GameObject m_GradeUpPrefab;

    public AudioItem m_StarUpAudio;
    public AudioItem m_GradeUpAudio;

    public UnityEvent m_OnComplete;

    /// <summary>
    /// Both mappings are filled by SetGrade and read later by OnAnimate.
    /// </summary>
    GradeMappingInfo m_OldMapping;
    GradeMappingInfo m_NewMapping;
    int m_NewGrade;
    GradeItem m_GradeItem;
    Vector3 m_StartPosition;


    void Awake()
    {
        m_GradeItem = GetComponent<GradeItem>();
    }

    void OnEnable()
    {
    }
    
    void OnDisable()
    {
        // Stops a pending animation, grade change or completion from firing after the object is
        // hidden.
        CancelInvoke();
    }

    void OnAnimate()
    {
        // Within one grade, only a higher star count animates. An equal or lower star count does
        // nothing and raises no completion.
        if (m_OldMapping.GradeId == m_NewMapping.GradeId) // 加星
        {
            if (m_NewMapping.Star > m_OldMapping.Star)
            {
                Transform nextStar;
                // The target slot is m_Progress when the new mapping's StarCount is above zero,
                // and m_Progress − 1 otherwise.
                if (m_NewMapping.StarCount > 0)
                    nextStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress);
                else
                    nextStar = m_GradeItem.m_GradeStars.GetProgressItem(m_GradeItem.m_GradeStars.m_Progress - 1);

                m_MovingImage.gameObject.SetActive(true);
                // The image starts at startPos scaled by m_MovingImageScale, then shrinks to 1
                // while moving over m_MoveDuration.
                m_MovingImage.rectTransform.localScale = new Vector3(
                    m_MovingImageScale, m_MovingImageScale, m_MovingImageScale);
                m_MovingImage.transform.position = m_StartPosition;

                m_MovingImage.transform.DOScale(1, m_MoveDuration);
                m_MovingImage.transform.DOMove(nextStar.position, m_MoveDuration).OnComplete(
                    delegate ()
                    {
                    // The new grade is applied only when the image arrives, so the star appears at
                    // the end of the flight.
                    InvokeSetNewGrade();
                    m_MovingImage.gameObject.SetActive(false);
                    GameObject starUp = GameObject.Instantiate<GameObject>(m_StarUpPrefab);
                    starUp.SetActive(true);
                    starUp.transform.SetParent(nextStar, true);
                    starUp.transform.position = nextStar.position;
                    InvokeOnComplete();
                    SoundManager.PlayOnce(m_StarUpAudio);
                    });

            }
        }
        else if (m_NewMapping.GradeId > m_OldMapping.GradeId)
        {
            GameObject gradeUp = GameObject.Instantiate<GameObject>(m_GradeUpPrefab);
            gradeUp.SetActive(true);
            gradeUp.transform.SetParent(m_GradeItem.transform, true);
            gradeUp.transform.position = m_GradeItem.m_GradeDesc.transform.position;

            SoundManager.PlayOnce(m_GradeUpAudio);
            
            // With the defaults, completion fires after 1 s, while the new grade is shown only
            // after 4.3 s.
            Invoke("InvokeSetNewGrade", m_GradeUpDuration);
            Invoke("InvokeOnComplete", 1f);
        }
    }

    void InvokeSetNewGrade()
    {
        m_GradeItem.SetGrade(m_NewGrade);
    }

    /// <summary>
    /// Must run after Awake, because it uses the GradeItem found there. The old grade is shown at
    /// once and the change follows m_AnimateDelay later.
    /// </summary>
    public void SetGrade(int oldGrade, int newGrade, Vector3 startPos)
    {
        Debugger.Log("oldGrade = " + oldGrade + " , newGrade = " + newGrade);
        LocalResources.GetGradeInfo(oldGrade, out m_OldMapping);
        LocalResources.GetGradeInfo(newGrade, out m_NewMapping);

        m_NewGrade = newGrade;
        m_GradeItem.SetGrade(oldGrade);
        m_StartPosition = startPos;
        
            Invoke("OnAnimate", m_AnimateDelay);
    }

    public void InvokeOnComplete()
    {
        // Listeners run once per completed animation.
        if (m_OnComplete != null)
        {
            m_OnComplete.Invoke();
        }
    }
}
