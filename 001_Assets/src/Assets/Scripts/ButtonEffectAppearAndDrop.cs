/*
 * Plays a one-time appear-and-drop animation on a button the moment the player reaches its unlock
 * level or grade. SetUnlockLevel or SetUnlockGrade shows or hides the object; at the exact
 * threshold it also collapses the root into a hidden start pose and arms a flag. TryTriggerPlay
 * then schedules StartAnimate, which tweens width, alpha and position back and spawns an effect. A
 * non-empty m_Key is stored as a preference when the animation starts, so later sessions skip it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonEffectAppearAndDrop : MonoBehaviour
{
    public float m_ShowDelay = 0.5f;
    public float m_TweenDuration = 0.7f;
    public string m_Key;
    public GameObject m_Root;
    public GameObject m_EffectFX;
    public Vector3 m_EffectOffset;
    public float m_DropStartPosY = 200f;
    private bool m_TriggerPlay = false;
    private bool m_Initialized = false;
    private int m_UnLockLevel;
    private float m_PreferedWidth;
    private GameObject m_EffectFxInst;
    private CanvasGroup m_Alpha;
    private LayoutElement m_LayoutElement;
    private RectTransform m_RootRectTransform;

    public void SetUnlockLevel(int level)
    {
        base.gameObject.SetActive(LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= level);
        int num = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;
        // Only the exact level arms the animation, and only once per instance; players already
        // past it see the button in its normal pose.
        if ((num == level) && !this.m_Initialized)
        {
            // Intialize must run before preferredWidth is zeroed below, because it records the
            // original width that StartAnimate grows back to.
            this.Intialize();
            // With an empty key the preference is never read, so the animation is armed whenever
            // this instance first meets the exact level.
            bool flag = !string.IsNullOrEmpty(this.m_Key) && LocalPlayerDatabase.GetPrefValue(this.m_Key);
            if (!flag)
            {
                this.m_Root.SetActive(false);
                this.m_RootRectTransform.anchoredPosition = new Vector2(this.m_RootRectTransform.anchoredPosition.x, this.m_DropStartPosY);
                if (this.m_Alpha != null)
                {
                    this.m_Alpha.alpha = 0f;
                }
                if (this.m_LayoutElement != null)
                {
                    this.m_LayoutElement.preferredWidth = 0f;
                }
                this.m_TriggerPlay = true;
            }
        }
    }

    public void SetUnlockGrade(int grade)
    {
        base.gameObject.SetActive(LocalPlayerDatabase.PlayerInfo.bestGrade >= grade);
        int playerGrade = LocalPlayerDatabase.PlayerInfo.bestGrade;
        if ((playerGrade == grade) && !this.m_Initialized)
        {
            this.Intialize();
            bool flag = !string.IsNullOrEmpty(this.m_Key) && LocalPlayerDatabase.GetPrefValue(this.m_Key);
            if (!flag)
            {
                this.m_Root.SetActive(false);
                this.m_RootRectTransform.anchoredPosition = new Vector2(this.m_RootRectTransform.anchoredPosition.x, this.m_DropStartPosY);
                if (this.m_Alpha != null)
                {
                    this.m_Alpha.alpha = 0f;
                }
                if (this.m_LayoutElement != null)
                {
                    this.m_LayoutElement.preferredWidth = 0f;
                }
                this.m_TriggerPlay = true;
            }
        }
    }

    public void TryTriggerPlay()
    {
        if (this.m_TriggerPlay)
        {
            // One-shot: the flag is cleared at once, so repeated calls schedule at most one
            // StartAnimate per arming.
            base.Invoke("StartAnimate", this.m_ShowDelay);
            this.m_TriggerPlay = false;
        }
    }

    private void OnDisable()
    {
        if (this.m_EffectFxInst != null)
        {
            UnityEngine.Object.Destroy(this.m_EffectFxInst);
        }
        // Pending invokes are cancelled so no animation or effect starts on a disabled object.
        base.CancelInvoke("StartAnimate");
        base.CancelInvoke("PlayEffectFX");
    }

    private void StartAnimate()
    {
        // With the default duration of 0.7, the width grows back over 0.42 s and the fade ends at
        // 0.35 s. The drop bounces to y 0 over 0.7 s, and then PlayEffectFX spawns the effect. All
        // of this begins m_ShowDelay (0.5 s) after TryTriggerPlay.
        if (this.m_LayoutElement != null)
        {
            DOTween.To(() => this.m_LayoutElement.preferredWidth, delegate (float x) {
                this.m_LayoutElement.preferredWidth = x;
            }, this.m_PreferedWidth, (float) (this.m_TweenDuration * 0.6f));
        }
        if (this.m_Alpha != null)
        {
            this.m_Alpha.DOFade(1f, this.m_TweenDuration * 0.5f);
        }
        this.m_RootRectTransform.DOAnchorPosY(0f, this.m_TweenDuration, false).SetEase<Tweener>(Ease.OutBounce);
        base.Invoke("PlayEffectFX", this.m_TweenDuration);
        if (!string.IsNullOrEmpty(this.m_Key))
        {
            LocalPlayerDatabase.SetPrefValue(this.m_Key, true);
        }
        this.m_Root.SetActive(true);
    }

    private void Intialize()
    {
        if (!this.m_Initialized)
        {
            // Components are looked up once; CanvasGroup and LayoutElement are optional and each
            // use checks them for null.
            this.m_RootRectTransform = this.m_Root.GetComponent<RectTransform>();
            this.m_Alpha = this.m_Root.GetComponent<CanvasGroup>();
            this.m_LayoutElement = base.GetComponent<LayoutElement>();
            if (this.m_LayoutElement != null)
            {
                this.m_PreferedWidth = this.m_LayoutElement.preferredWidth;
            }
            this.m_Initialized = true;
        }
    }

    private void PlayEffectFX()
    {
        if (this.m_EffectFX != null)
        {
            // The effect is parented to this object at m_EffectOffset and destroyed in OnDisable.
            this.m_EffectFxInst = UnityEngine.Object.Instantiate(this.m_EffectFX, base.transform, false) as GameObject;
            this.m_EffectFxInst.transform.localPosition = this.m_EffectOffset;
        }
    }
}
