/*
 * Plays a staged reward animation after a dress level change. It shows the value gained, waits,
 * and animates each level gained with a filling bar and sliding level numbers. It then waits again
 * and hands off to the rank panel, before hiding everything and calling the completion callback.
 * SetState drives the stages: each DOTween sequence's completion callback requests the next state.
 * Clicks on the mask background complete the running sequence early, which triggers the same
 * callbacks. Exit kills any sequence still running, resets to Default and calls the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using DG.Tweening;
using GameMessages;

public class DressLevelUpAnimationUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the scene instance. If no instance is awake, StartAnimation does nothing and
    /// the completion callback is never called.
    /// </summary>
    public static DressLevelUpAnimationUI Inst;

    [Header("Mask baground")]
    public Button m_Bg;

    [Header("show value Inspector")]
    public GameObject m_AddValueContent;
    public Text m_AddValueText;

    [Header("grow value Inspector")]
    public GameObject m_UIValueGrowContent;
    public UINumberEffect m_UINumberGrowText;

    [Header("level Inspector")]
    public Image m_DressupProgress;
    public UIStateRawImage m_DressupProgressBg;
    public Text m_LevelOld;
    public Text m_LevelNew;
    public GameObject m_LevelUp;
    public GameObject m_LevelUpEff;

    [Header("rank Inspector")]
    public DressLevelRankUI m_RankUp;

    [Header("time control")]
    public float m_ShowNewAddValueTime = 2.0f;
    public float m_GrowingValueTime = 2.0f;
    /// <summary>
    /// Pause, in seconds, used by both gap states. It is counted on unscaled time.
    /// </summary>
    public float m_GapWaitingTime = 1.0f;

    [Header("Sounds")]
    public AudioItem m_GotDressValue_Audio;
    public AudioItem m_LevelUp_Audio;

    /// <summary>
    /// Rest position of the old-level text. Both level texts are placed relative to it, with the
    /// new one starting 60 units below.
    /// </summary>
    private Vector3 m_LevelTextOldPos;


    private DressLevelManager.DressLevel m_OldDressLevel;
    private DressLevelManager.DressLevel m_NewDressLevel;
    private Delegates.VoidCallback m_OnComplete;
    private RankMsgInfo[] m_RankInfos;
    private enum State
    {
        ShowAddValue,
        AddingValue,
        ValueLevelGap,
        LevelUpAnimate,
        LevelRankGap,
        ShowRankAnimate,
        Default
    }
    private State m_CurrentState;

    /// <summary>
    /// Each sequence field is set to null by its own completion callback, so a non-null field means
    /// that stage is still running. OnBgClick and clearSequence rely on this.
    /// </summary>
    private Sequence m_AddValueSequence;

    private Sequence m_AddLevelSequence;

    private Sequence m_GapSequence;
    private int m_IncreasedLevel;
    /// <summary>
    /// Adding or subtracting this changes only a color's alpha by 1. It is used to show or hide the
    /// level texts without touching their RGB.
    /// </summary>
    private static Color one_alpha = new Color(0, 0, 0, 1.0f);

    void Awake()
    {
        m_Bg.gameObject.SetActive(false);
        Inst = this;
        // Captured here, before any tween moves the text.
        m_LevelTextOldPos = m_LevelOld.transform.localPosition;
        m_Bg.onClick.AddListener(OnBgClick);
        m_CurrentState = State.Default;
    }

    public static void StartAnimation(DressLevelManager.DressLevel oldLevel, DressLevelManager.DressLevel newLevel, RankMsgInfo[] rankInfos, Delegates.VoidCallback onComplete)
    {
		if (Inst != null) {
			Inst.DoStartAnimation (oldLevel, newLevel, rankInfos, onComplete);
		}
    }

    void DoStartAnimation(DressLevelManager.DressLevel oldLevel, DressLevelManager.DressLevel newLevel, RankMsgInfo[] rankInfos, Delegates.VoidCallback onComplete)
    {
        m_OldDressLevel = oldLevel;
        m_NewDressLevel = newLevel;
        m_RankInfos = rankInfos;
        m_OnComplete = onComplete;
        // SetState ignores a request for the state it is already in. Calling this again during the
        // value stage stores the new levels and callback but does not restart the animation.
        SetState(State.ShowAddValue);
    }

    /// <summary>
    /// Clicks skip ahead. Kill(true) completes the running sequence before killing it, so its
    /// completion callback still runs and the stages advance. The value stage ignores clicks.
    /// </summary>
    void OnBgClick()
    {
        switch(m_CurrentState)
        {
            case State.ShowAddValue:
                break;

            case State.AddingValue:
                if( m_AddValueSequence!=null )
                {
                    m_AddValueSequence.Kill(true);
                }
                break;

            case State.ValueLevelGap:
            case State.LevelRankGap:
                if( m_GapSequence!=null )
                {
                    m_GapSequence.Kill(true);
                }
                break;
            case State.LevelUpAnimate:
                if( m_AddLevelSequence!=null )
                {
                    m_AddLevelSequence.Kill(true);
                }
                break;
            case State.ShowRankAnimate:
                // In the rank stage the first click jumps the rank animation to its end, and a
                // later click closes everything.
                if (m_RankUp.GetIsAnimating())
                {
                    m_RankUp.SetToEndState();
                }
                else
                {
                    Exit();
                }
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Runs the entry action of the new state. Each action ends by requesting another state from a
    /// tween callback. The chain runs from value display to the first gap, then to level-up or
    /// straight to rank, then through the second gap to rank, and finally Exit.
    /// </summary>
    void SetState(State st)
    {
        // Both ShowAddedValue's tween and the sequence wrapping it request ValueLevelGap. The
        // second request returns here, so the gap is built only once.
        if (st == m_CurrentState)
        {
            return;
        }

        m_CurrentState = st;
        switch(st)
        {
            case State.ShowAddValue:
                {
                    TryShowAddValue();
                    break;
                }
            case State.AddingValue:
                {
                    break;
                }
            case State.ValueLevelGap:
                {
                    GenStepNextGap(TryShowLevel);
                    break;
                }
            case State.LevelUpAnimate:
                {
                    AddLevelAni();
                    break;
                }
            case State.LevelRankGap:
                {
                    GenStepNextGap(()=>
                    {
                        SetState(State.ShowRankAnimate);
                    });
                    break;
                }
            case State.ShowRankAnimate:
                {
                    TryShowRankUp();
                    break;
                }
            default:
                break;
        }
    }

    void TryShowAddValue()
    {
        m_LevelUp.SetActive(false);
        m_RankUp.gameObject.SetActive(false);
        m_Bg.gameObject.SetActive(true);
        
		// Stops sequences left from an earlier run without completing them, so their stale
		// callbacks cannot change state.
		clearSequence ();
        m_AddValueSequence = DOTween.Sequence();
        m_AddValueSequence.Append(ShowAddedValue(m_ShowNewAddValueTime));
        m_AddValueSequence.OnComplete(() =>
        {
            m_AddValueSequence = null;
            SetState(State.ValueLevelGap);
        });
    }

    /// <summary>
    /// Wraps a single delay in m_GapSequence so a click can complete it early. The true argument
    /// makes the delay ignore Time.timeScale. The delayed call has no callback of its own, so the
    /// work runs in OnComplete.
    /// </summary>
    void GenStepNextGap(Delegates.VoidCallback callback)
    {
        m_GapSequence = DOTween.Sequence();
        m_GapSequence.Append(
            DOVirtual.DelayedCall(m_GapWaitingTime, null, true).OnComplete(()=>
            {
                m_GapSequence = null;
                if( callback!=null )
                {
                    callback();
                }
            })
            );
    }

    void TryShowLevel()
    {
        // Equal levels skip both the level animation and LevelRankGap.
        if(m_OldDressLevel.level != m_NewDressLevel.level)
        {
            SetState(State.LevelUpAnimate);
        }
        else
        {
            SetState(State.ShowRankAnimate);
        }
    }

    /// <summary>
    /// Holds the gained value on screen for the given time, appearing on start. For example, old
    /// 1200 and new 1500 shows "300"; N0 adds group separators to larger numbers.
    /// </summary>
    Tween ShowAddedValue(float time=1.0f)
    {
        var tween = DOVirtual.DelayedCall(time, null, true).OnStart(() =>
		{
			m_AddValueContent.SetActive(true);
			int d = m_NewDressLevel.value - m_OldDressLevel.value;
			m_AddValueText.text = string.Format("{0:N0}", d);
            if (m_GotDressValue_Audio != null)
            {
                SoundManager.PlayOnce(m_GotDressValue_Audio);
            }
		}).OnComplete(() =>
		{
            SetState(State.ValueLevelGap);
		});
        return tween;
    }

    Tween AddValueAni(float time = 2.0f)
    {
        var tween = DOVirtual.DelayedCall(time, null, true).OnStart(() =>
		{
            m_UIValueGrowContent.SetActive(true);
			m_UINumberGrowText.SetNum(m_NewDressLevel.value, m_OldDressLevel.value);
            if (m_GotDressValue_Audio != null)
            {
                SoundManager.PlayOnce(m_GotDressValue_Audio);
            }
		}).OnComplete(() =>
        {
            m_UIValueGrowContent.SetActive(true);
            m_UINumberGrowText.ForceFinish();
        });
		return tween;
    }

    /// <summary>
    /// Sets no text. It picks the progress background state from the level table entry's Quality
    /// minus one, so Quality 3 selects state 2. It does nothing when no background is assigned.
    /// </summary>
    void SetLevelText(int level)
	{
		if (m_DressupProgressBg != null)
		{
			var info = LocalResources.DressLevelTable.Get(level);
			m_DressupProgressBg.State = info.Quality-1;
		}
	}

    void AddLevelAni()
    {
        m_AddLevelSequence = DOTween.Sequence();
        

        // Counter advanced by each level tween's completion. Both OnStart handlers read it for the
        // texts.
        m_IncreasedLevel = m_OldDressLevel.level;

        m_AddLevelSequence.OnStart(() =>
        {
            m_LevelUp.SetActive(true);
            m_LevelUpEff.SetActive(false);
            m_AddValueContent.SetActive(false);
            m_UIValueGrowContent.SetActive(false);

            m_LevelOld.text = "" + m_IncreasedLevel;
            m_LevelNew.color = m_LevelNew.color - one_alpha;
            SetLevelText(m_IncreasedLevel);
        });
        // Each level gets a 1 s bar fill, a 0.5 s text swap (0.52 s for the new text), then a 0.3
        // s hold, since fillingTime is 1.0 - 0.5 - 0.2. Going from level 3 to 5 takes two passes
        // of about 1.82 s, roughly 3.64 s in total.
        float tweenTime = 0.50f;
        float waitTime = 0.2f;
        float fillingTime = 1.0f - tweenTime - waitTime;
        Vector3 offY = new Vector3(0,60,0);
        for (int i = m_IncreasedLevel ;i < m_NewDressLevel.level; ++i )
        {
			Tweener tweener = DOVirtual.Float (0, 1, 1.0f, (val) => 
			{
				m_DressupProgress.fillAmount = val;
			}).OnStart (() => 
			{
				// Resets both texts at the start of each level, because the previous pass left the
				// old text faded and moved up 60.
				m_LevelOld.color = m_LevelOld.color + one_alpha;
				m_LevelNew.color = m_LevelNew.color - one_alpha;

				m_LevelOld.transform.localPosition = m_LevelTextOldPos;
				m_LevelNew.transform.localPosition = m_LevelTextOldPos - offY;
				m_LevelOld.transform.localScale = Vector3.one;
                
				m_LevelOld.text = "" + m_IncreasedLevel;
				m_LevelNew.text = "" + (m_IncreasedLevel + 1);
				m_LevelUpEff.SetActive (false);
			});
			// Advances the counter once the bar is full, so the background and effect reflect the
			// level just reached before the numbers swap.
			tweener.OnComplete (() => {
				m_IncreasedLevel++;
                SetLevelText(m_IncreasedLevel);
                m_LevelUpEff.SetActive(true);
				if (m_LevelUp_Audio != null)
				{
					SoundManager.PlayOnce (m_LevelUp_Audio);
				}
			});
			m_AddLevelSequence.Append(tweener);
            // The following Joins run alongside this fade. The old text rises 60 while the new
            // text fades in and rises from 60 below to the rest position.
            m_AddLevelSequence.Append(m_LevelOld.DOFade(0, tweenTime));
            m_AddLevelSequence.Join(m_LevelOld.transform.DOLocalMoveY(m_LevelTextOldPos.y + 60, tweenTime, false)); 

            m_AddLevelSequence.Join(m_LevelNew.DOFade(1, tweenTime + 0.02f));
            m_AddLevelSequence.Join(m_LevelNew.transform.DOLocalMoveY(m_LevelTextOldPos.y, tweenTime + 0.02f, false));
            // The bar is emptied only after the swap, so it stays full while the texts move.
            m_AddLevelSequence.AppendCallback(()=>
                {
                    m_DressupProgress.fillAmount = 0;
                });
            // Tween with an empty body, used only as a timed pause.
            m_AddLevelSequence.Append(DOVirtual.Float(0,1,fillingTime,(float v)=>{}));
            

        }

        // Final snap: the old text shows the new level, visible and at rest, the new text is
        // hidden and the bar is empty. A click that completes the sequence early ends here too.
        m_AddLevelSequence.OnComplete(()=>
        {
            m_AddLevelSequence = null;
            m_IncreasedLevel = m_NewDressLevel.level;
            m_LevelNew.color = m_LevelNew.color - one_alpha;
            m_LevelOld.color = m_LevelOld.color + one_alpha;

            m_LevelOld.transform.localPosition = m_LevelTextOldPos;
            m_LevelOld.transform.localScale = Vector3.one;
            
            m_LevelOld.text = "" + m_IncreasedLevel;
            m_DressupProgress.fillAmount = 0;
            SetLevelText(m_IncreasedLevel);
            m_LevelUpEff.SetActive(true);
            SetState(State.LevelRankGap);
        });
    }

    void TryShowRankUp()
    {
        m_AddValueContent.SetActive(false);
        m_UIValueGrowContent.SetActive(false);
        m_LevelUp.SetActive(false);
        m_RankUp.gameObject.SetActive(true);
		// The rank animation plays only when the numeric rank value decreased. Otherwise the whole
		// display closes immediately.
		if (m_OldDressLevel.rank > m_NewDressLevel.rank)
		{
			ShowRankAni(m_RankInfos);
		}
		else 
		{
			Exit ();
		}
    }

    void ShowRankAni(RankMsgInfo[] ranks)
    {
        this.m_RankUp.Show(ranks, m_OldDressLevel);
    }

    /// <summary>
    /// Called from the rank-stage click as well. The callback runs last, after all panels are
    /// reset, and it is not cleared.
    /// </summary>
    public void Exit()
    {
        clearSequence();
        m_RankUp.clear();
        m_RankUp.gameObject.SetActive(false);
        m_LevelUp.SetActive(false);
        m_AddValueContent.SetActive(false);
        m_Bg.gameObject.SetActive(false);
        m_CurrentState = State.Default;
        if (m_OnComplete != null)
        {
            m_OnComplete();
        }
    }

    /// <summary>
    /// Kills without completing, unlike OnBgClick, so no completion callback fires and the state
    /// does not advance.
    /// </summary>
    void clearSequence()
    {
        if (m_AddValueSequence!=null)
        {
            m_AddValueSequence.Kill();
            m_AddValueSequence = null;
        }
        
        if (m_AddLevelSequence!=null)
        {
            m_AddLevelSequence.Kill();
            m_AddLevelSequence = null;
        }

        if (m_GapSequence!=null)
        {
            m_GapSequence.Kill();
            m_GapSequence = null;
        }
    }
}
