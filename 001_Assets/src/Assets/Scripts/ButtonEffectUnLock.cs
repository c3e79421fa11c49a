/*
 * Shows a lock overlay on a button until the player reaches an unlock level or grade, and plays a
 * one-time unlock animation at the exact threshold. SetUnlockLevel or SetUnlockGrade picks
 * UIStateItem state 1 (locked, with a localized unlock text) or state 0. It arms the animation
 * when the threshold is first met and m_Key is not yet stored. TryTriggerPlay then runs
 * StartAnimate, and FinishAnimate switches to state 0. m_Animating blocks state updates for the
 * whole sequence.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonEffectUnLock : MonoBehaviour
{
    public float m_ShowDelay = 0.5f;
    public float m_FadeDelay = 1.58f;
    public float m_FadeDuration = 0.25f;
    public float m_FinishDelay = 3f;
    public string m_Key;
    public CanvasGroup m_LockRoot;
    public GameObject m_LockImage;
    public GameObject m_EffectFX;
    private bool m_TriggerPlay = false;
    private bool m_Initialized = false;
    private int m_UnLockLevel;
    private GameObject m_EffectFxInst;
    private bool m_Animating = false;

    public void SetUnlockLevel(int level)
    {
        // While animating, state requests are ignored so the lock stays visible until
        // FinishAnimate.
        if (!this.m_Animating)
        {
            int num = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;
            if (num <= level)
            {
                if ((num == level) && !this.m_Initialized)
                {
                    this.Intialize();
                    bool flag = !string.IsNullOrEmpty(this.m_Key) && LocalPlayerDatabase.GetPrefValue(this.m_Key);
                    if (!flag)
                    {
                        this.m_TriggerPlay = true;
                    }
                }
                // An armed animation keeps state 1 even though the level is reached, so the lock
                // is there to be faded out. Example: unlock level 5, player level 5 and key unset
                // give state 1; player level 6 gives state 0.
                if ((num < level) || this.m_TriggerPlay)
                {
                    base.GetComponent<UIStateItem>().State = 1;
                    this.m_LockRoot.GetComponentInChildren<Text>(true).text = string.Format(Localization.UnlockLevelFormat, level);
                }
                else
                {
                    base.GetComponent<UIStateItem>().State = 0;
                }
            }
            else
            {
                base.GetComponent<UIStateItem>().State = 0;
            }
        }
    }

    public void SetUnlockGrade(int grade)
    {
        if (!this.m_Animating)
        {
            int num = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
            if (num <= grade)
            {
                if ((num == grade) && !this.m_Initialized)
                {
                    this.Intialize();
                    bool flag = !string.IsNullOrEmpty(this.m_Key) && LocalPlayerDatabase.GetPrefValue(this.m_Key);
                    if (!flag)
                    {
                        this.m_TriggerPlay = true;
                    }
                }
                if ((num < grade) || this.m_TriggerPlay)
                {
                    base.GetComponent<UIStateItem>().State = 1;
                    GradeMappingInfo gradeMapping;
                    // The grade name shown in the lock text comes from the grade table;
                    // gradeMapping is not used here.
                    GradeInfo gradeInfo = LocalResources.GetGradeInfo(grade, out gradeMapping);
                    this.m_LockRoot.GetComponentInChildren<Text>(true).text = string.Format(Localization.UnlockGradeFormat, gradeInfo.Name);
                }
                else
                {
                    base.GetComponent<UIStateItem>().State = 0;
                }
            }
            else
            {
                base.GetComponent<UIStateItem>().State = 0;
            }
        }
    }

    public void TryTriggerPlay()
    {
        if (this.m_TriggerPlay)
        {
            base.Invoke("StartAnimate", this.m_ShowDelay);
            this.m_TriggerPlay = false;
            // Set here, not in StartAnimate, so state calls during m_ShowDelay are also ignored.
            this.m_Animating = true;
        }
    }

    private void OnDisable()
    {
        if (this.m_EffectFxInst != null)
        {
            UnityEngine.Object.Destroy(this.m_EffectFxInst);
        }
        base.CancelInvoke("StartAnimate");
        base.CancelInvoke("PlayEffectFX");
        // Clearing the flag lets the next state call apply normally after the object is
        // re-enabled.
        this.m_Animating = false;
    }

    private void StartAnimate()
    {
        if (this.m_EffectFX != null)
        {
            this.m_EffectFxInst = UnityEngine.Object.Instantiate(this.m_EffectFX, this.m_LockRoot.transform, false) as GameObject;
        }
        this.m_LockImage.SetActive(false);
        // With the defaults, the lock fades from 1.58 s to 1.83 s after StartAnimate.
        // FinishAnimate runs at 3 s, which is 3.5 s after TryTriggerPlay.
        this.m_LockRoot.DOFade(0f, this.m_FadeDuration).SetDelay<Tweener>(this.m_FadeDelay);
        base.Invoke("FinishAnimate", this.m_FinishDelay);
        if (!string.IsNullOrEmpty(this.m_Key))
        {
            LocalPlayerDatabase.SetPrefValue(this.m_Key, true);
        }
    }

    private void FinishAnimate()
    {
        base.GetComponent<UIStateItem>().State = 0;
        this.m_Animating = false;
    }

    private void Intialize()
    {
        if (!this.m_Initialized)
        {
            this.m_Initialized = true;
            this.m_Animating = false;
        }
    }
}
