/*
 * Runs a gold tree screen where each shake costs a price checked against the diamond balance, and
 * the reward is shown as one coin total. A button click checks remaining attempts and the balance,
 * then asks for confirmation. PlayRockAnim blocks input and plays an animation, and two seconds
 * later SendRock asks LocalPlayerDatabase to shake rockCount times. The response is kept in
 * m_RockResponse and goes through ShowCritEffect when critTimes is above zero, or straight to
 * ShowRockResult. When the reward popup completes, data is refreshed, a coin effect flies to the
 * gold counter and input is unblocked. Displayed values update whenever LocalPlayerDatabase raises
 * its player or gold tree change events.
 */
using DG.Tweening;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class GoldTreeActvityUI : UIEventListener
{
    public Text m_CoinText;
    public Text m_DiamondText;
    public Text m_ResidueTimes;

    public GameObject m_Single_btn;
    public GameObject m_Multi_btn;

    //BtnText
    public Text m_Single_text;
    public Text m_Multi_text;
    public Text m_SingleCost_text;
    public Text m_MultiCost_text;


    public Animator m_RockAnimator;
    public GameObject m_FX_Once;
    public GameObject m_FX_Multi;
    public GameObject m_FX_Coins_Heap;
    public GameObject m_FX_Get_Coins;

    public GameObject m_RedPoint;

    public GameObject m_Coins_Heap;
    public GameObject m_Lucky;
    public Image m_Lucky_Count_1;
    public Image m_Lucky_Count_2;
    public Transform m_CenterTransform;

    public GameObject m_BlockBtn;
    public CommonRewardPopupUI m_CommonRewardUI;


    public UIPopup m_DiamondStoreUI;
    public UIPopup m_VipAwardUI;

    public Sprite[] numbers;

    /// <summary>
    /// Kept in a field because ShowCritEffect and ShowRockResult run later through Invoke, which
    /// cannot pass arguments.
    /// </summary>
    private HttpResponseRockGoldTree m_RockResponse;
    /// <summary>
    /// Set by the click handlers before the confirm dialog and read after the dialog and the delay.
    /// A value of 1 picks the single animation; any other value picks the multi one.
    /// </summary>
    private int rockCount = 1;

    /// <summary>
    /// Subscribes once for the object's lifetime, paired with the unsubscribes in OnDestroy; VIP
    /// info is requested only when it is not loaded yet.
    /// </summary>
    private void Awake()
    {
        if (LocalPlayerDatabase.MyVipInfo == null)
        {
            LocalPlayerDatabase.GetMyVipInfo(null, null);
        }

        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChange;
        LocalPlayerDatabase.OnGoldTreeInfoChanged += OnGoldTreeInfoChange;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Resets effects and the input blocker so a screen closed partway through a shake reopens in a
    /// clean state, then asks for fresh tree info.
    /// </summary>
    private void OnEnable()
    {
        m_FX_Once.SetActive(false);
        m_FX_Multi.SetActive(false);
        m_Coins_Heap.SetActive(false);
        m_FX_Coins_Heap.SetActive(false);
        m_Lucky.SetActive(false);
        SetBlockBtn(false);

        LocalPlayerDatabase.RefreshGoldTreeInfo(null);
    }

    public void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChange;
        LocalPlayerDatabase.OnGoldTreeInfoChanged -= OnGoldTreeInfoChange;
    }

    void OnPlayerInfoChange()
    {
        RefreshUI();
    }

    void OnGoldTreeInfoChange()
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // Stays blank until tree info has been loaded; PlayerInfo is not checked here.
        if (LocalPlayerDatabase.GoldTreeInfo == null) return;

        // A once price of zero counts as a free shake: the module tip gets 1 and the red dot
        // shows.
        ModuleStatusTip.Inst.SetValue(ModuleType.GoldTree, LocalPlayerDatabase.GoldTreeInfo.oncePrice == 0 ? 1 : 0);
        m_RedPoint.SetActive(LocalPlayerDatabase.GoldTreeInfo.oncePrice == 0);

        m_CoinText.text = StringUtility.FormatAmount(LocalPlayerDatabase.PlayerInfo.gold);
        m_DiamondText.text = StringUtility.FormatAmount(LocalPlayerDatabase.PlayerInfo.diamonds);

        // Shows remaining over total attempts, e.g. "3/10".
        m_ResidueTimes.text = LocalPlayerDatabase.GoldTreeInfo.residueTimes + "/" + LocalPlayerDatabase.GoldTreeInfo.totalTimes;

        //BtnText
        if (LocalPlayerDatabase.GoldTreeInfo != null)
        {
            // The free label needs both a zero price and at least one attempt left; otherwise the
            // button reads the formatted count "1".
            m_Single_text.text = (LocalPlayerDatabase.GoldTreeInfo.oncePrice == 0 && LocalPlayerDatabase.GoldTreeInfo.residueTimes > 0) ? Localization.RockGoldTreeFree : string.Format(Localization.RockGoldTree, "1");
            m_Multi_text.text = string.Format(Localization.RockGoldTree, LocalPlayerDatabase.GoldTreeInfo.multipleTimes.ToString());
            m_SingleCost_text.text = LocalPlayerDatabase.GoldTreeInfo.oncePrice.ToString();
            m_MultiCost_text.text = LocalPlayerDatabase.GoldTreeInfo.multiplePrice.ToString();
        }
    }

    /// <summary>
    /// Attempts are checked before diamonds, so a player with no attempts sees only the attempts
    /// message. PlayRockAnim runs only when the player confirms the dialog.
    /// </summary>
    public void OnOnceBtnClick()
    {
        if (!CheckTimes()) return;
        if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, LocalPlayerDatabase.GoldTreeInfo.oncePrice))
        {
            rockCount = 1;
            string msg = string.Format(Localization.RockGoldTreeConfirm, LocalPlayerDatabase.GoldTreeInfo.oncePrice.ToString(), rockCount.ToString());
            UILobby.Current.ShowMessageBoxYesNo(msg, Localization.MsgBoxOK, Localization.MsgBoxCancel, Localization.MsgBoxTitle, PlayRockAnim);
        }
    }

    public void OnMultiBtn()
    {
        if (!CheckTimes()) return;
        if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, LocalPlayerDatabase.GoldTreeInfo.multiplePrice))
        {
            // If multipleTimes is 1, PlayRockAnim will play the single shake animation.
            rockCount = LocalPlayerDatabase.GoldTreeInfo.multipleTimes;
            string msg = string.Format(Localization.RockGoldTreeConfirm, LocalPlayerDatabase.GoldTreeInfo.multiplePrice.ToString(), rockCount.ToString());
            UILobby.Current.ShowMessageBoxYesNo(msg, Localization.MsgBoxOK, Localization.MsgBoxCancel, Localization.MsgBoxTitle, PlayRockAnim);
        }
    }

    /// <summary>
    /// Returns false after showing a message when no attempts remain. Non-VIP players get a Yes/No
    /// box whose Yes opens the diamond store through OnDiamondClick; VIP players get an OK box.
    /// </summary>
    bool CheckTimes()
    {
        if (LocalPlayerDatabase.GoldTreeInfo.residueTimes <= 0)
        {            
            if (!LocalPlayerDatabase.IsMyVip)
            {
                UILobby.Current.ShowMessageBoxYesNo(Localization.RockGoldTreeZeroNormalUser, Localization.BuyMonthCard, Localization.MsgBoxCancel, Localization.MsgBoxTitle, OnDiamondClick);
            }
            else
            {
                UILobby.Current.ShowMessageBoxOK(Localization.RockGoldTreeZeroMonthCardUser, Localization.MsgBoxOK, Localization.MsgBoxTitle);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// The blocker stays on until OnRewardShowComplete schedules HideBlockBtn or the object is
    /// enabled again.
    /// </summary>
    void PlayRockAnim()
    {
        SetBlockBtn(true);
        if (rockCount == 1)
        {
            m_RockAnimator.Play("yici", 0, 0);
            // Turning the effect off and then on restarts it even if it is still playing from an
            // earlier shake.
            m_FX_Once.SetActive(false);
            m_FX_Once.SetActive(true);
        }
        else
        {
            m_RockAnimator.Play("shici", 0, 0);
            m_FX_Multi.SetActive(false);
            m_FX_Multi.SetActive(true);
        }

        // The method name string must match SendRock exactly. The two-second delay lets the
        // animation play before the request is sent.
        Invoke("SendRock", 2f);
    }

    private void SendRock()
    {
        LocalPlayerDatabase.RockGoldTree(rockCount, GetAward);
    }


    void GetAward(HttpResponseRockGoldTree response)
    {
        m_RockResponse = response;
        if (response.critTimes > 0)
        {
            ShowCritEffect();
        }
        else
        {
            ShowRockResult();
        }
    }

    void ShowCritEffect()
    {
        m_Lucky.SetActive(true);
        m_Coins_Heap.SetActive(true);

        m_Coins_Heap.transform.localScale = Vector3.zero;
        m_Lucky.transform.localScale = Vector3.zero;

        // The crit count is drawn as one or two digit sprites, with numbers indexed by digit. For
        // example, 7 shows numbers[7] alone, and 23 shows numbers[2] and numbers[3].
        if (m_RockResponse.critTimes < 10)
        {
            m_Lucky_Count_1.sprite = numbers[m_RockResponse.critTimes];
            m_Lucky_Count_2.gameObject.SetActive(false);
        }
        else
        {
            m_Lucky_Count_1.sprite = numbers[m_RockResponse.critTimes / 10];
            m_Lucky_Count_2.gameObject.SetActive(true);
            m_Lucky_Count_2.sprite = numbers[m_RockResponse.critTimes % 10];
        }

        // Both images grow from zero to full size over 0.3 s. The heap effect turns on only after
        // the heap tween ends, and the result follows 2 s after this call.
        m_Lucky.transform.DOScale(1, 0.3f);
        m_Coins_Heap.transform.DOScale(1, 0.3f).OnComplete(delegate { m_FX_Coins_Heap.SetActive(true); });
        Invoke("ShowRockResult", 2f);
    }

    /// <summary>
    /// Hides the crit visuals and effects and opens the reward popup. The itemCount of every item
    /// is added into one drop entry with id 1, e.g. 500 + 300 becomes 800. The label uses the crit
    /// text when critTimes is above zero.
    /// </summary>
    void ShowRockResult()
    {
        m_Coins_Heap.SetActive(false);
        m_Lucky.SetActive(false);
        HideAllEffect();
        ItemInfo[] items = m_RockResponse.items;
        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_CommonRewardUI, OnRewardShowComplete);
        if (items != null)
        {
            int totalCount = 0;
            for (int i = 0; i < items.Length; i++)
            {
                totalCount += items[i].itemCount;
            }
            DropItemUI item = popup.AddDropItem(1, totalCount);

            if (m_RockResponse.critTimes > 0)
            {
                item.m_ItemName.text = string.Format(Localization.RockGoldTreeAwardCtriTimes, m_RockResponse.critTimes.ToString(), StringUtility.FormatAmount(totalCount));
            }
            else
            {
                item.m_ItemName.text = string.Format(Localization.RockGoldTreeAwardNoCtri, StringUtility.FormatAmount(totalCount));
            }
        }
    }

    void HideAllEffect()
    {
        m_FX_Once.SetActive(false);
        m_FX_Multi.SetActive(false);
        m_FX_Coins_Heap.SetActive(false);
        m_FX_Get_Coins.SetActive(false);
    }

    void HideBlockBtn()
    {
        SetBlockBtn(false);
    }

    void SetBlockBtn(bool p)
    {
        m_BlockBtn.SetActive(p);
    }

    /// <summary>
    /// Reloads tree and asset info, then clones the coin effect with a DestroyOnTime whose m_Time
    /// is 3. The clone moves from the center to the gold text over 0.8 s and shrinks to zero over 1
    /// s, starting after 0.5 s. Input is unblocked 1 s after this call.
    /// </summary>
    void OnRewardShowComplete()
    {
        LocalPlayerDatabase.RefreshGoldTreeInfo(null);
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
        GameObject go = Instantiate(m_FX_Get_Coins, transform);
        go.AddComponent<DestroyOnTime>().m_Time = 3;
        go.transform.position = m_CenterTransform.position;
        go.gameObject.SetActive(true);
        go.transform.DOMove(m_CoinText.transform.position, 0.8f);
        go.transform.DOScale(Vector3.zero, 1).SetDelay(0.5f);
        Invoke("HideBlockBtn", 1f);
    }

    public void OnDiamondClick()
    {
        // Only status 2 opens the store; any other value shows the not-open tip. Nothing happens
        // when no store popup is assigned.
        if (LocalPlayerDatabase.Settings.rechargeStatus != 2)                    //充值状态
        {
            UILobby.Current.ShowTips(Localization.RechargeNotOpenTips);
        }
        else if(m_DiamondStoreUI != null)
            UILobby.Current.Popup(m_DiamondStoreUI);
    }
}
