/*
 * Plays a Spine skeleton's costume animations on track 0 and toggles matching effect objects,
 * which are created lazily under its own transform. A looping request becomes m_DefaultAnimation,
 * and a one-shot clip from SetAnimation is followed by that loop, so the costume falls back to it.
 * The methods that start animations also call SetEffect to show the effects for the chosen type.
 * The Spine component is found once through the cached SkeletonAnimation property, which Opacity,
 * SortingOrder and SkeletonDataAsset also read.
 */
using System;
using UnityEngine;

public class SlitherCloth : MonoBehaviour
{
    /// <summary>
    /// Links an animation type to an effect prefab. effectIns caches the one instance that
    /// SetEffect creates from it on first use and reuses after that.
    /// </summary>
    [Serializable]
    public class EffectParam
    {
        public AnimationType type;
        public GameObject effect;
        [HideInInspector]
        public GameObject effectIns;
    }

    /// <summary>
    /// Members are distinct bit values but are only compared for equality. IdleLoop and
    /// AccelarateLoop share Walk's and Run's values, so code cannot tell them apart from those.
    /// </summary>
    [Serializable]
    public enum AnimationType
    {
        LobbyIdle = 1 << 0,
        LobbyAppear = 1 << 1,
        Walk = 1 << 2,
        Run = 1 << 3,
        Kill = 1 << 4,
        LobbyRun = 1 << 5,
        IdleLoop = Walk,
        AccelarateLoop = Run
    }

    [Header("圣衣头部特效配置")]
    public EffectParam[] m_EffectParams;
    [Range(1, 4)]
    public int NeckEffectBodyPoint = 1;
    [Header("圣衣衣领特效配置")]
    public GameObject m_ChangeToClothEffectPrefab;
    public GameObject NeckEffectPrefab;
    public AudioItem m_ComboSound;
    [Header("单局内变身音效")]
    public AudioItem m_AppearSound;
    [Header("大厅内出场音效")]
    public AudioItem m_AppearSound2;
    [Header("大厅预览特效")]
    public GameObject m_PreviewEffectPrefab;

    private float m_Opacity = 1;
    private Spine.Unity.SkeletonAnimation m_SkeletonAnimation;
    private AnimationType m_DefaultAnimation;
    private GameObject m_PreviewEffect;

    void OnDisable()
    {
        if (m_PreviewEffect != null)
        {
            m_PreviewEffect.SetActive(false);
        }
        for (int i = 0; i < m_EffectParams.Length; i++)
        {
            var effectParam = m_EffectParams[i];
            if (effectParam.type == AnimationType.Walk || effectParam.type == AnimationType.LobbyRun)
            {
                continue;
            }
            if (effectParam.effectIns != null)
            {
                effectParam.effectIns.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivating every direct child also hides the effect instances that SetEffect and
    /// PlayChangeToClothEffect parent here.
    /// </summary>
    public void StopAllAnimation()
    {
        SkeletonAnimation.Skeleton.SetToSetupPose();
        SkeletonAnimation.AnimationState.ClearTracks();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starting the Run loop from any other default first plays 2_2Run_Ready once and queues the
    /// run loop behind it. A one-shot clip is followed by the current default loop, and a looping
    /// clip becomes the new default. Example: with Walk as default, SetAnimation(Kill) plays
    /// 3_Kill, queues 2_1Walk, and shows Kill's effects alongside the Walk ones.
    /// </summary>
    public void SetAnimation(AnimationType type, bool loop = false)
    {
        if (type == AnimationType.Run && loop && (m_DefaultAnimation != AnimationType.Run))
        {
            SkeletonAnimation.AnimationState.SetAnimation(0, "2_2Run_Ready", false);
            SkeletonAnimation.AnimationState.AddAnimation(0, GetAnimationName(type), true, 0);
        }
        else
        {
            SkeletonAnimation.AnimationState.SetAnimation(loop ? 0 : 0, GetAnimationName(type), loop);
        }

        if (loop)
        {
            m_DefaultAnimation = type;
        }
        else
        {
            SkeletonAnimation.AnimationState.AddAnimation(0, GetAnimationName(m_DefaultAnimation), true, 0);
        }
        SetEffect(type);
    }

    /// <summary>
    /// Skips a loop that is already the default, so its clip is not restarted. It also ignores
    /// every request while LobbyRun is the default.
    /// </summary>
    public void SetLoopAnimation(AnimationType type)
    {
        if (type == m_DefaultAnimation || m_DefaultAnimation == AnimationType.LobbyRun)
        {
            return;
        }
        SetAnimation(type, true);
    }

    /// <summary>
    /// Plays the summon clip once with the lobby run loop queued behind it, showing the LobbyAppear
    /// effects without the Walk ones. The Complete handler switches effects to whatever
    /// m_DefaultAnimation holds when the clip ends and then runs onComplete, which is why the
    /// default is set first.
    /// </summary>
    public void ComeOnTheStage(Delegates.VoidCallback onComplete = null)
    {
        m_DefaultAnimation = AnimationType.LobbyRun;
        SkeletonAnimation.AnimationState.SetAnimation(0, GetAnimationName(AnimationType.LobbyAppear), false).Complete += delegate
        {
            SetEffect(m_DefaultAnimation, true);

            if (onComplete != null)
            {
                onComplete();
            }
        };
        SkeletonAnimation.AnimationState.AddAnimation(0, GetAnimationName(m_DefaultAnimation), true, 0);
        SetEffect(AnimationType.LobbyAppear, true);

        //预览区圣衣 特效
        if (transform.parent.parent.name.Contains("SlitherPreviewCloth"))
        {
            if (m_PreviewEffect == null && m_PreviewEffectPrefab != null)
            {
                m_PreviewEffect = Instantiate(m_PreviewEffectPrefab) as GameObject;
                m_PreviewEffect.transform.SetParent(transform.parent.parent, false);
            }

            if (m_PreviewEffect != null)
            {
                m_PreviewEffect.SetActive(true);
            }
        }
        else
        {
            if (m_PreviewEffect != null)
            {
                m_PreviewEffect.SetActive(false);
            }
        }

        // The integer Range returns 0 to 99, half even and half odd, so each sound has an even
        // chance.
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            SoundManager.PlayNarrator(m_AppearSound);
        }
        else
        {
            SoundManager.PlayNarrator(m_AppearSound2);
        }
    }

    /// <summary>
    /// Starts the lobby run loop and its effects directly, with no summon clip, callback or sound.
    /// </summary>
    public void SetClothPreviewAnimation()
    {
        m_DefaultAnimation = AnimationType.LobbyRun;
        SetEffect(m_DefaultAnimation, true);
        SkeletonAnimation.AnimationState.SetAnimation(0, GetAnimationName(m_DefaultAnimation), true);
    }

    /// <summary>
    /// Each call adds a new, unreferenced effect instance under this transform. The sound plays
    /// even when no prefab is set.
    /// </summary>
    public void PlayChangeToClothEffect()
    {
        if (m_ChangeToClothEffectPrefab != null)
        {
            var effectIns = Instantiate(m_ChangeToClothEffectPrefab) as GameObject;
            effectIns.transform.SetParent(transform, false);
        }
        SoundManager.PlayOnce(m_AppearSound);
    }

    /// <summary>
    /// Run uses Walk's effects, and LobbyIdle always counts as preview. An entry is active when its
    /// type matches, or when it is a Walk entry outside preview, so Walk effects stay on behind
    /// in-game clips. Instances are created only for entries that become active. Example:
    /// SetEffect(Run) becomes Walk and enables just the Walk entries.
    /// </summary>
    private void SetEffect(AnimationType type, bool isPreview = false)
    {
        if (type == AnimationType.Run)
        {
            type = AnimationType.Walk;
        }
        if (type == AnimationType.LobbyIdle)
        {
            isPreview = true;
        }

        for (int i = 0; i < m_EffectParams.Length; i++)
        {
            var effectParam = m_EffectParams[i];
            var isActive = effectParam.type == type || (effectParam.type == AnimationType.Walk && !isPreview);
            if (isActive && effectParam.effectIns == null)
            {
                effectParam.effectIns = Instantiate(effectParam.effect) as GameObject;
                effectParam.effectIns.transform.SetParent(transform, false);
            }

            if (effectParam.effectIns != null)
            {
                effectParam.effectIns.SetActive(isActive);
            }
        }
    }

    public float Opacity
    {
        get
        {
            return m_Opacity;
        }
        set
        {
            // Writes only when the value changes. this != null uses Unity's destroyed-object
            // check, so on a destroyed component the value is left untouched.
            if (m_Opacity != value && this != null && SkeletonAnimation != null)
            {
                m_Opacity = value;
                SkeletonAnimation.Skeleton.A = m_Opacity;
            }
        }
    }
    public int SortingOrder
    {
        get
        {
            return SkeletonAnimation.GetComponent<MeshRenderer>().sortingOrder;
        }
        set
        {
            SkeletonAnimation.GetComponent<MeshRenderer>().sortingOrder = value;
        }
    }

    private Spine.Unity.SkeletonAnimation SkeletonAnimation
    {
        get
        {
            if (m_SkeletonAnimation == null)
            {
                m_SkeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();
            }
            return m_SkeletonAnimation;
        }
    }
    public Spine.Unity.SkeletonDataAsset SkeletonDataAsset
    {
        get
        {
            return SkeletonAnimation.SkeletonDataAsset;
        }
    }

    /// <summary>
    /// Run and LobbyRun share one clip. Any value without a case, including zero, yields an empty
    /// string.
    /// </summary>
    private string GetAnimationName(AnimationType type)
    {
        switch (type)
        {
            case AnimationType.LobbyAppear:
                return "4_Summon";
            case AnimationType.LobbyIdle:
                return "1_Ready";
            case AnimationType.Kill:
                return "3_Kill";
            case AnimationType.Walk:
                return "2_1Walk";
            case AnimationType.Run:
            case AnimationType.LobbyRun:
                return "2_2Run";
            default:
                return string.Empty;
        }
    }
}
