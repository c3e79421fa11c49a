/*
 * Cross-fades between background variants held in m_ResidentBackGrounds and pans their shared
 * parent. ChangeResidentBackGround fades the current variant out and the chosen one in through
 * TweenResident. TweenResident drives a child CanvasGroup with DOTween, sets a SpriteRendererGroup
 * alpha directly and toggles particle objects. It deactivates the faded-out variant when its tween
 * ends. Inst holds the last instance that woke.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ChangeBackGround : MonoBehaviour
{
    public static ChangeBackGround Inst;
    public GameObject m_Residents;
    public GameObject[] m_ResidentBackGrounds;
    public float DuartionTime;
    public AudioItem m_ChangeSound;
    private int CurrentresidentIndex;
    private GameObject m_CurrentResident;
    private List<ParticleSystem> m_ParticleSystems = new List<ParticleSystem>();

    private void Awake()
    {
        Inst = this;
        // The index starts at 0, so the first entry is the initial variant and the array must not
        // be empty.
        this.m_CurrentResident = this.m_ResidentBackGrounds[this.CurrentresidentIndex];
    }

    public void ChangeResidentBackGround(int residentIndex, bool noFade = false)
    {
        // Nothing happens, and no sound plays, when m_Residents is unset or the index is already
        // current.
        if ((this.m_Residents != null) && (this.CurrentresidentIndex != residentIndex))
        {
            this.TweenResident(this.m_CurrentResident, 0f, noFade);
            this.m_CurrentResident = this.m_ResidentBackGrounds[residentIndex];
            this.TweenResident(this.m_CurrentResident, 1f, noFade);
            this.CurrentresidentIndex = residentIndex;
            if (this.m_ChangeSound != null)
            {
                SoundManager.PlayOnce(this.m_ChangeSound);
            }
        }
    }

    private void TweenResident(GameObject resident, float targetAlpha, bool noFade)
    {
        if (resident != null)
        {
            // Only a target near 1 activates the object. A target near 0 disables particles now
            // and the object once the fade completes.
            if (targetAlpha > 0.999f)
            {
                resident.SetActive(true);
            }
            CanvasGroup componentInChildren = resident.GetComponentInChildren<CanvasGroup>(false);
            SpriteRendererGroup group2 = resident.GetComponentInChildren<SpriteRendererGroup>(false);
            if (componentInChildren != null)
            {
                if (targetAlpha < 0.0001f)
                {
                    this.DisableParticles(resident, this.m_ParticleSystems);
                }
                else
                {
                    this.ActivateParticles(resident, this.m_ParticleSystems);
                }
                // Killing without completing drops an earlier fade's OnComplete, so a quick switch
                // back cannot deactivate a variant that is fading in again.
                componentInChildren.DOKill(false);
                Tweener t = componentInChildren.DOFade(targetAlpha, this.DuartionTime);
                if (targetAlpha < 0.0001f)
                {
                    t.OnComplete(delegate {
                        this.DisableGameObject(resident);
                    });
                }
                if (noFade)
                {
                    // Complete jumps to the end value and fires OnComplete at once, so a fade-out
                    // with noFade deactivates the object immediately.
                    t.Complete();
                }
            }
            if (group2 != null)
            {
                group2.m_Alpha = targetAlpha;
            }
        }
    }

    public Tweener PanBackground(float offset, float duration)
    {
        if (this.m_Residents != null)
        {
            // Returns null when m_Residents is unset, so callers must check before chaining.
            return this.m_Residents.transform.DOLocalMoveX(offset, duration, false);
        }
        return null;
    }

    private void DisableGameObject(GameObject go)
    {
        if (go != null)
        {
            go.SetActive(false);
            // Particle objects are switched back on under the inactive variant, so they are
            // already active when it is shown again.
            this.ActivateParticles(go, this.m_ParticleSystems);
        }
    }

    private void ActivateParticles(GameObject go, List<ParticleSystem> ps)
    {
        go.GetComponentsInChildren<ParticleSystem>(true, ps);
        if ((ps.Count > 0) && (ps != null))
        {
            for (int i = 0; i < ps.Count; i++)
            {
                ps[i].gameObject.SetActive(true);
            }
        }
    }

    private void DisableParticles(GameObject go, List<ParticleSystem> ps)
    {
        go.GetComponentsInChildren<ParticleSystem>(true, ps);
        if ((ps.Count > 0) && (ps != null))
        {
            for (int i = 0; i < ps.Count; i++)
            {
                ps[i].gameObject.SetActive(false);
            }
        }
    }
}
