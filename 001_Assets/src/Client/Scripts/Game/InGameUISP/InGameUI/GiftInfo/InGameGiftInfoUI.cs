/*
 * Shows the residence return gift bonuses during a match. It counts the awards listed in the
 * player's residence award status and shows an initial-length enhancement and an ice cream bonus,
 * each only when its total is above zero. Start subscribes to two player database events. A status
 * change redraws at once, while a player info change only sets a dirty flag that Update consumes.
 * On open, a skill description briefly fades in over the icons and then fades back out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 住宅回归礼包相关显示
/// </summary>

public class InGameGiftInfoUI : MonoBehaviour
{
    public GameObject m_Enhance;                   // 初始长度显示区域
    public GameObject m_Gift;                      // 礼包显示区域
    public GameObject m_SkillInfo;                 // 技能信息
    public GameObject m_SkillIconsInfo;            // 技能图标
    public GameObject m_InitialLengthEnhanceIcon;  // 初始长度图标
    public GameObject m_EatIceCreamEnhanceIcon;    // 冰淇淋图标

    private bool m_Dirty;                          // 是否需要刷新礼包显示
    private bool m_IsPlaying;                      // 是否正在播放礼包动画

    void Start()
    {
        // Witness and jackpot matches never show the gift panel, and returning here also means
        // neither event handler is subscribed.
        if (GameRuntimeMP.WitnessMode || GameRuntimeMP.JackpotMode)
        {
            gameObject.SetActive(false);
            return;
        }

        // The handlers stay subscribed even when the object is hidden below, so a later status
        // change can call SetSkinGiftInfo and reactivate it. OnDestroy must remove both.
        LocalPlayerDatabase.OnPlayerInfoChanged += this.MarkDirty;
        LocalPlayerDatabase.OnResidenceAwardStatusChanged += this.SetSkinGiftInfo;
        if (LocalPlayerDatabase.ResidenceAwardStatus != null)
        {
            SetSkinGiftInfo();
            ShowGiftInfo();       // 打开游戏后直接弹出外显说明
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= this.MarkDirty;
        LocalPlayerDatabase.OnResidenceAwardStatusChanged -= this.SetSkinGiftInfo;
    }

    /// <summary>
    /// Runs only while the object is active, and a dirty flag set by MarkDirty is resolved at most
    /// once per frame.
    /// </summary>
    void Update()
    {
        if (LocalPlayerDatabase.ResidenceAwardStatus != null)
        {
            if (m_Dirty)
            {
                SetSkinGiftInfo();
            }
        }
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    /// <summary>
    /// 设置礼包的显示
    /// </summary>
    void SetSkinGiftInfo()
    {
        // With no received awards there is nothing to show. The object is hidden and, being
        // inactive, stops running its own Update until a status change event re-enables it.
        if (LocalPlayerDatabase.ResidenceAwardStatus.receiveID.Length == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        if (LocalPlayerDatabase.ResidenceAwardStatus.receiveID.Length != 0 && m_Enhance != null && m_Gift != null)
        {
            int totalAward = 0;     // 礼包数量
            int totalEnhance = 0;   // 强化数量
            int totalCycloned = 0;  // 旋风数量
            int totalGift = 0;      // 冰淇淋数量
            // Each received ID is looked up in the award table, and its AwardNum is added to the
            // total for its Award type (1 enhancement, 2 cyclone, 3 ice cream); other types are
            // skipped. For example, two type 1 entries with AwardNum 2 and 3 give totalEnhance 5,
            // and the enhancement text is formatted with "5".
            foreach (int item in LocalPlayerDatabase.ResidenceAwardStatus.receiveID)
            {
                ResidenceAwardInfo info = LocalResources.ResidenceAwardTable.Find(item);
                if (info.Award == 1)
                {
                    totalAward++;
                    totalEnhance += info.AwardNum;
                }
                else if (info.Award == 2)
                {
                    totalAward++;
                    totalCycloned += info.AwardNum;
                }
                else if (info.Award == 3)
                {
                    totalAward++;
                    totalGift += info.AwardNum;
                }
            }

            m_Enhance.SetActive(totalEnhance > 0 ? true : false);
            m_Gift.SetActive(totalGift > 0 ? true : false);

            m_InitialLengthEnhanceIcon.SetActive(totalEnhance > 0 ? true : false);
            m_EatIceCreamEnhanceIcon.SetActive(totalGift > 0 ? true : false);

            // The text is written only when its area is active, which matters because
            // GetComponentInChildren skips inactive objects by default.
            if (totalAward != 0 && m_Enhance.activeSelf)
            {
                m_Enhance.GetComponentInChildren<Text>().text = string.Format(Localization.ResidenceEnhanceOne, totalEnhance.ToString());
            }

            if (totalAward != 0 && m_Gift.activeSelf)
            {
                m_Gift.GetComponentInChildren<Text>().text = string.Format(Localization.ResidenceEnhanceThree, totalGift.ToString());
            }
        }
        m_Dirty = false;
    }

    /// <summary>
    /// m_IsPlaying blocks re-entry, so repeated calls during the roughly 2.6 second show are
    /// ignored: the fade-in takes 0.2 s, and a 0.4 s fade-out starts at 2.2 s.
    /// </summary>
    public void ShowGiftInfo()
    {
        if (!m_IsPlaying)
        {
            m_IsPlaying = true;

            m_SkillIconsInfo.SetActive(false);
            m_SkillInfo.SetActive(true);
            m_SkillInfo.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
            Invoke("DisableGiftInfo", 2.2f);
        }
    }

    void DisableGiftInfo()
    {
        // Only when the fade-out completes are the icons restored and m_IsPlaying cleared, which
        // allows the next ShowGiftInfo.
        m_SkillInfo.GetComponent<CanvasGroup>().DOFade(0, 0.4f).OnComplete(() =>
        {
            m_SkillInfo.SetActive(false);
            m_SkillIconsInfo.SetActive(true);
            m_IsPlaying = false;
        });
    }

}
