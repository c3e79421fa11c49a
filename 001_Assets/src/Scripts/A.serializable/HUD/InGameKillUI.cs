/*
 * Shows the local player's kill feedback: total and streak counters, a combo banner, revenge and
 * reversal banners, a floating award number and a tiered effect for kills close together. Update
 * polls the player's kill totals and reacts only when the total rises. Which banner appears
 * depends on m_KillState, which OnRpcKilled sets beforehand from the server message. FixedUpdate
 * counts fixed steps to end the combo banner and the serial-kill window, and ShowKillGrowNum runs
 * on a short Invoke delay after a kill.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameKillUI : GameNetBehaviour
{
    public Text m_TotalKill;
    public Text m_ContinuousKill;
    public Text m_ComboNumber;
    public Text m_KillGrowNumText;
    public GameObject m_KillGrowNums;
    public GameObject m_ComboPrefab;
    public AudioItem m_ComboSound;

    public GameObject m_RevengePrefab;
    public GameObject m_ReversalPrefab;

    public GameObject m_ComboFxPos;

    /// <summary>
    /// Award from the latest kill message, shown later by ShowKillGrowNum as "+award".
    /// </summary>
    private uint m_KillGrowNum;
    /// <summary>
    /// Id of whoever last killed this player; OnRpcKilled compares it with each victim to detect
    /// revenge.
    /// </summary>
    private uint m_EnemyID;
    private int m_ComboCurrentFrame;
    public int m_ComboFrameCount;
    private bool m_startComboFrame;

    private enum KillState
    {
        None = 0,
        Normal = 1,
        Reversal = 2,
        Revenge = 3,
    }

    /// <summary>
    /// Starts at -1 so the first positive total counts as a change.
    /// </summary>
    private int m_LastTotalKill = -1;

    private int m_SerialKillcurrentFrame;
    public int m_SerialKillFrameCount; 
    private bool m_startSerialKillFrame;
    private int m_SerialKillNum;

    private int m_continueKill;
    private int m_totalKill;

    /// <summary>
    /// Stays None outside infinite mode until the first OnRpcKilled, and Update shows nothing in
    /// the None state.
    /// </summary>
    private KillState m_KillState;

    void Start()
    {
        if (m_ComboPrefab != null)
        {
            m_ComboPrefab.SetActive(false);
        }

        if (GameRuntimeMP.InfiniteMode)
        {
            m_KillState = KillState.Normal;
        }
    }

    void Update()
    {
        if (InGameScene.Inst.PlayerInfo==null)
        {
            return; 
        }
        m_continueKill = InGameScene.Inst.PlayerInfo.continueKillCount;
        m_totalKill = InGameScene.Inst.PlayerInfo.totalKillCount;

        // Acts once per rise in the total; a total that stays the same or drops changes nothing.
        if (m_totalKill > m_LastTotalKill && m_totalKill > 0)
        {
            m_LastTotalKill = m_totalKill;

            if (m_TotalKill != null)
            {
                m_TotalKill.text = string.Format(Localization.TotalKill, m_totalKill);
            }

            if(m_ContinuousKill != null)
            {
                m_ContinuousKill.text = string.Format(Localization.ContinuousKill, m_continueKill);
            }

            // The None case returns here, so it also skips the award number and the serial-kill
            // effect below.
            switch (m_KillState)
            {
                case KillState.Normal:
                    ShowCombo(m_totalKill);
                    break;
                case KillState.Reversal:
                    ResetCombo();
                    ShowReversal();   
                    break;
                case KillState.Revenge:
                    ResetCombo();
                    ShowRevenge();   
                    break;
                default: return;
            }

            // The delay gives the kill message time to fill m_KillGrowNum.
            if(!GameRuntimeMP.InfiniteMode)
            {
                Invoke("ShowKillGrowNum", 0.2f);
            }
            

            // A kill inside the window restarts the frame count and raises the tier. When idle the
            // count sits at 0, so any positive window lets a first kill in. Kills one, two, three
            // and four or more give effect states 0, 1, 2 and 3.
            if (m_SerialKillcurrentFrame < m_SerialKillFrameCount)
            {
                m_SerialKillcurrentFrame = 0;
                m_startSerialKillFrame = true;
                m_SerialKillNum++;
                PlayComboFx(Mathf.Clamp(m_SerialKillNum - 1, 0, 3));
            }
        }
    }

    void ShowRevenge() 
    {
        //revenge
        m_RevengePrefab.SetActive(true);
        m_RevengePrefab.GetComponent<CanvasGroup>().DOFade(0.0f, 0.2f).SetDelay(1.5f).OnComplete(() =>{
            m_RevengePrefab.SetActive(false);
        });

        if (m_ComboSound != null)
        {
            SoundManager.PlayOnce(m_ComboSound);
        }
    }

    void ShowReversal()
    {
        //reversal
        m_ReversalPrefab.SetActive(true);
        m_ReversalPrefab.GetComponent<CanvasGroup>().DOFade(0.0f, 0.2f).SetDelay(1.5f).OnComplete(() =>
        {
            m_ReversalPrefab.SetActive(false);
        });

        if (m_ComboSound != null)
        {
            SoundManager.PlayOnce(m_ComboSound);
        }
    }

    void FixedUpdate()
    {
        // Once the window runs out, the tier drops back to zero for the next kill.
        if (m_SerialKillcurrentFrame >= m_SerialKillFrameCount)
        {
            m_SerialKillNum = 0;
            m_SerialKillcurrentFrame = 0;
            m_startSerialKillFrame = false;
        }
        else if (m_startSerialKillFrame)
        {
            m_SerialKillcurrentFrame++;
        }

        // After m_ComboFrameCount fixed steps the banner fades over 0.2 s, and ResetCombo then
        // hides it and restores its alpha.
        if (m_ComboCurrentFrame >= m_ComboFrameCount)
        {
            m_ComboCurrentFrame = 0;
            m_startComboFrame = false;

            m_ComboPrefab.GetComponent<CanvasGroup>().DOFade(0.0f, 0.2f).OnComplete(() => 
            {
                ResetCombo();
            });
            
        }
        else if (m_startComboFrame)
        {
            m_ComboCurrentFrame++;
        }
    }

    void PlayComboFx(int Fxindex)
    {
        m_ComboFxPos.GetComponent<UIStateItem>().State = Fxindex;
    }

    /// <summary>
    /// Alpha goes back to 1 because the fade leaves the hidden banner transparent, and ShowCombo
    /// turns it on again without setting alpha.
    /// </summary>
    void ResetCombo()
    {
        if (m_ComboPrefab.activeSelf)
        {
            m_ComboPrefab.SetActive(false);
        }

        var canvasGroup = m_ComboPrefab.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1;

        m_startComboFrame = false;
        m_ComboCurrentFrame = 0;
    }

    /// <summary>
    /// Calling again while the banner is up restarts its frame count, which keeps it on screen
    /// longer.
    /// </summary>
    void ShowCombo(int totalKill)
    {
        m_ComboNumber.text = totalKill.ToString();

        m_startComboFrame = true;
        m_ComboCurrentFrame = 0;

        if (!m_ComboPrefab.activeSelf)
        {
            m_ComboPrefab.SetActive(true);
        }

        if (m_ComboSound != null)
        {
            SoundManager.PlayOnce(m_ComboSound);
        }
    }



    public override void OnRpcKiller(GameMessages.RpcKiller msg)
    {
        if (msg.killer != 0)
        {
            m_EnemyID = msg.killer;
        }
    }

    public override void OnRpcKilled(GameMessages.RpcKilled msg)
    {
        // The award is stored before the mode check, so every mode gets it.
        m_KillGrowNum = msg.award;

        // Outside single and mess modes every kill is shown as a normal combo.
        if (!GameRuntimeMP.SingleMode && !GameRuntimeMP.MessMode)
        {
            m_KillState = KillState.Normal;
            return;
        }

        // Killing the last killer counts as revenge. Clearing the id lets that killer trigger
        // revenge only once.
        if (m_EnemyID == msg.killed)
        {
            m_EnemyID = 0;

            m_KillState = KillState.Revenge;
        }
        else
        {
            m_KillState = msg.isreversal ? KillState.Reversal : KillState.Normal;
        } 
    }

    void ShowKillGrowNum()
    {
        // Existing floating numbers are hidden so only the newest one shows.
        if (m_KillGrowNums.transform.childCount > 0)
        {
            for (var i = 0; i < m_KillGrowNums.transform.childCount; i++)
            {
                m_KillGrowNums.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (m_KillGrowNumText != null)
        {
            // A pooled copy of the template is parented to the container with its local layout
            // kept.
            Text text = PoolSpawner.Spawn(m_KillGrowNumText.gameObject, null).GetComponent<Text>();
            text.transform.SetParent(m_KillGrowNums.transform, false);
            text.text = "+" + m_KillGrowNum;
        }
    }

    void TweenTotalKill()
    {
        m_TotalKill.color = Color.green;

        m_TotalKill.transform.DOScale(2.0f, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
        {
            m_TotalKill.transform.DOScale(1.0f, 0.25f).SetDelay(0.12f).OnComplete(() =>
            {
                m_TotalKill.color = Color.white;
            });
        });
    }
}
