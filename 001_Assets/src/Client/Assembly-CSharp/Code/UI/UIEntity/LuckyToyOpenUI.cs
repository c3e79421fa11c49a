/*
 * Runs the on-screen reveal after a lucky toy draw and lets the player draw again from the result
 * screen. AddItems is the entry point: it stores the theme and open type, waits for an assets
 * refresh, builds hidden copies of the drawn items, and starts the Playing coroutine, which then
 * chains into Flying. Draw buttons send a draw request whose response returns to OnLuckyToyBoom,
 * which resets the page and calls AddItems again with an "Again" open type. After each reveal, a
 * lucky toy info refresh updates prices and buttons through OnLuckyToyInfoChanged. The
 * examineStatus setting switches the page between diamond-priced draws and ticket-only draws that
 * fall back to the store.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckyToyOpenUI : UIEventListener
{
    /// <summary>
    /// Picks the animation and effect in Playing and the visible buttons in AddItems;
    /// OnLuckyToyBoom chooses the "Again" variants for draws started from this page.
    /// </summary>
    public enum OpenType
    {
        Single,
        Multiple,
        SingleAgain,
        MultipleAgain,
        CoinSingle,
        CoinSingleAgain,
    }

    public LuckyToyOpenItem m_ItemTemplate;

    public GainNewRoleUI m_GainNewRoleUI;
    public CommonHangWidgetPopupUI m_HangWidgetPopup;

    public GameObject m_Background;
    public GameObject m_Buttons;
    public GameObject m_SingleEffect;
    public GameObject m_MultipleEffect;
    public Transform m_ItemsGroup;

    public Animator m_Animator;

    public Text m_BuyTip;
    public Text m_BuyMoreText;

    public Button m_CoinSingleBtn;
    public Button m_SingleBtn;
    public Button m_MultipleBtn;

    public AudioItem m_RockerAudio;
    public AudioItem m_CollideAudio;
    public AudioItem m_DropAudio;
    public AudioItem m_FlyAudio;
    public AudioItem m_BoomAudio;
    public AudioItem m_ProBarAudio;

    public UIStateItem m_SinglePriceType;
    public UIStateItem m_MultiplePriceType;
    public UIStateItem m_TipType;

    public Text m_BuyMoreTipText;
    public Text m_WillTipText;
    public Text m_SingleBtnText;
    public Text m_MultipleBtnText;

    public LuckyToyStoreUI m_StoreUI;

    Canvas m_Canvas;

    GameObject m_Layout;

    Text m_SinglePriceText;
    Text m_MultiplePriceText;

    /// <summary>
    /// Set by Show and invoked from OnExitUI each time the page is left.
    /// </summary>
    Delegates.VoidCallback m_OnComplete;

    OpenType m_OpenType;

    /// <summary>
    /// Read by every draw handler and by OnLuckyToyInfoChanged; SingleDraw, MultipleDraw and
    /// OnLuckyToyInfoChanged dereference it without a null check, so AddItems must have run first.
    /// </summary>
    GameMessages.LuckyToyInfo m_CurTheme;

    /// <summary>
    /// Items shown in the result layout; m_TargetPoints holds one canvas-local point per entry at
    /// the same index.
    /// </summary>
    List<LuckyToyOpenItem> m_Items = new List<LuckyToyOpenItem>();
    List<Vector2> m_TargetPoints = new List<Vector2>();

    /// <summary>
    /// Every object created for a reveal, including the flying clones made in Flying, so ClearItems
    /// can destroy them all.
    /// </summary>
    List<GameObject> m_ItemGos = new List<GameObject>();

    /// <summary>
    /// Start point of every flying clone in m_ItemsGroup's local space.
    /// </summary>
    Vector2 m_From = new Vector2(0, 80);

    /// <summary>
    /// Pause after each clone starts flying, before the next one launches.
    /// </summary>
    float m_ItemTweenDelay = 0.4f;

    void Awake()
    {
        // Cached once here; GetTargetPoints converts item positions into this canvas's rectangle.
        m_Canvas = UILobby.Current.GetComponent<Canvas>();
        m_Layout = m_Buttons.transform.Find("Layout").gameObject;

        m_SinglePriceText = m_SingleBtn.transform.Find("Price/Price1/SinglePrice").GetComponent<Text>();
        m_MultiplePriceText = m_MultipleBtn.transform.Find("Price/Price1/MultiplePrice").GetComponent<Text>();

        m_CoinSingleBtn.onClick.AddListener(CoinDraw);
        m_SingleBtn.onClick.AddListener(SingleDraw);
        m_MultipleBtn.onClick.AddListener(MultipleDraw);

        // The template only serves as a source for Instantiate and stays hidden itself.
        m_ItemTemplate.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears any earlier reveal first, then sets labels and price states for the current
    /// examineStatus mode.
    /// </summary>
    public override void OnEnterUI(int param = 0)
    {
        Reset();

        SetType();
    }

    /// <summary>
    /// The completion callback runs before Reset destroys the item objects.
    /// </summary>
    public override void OnExitUI()
    {
        if (m_OnComplete != null)
        {
            m_OnComplete();
        }

        Reset();
    }

    /// <summary>
    /// Navigates to the prefab's page and then takes the component from the page that became
    /// current, so the callback is stored on the live instance, not on the prefab.
    /// </summary>
    public static LuckyToyOpenUI Show(LuckyToyOpenUI prefab, Delegates.VoidCallback onComplete = null)
    {
        UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
        LuckyToyOpenUI ui = UILobby.Current.CurrentPage().GetComponent<LuckyToyOpenUI>();
        ui.m_OnComplete = onComplete;
        return ui;
    }

    /// <summary>
    /// Coroutines are hosted on UILobby.Current instead of on this component.
    /// </summary>
    private Coroutine StartCoroutineWrapper(System.Collections.IEnumerator routine)
    {
        UILobby.Current.StopCoroutine(routine);
        return UILobby.Current.StartCoroutine(routine);
    }

    /// <summary>
    /// Coin draw is free only when free uses remain and the current time has reached coinFreeTime.
    /// For example, a remaining count of 1 still returns false until that time passes.
    /// </summary>
    bool IsCoinFree()
    {
        if (m_CurTheme != null)
        {
            return m_CurTheme.coinFreeReaminCount > 0 && !(UtcTimeStamp.Now < m_CurTheme.coinFreeTime);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Callback for RefreshLuckyToyInfo. It replaces m_CurTheme with the refreshed entry that has
    /// the same id, then updates the labels, price states and buttons from it.
    /// </summary>
    void OnLuckyToyInfoChanged()
    {
        Debugger.Log("OnLuckyToyInfoChanged");

        GameMessages.LuckyToyInfo[] list = LocalPlayerDatabase.LuckyToyInfo.infos;

        // If no entry matches, the old theme object is kept and its values are shown again.
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].id == m_CurTheme.id)
            {
                m_CurTheme = list[i];
                break;
            }
        }

        m_BuyMoreText.text = m_CurTheme.buyMore.ToString();
        m_TipType.State = m_CurTheme.buyMore == 1 ? 1 : 0;

        m_MultiplePriceText.text = m_CurTheme.multiplePrice.ToString();
        m_SinglePriceText.text = m_CurTheme.singlePrice.ToString();

        bool flag = m_CurTheme.ticketCount > 0;

        // In normal mode the single price state shows the ticket variant whenever at least one
        // ticket remains.
        if (!LocalPlayerDatabase.Settings.examineStatus)
        {
            m_SinglePriceType.State = flag ? 1 : 0;
        }
        else
        {
            // In examine mode draws cost only tickets. A button is hidden once too few tickets
            // remain for its draw type, such as 7 tickets on a MultipleAgain screen.
            m_SinglePriceType.State = 1;

            if (m_CurTheme.ticketCount <= 0 && (m_OpenType == OpenType.Single || m_OpenType == OpenType.SingleAgain))
            {
                m_SingleBtn.gameObject.SetActive(false);
            }

            if (m_CurTheme.ticketCount < 10 && (m_OpenType == OpenType.Multiple || m_OpenType == OpenType.MultipleAgain))
            {
                m_MultipleBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Response handler for every draw sent from this page. It clears the old reveal and maps the
    /// response to an "Again" open type.
    /// </summary>
    void OnLuckyToyBoom(GameMessages.HttpResponsePlayLuckyToy luckyToyAward)
    {
        Debugger.Log("OnLuckyToyBoom");

        Reset();

        OpenType openType = OpenType.Single;

        // A single item with a draw type that none of these branches lists keeps the initial
        // Single type. Any count other than one is treated as a ten draw; AddItems rejects counts
        // other than 1 and 10.
        if (luckyToyAward.items.Length == 1)
        {
            if (luckyToyAward.drawType == GameMessages.DrawType.Single || luckyToyAward.drawType == GameMessages.DrawType.Free)
            {
                openType = OpenType.SingleAgain;
            }
            else if (luckyToyAward.drawType == GameMessages.DrawType.CoinSingle || luckyToyAward.drawType == GameMessages.DrawType.CoinFree)
            {
                openType = OpenType.CoinSingleAgain;
            }
        }

        else
        {
            openType = OpenType.MultipleAgain;
        }

        AddItems(luckyToyAward.items, luckyToyAward.awards, m_CurTheme, openType);
    }

    /// <summary>
    /// If coin draw is free it uses CoinFree; otherwise it sends CoinSingle only after the gold
    /// check passes.
    /// </summary>
    public void CoinDraw()
    {
        if (m_CurTheme != null)
        {
            if (IsCoinFree())
            {
                LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.CoinFree, OnLuckyToyBoom);
            }
            else
            {
                if (ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, m_CurTheme.coinPrice))
                {
                    LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.CoinSingle, OnLuckyToyBoom);
                }
            }
        }
        else
        {
            // With no theme loaded yet, it refreshes lucky toy info and calls itself again as the
            // callback.
            LocalPlayerDatabase.RefreshLuckyToyInfo(CoinDraw);
        }
    }

    /// <summary>
    /// Tickets are spent first (the Free draw type) in both modes. Without tickets, normal mode
    /// pays diamonds and examine mode opens the store.
    /// </summary>
    public void SingleDraw()
    {
        if (!LocalPlayerDatabase.Settings.examineStatus)
        {
            if (m_CurTheme.ticketCount > 0)
            {
                LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.Free, OnLuckyToyBoom);
            }
            else
            {
                if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_CurTheme.singlePrice))
                {
                    LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.Single, OnLuckyToyBoom);
                }
            }
        }
        else
        {
            if(m_CurTheme.ticketCount > 0)
            {
                LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.Free, OnLuckyToyBoom);
            }
            else
            {
                OpenStoreUI();
            }
        }
    }

    /// <summary>
    /// Normal mode always pays diamonds for ten. Examine mode needs at least 10 tickets for TenFree
    /// and otherwise opens the store.
    /// </summary>
    public void MultipleDraw()
    {
        if (!LocalPlayerDatabase.Settings.examineStatus)
        {
            if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_CurTheme.multiplePrice))
            {
                LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.Multiple, OnLuckyToyBoom);
            }
        }
        else
        {
            if (m_CurTheme.ticketCount >= 10)
            {
                LocalPlayerDatabase.PlayLuckToy(m_CurTheme.id, GameMessages.DrawType.TenFree, OnLuckyToyBoom);
            }
            else
            {
                OpenStoreUI();
            }
        }
    }

    /// <summary>
    /// Items appear only after the assets refresh completes. LoadItem and Playing run in that
    /// callback, while the button setup below runs at once.
    /// </summary>
    public void AddItems(GameMessages.LuckToyItemInfo[] items, GameMessages.LuckToyItemInfo[] awards, GameMessages.LuckyToyInfo theme, OpenType openType)
    {
        m_CurTheme = theme;
        m_OpenType = openType;

        LocalPlayerDatabase.RefreshAssetsInfo(delegate ()
        {
            LoadItem(items);
            StartCoroutineWrapper(Playing());
        });

        // One item shows only the button matching its payment (diamond or coin), and ten items
        // show only the multiple button. Any other count is logged and leaves the buttons and tip
        // untouched.
        if (items.Length == 1)
        {
            if (openType == OpenType.Single || openType == OpenType.SingleAgain)
            {
                m_SingleBtn.gameObject.SetActive(true);
                m_MultipleBtn.gameObject.SetActive(false);
                m_CoinSingleBtn.gameObject.SetActive(false);

                // The buy-more block (two levels above m_BuyMoreText) is visible only for diamond
                // single draws.
                m_BuyMoreText.transform.parent.parent.gameObject.SetActive(true);
            }
            else if (openType == OpenType.CoinSingle || openType == OpenType.CoinSingleAgain)
            {
                m_SingleBtn.gameObject.SetActive(false);
                m_MultipleBtn.gameObject.SetActive(false);
                m_CoinSingleBtn.gameObject.SetActive(true);

                m_BuyMoreText.transform.parent.parent.gameObject.SetActive(false);
            }
        }
        else if (items.Length == 10)
        {
            m_SingleBtn.gameObject.SetActive(false);
            m_MultipleBtn.gameObject.SetActive(true);
            m_CoinSingleBtn.gameObject.SetActive(false);

            m_BuyMoreText.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Debugger.LogError("非法数量 : " + items.Length);
            return;
        }

        if (openType == OpenType.CoinSingle || openType == OpenType.CoinSingleAgain)
        {
            m_BuyTip.text = Localization.CoinBuyTip;
        }
        else if (awards.Length > 0)
        {
            // Names only the first award entry and its count. With an empty awards array and a
            // non-coin type, the previous tip text stays.
            m_BuyTip.text = string.Format(Localization.UniversalDebrisBuyTip, LocalResources.DropItemTable.Find(awards[0].itemID).Name, awards[0].itemCount);
        }
    }

    void LoadItem(GameMessages.LuckToyItemInfo[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            AddItem(items[i]);
        }
    }

    /// <summary>
    /// Each copy is placed under the template's parent, active but fully transparent, so it takes a
    /// place in the layout without being seen until Flying ends.
    /// </summary>
    void AddItem(GameMessages.LuckToyItemInfo info)
    {
        LuckyToyOpenItem item = Instantiate(m_ItemTemplate);
        item.transform.SetParent(m_ItemTemplate.transform.parent, false);
        item.gameObject.SetActive(true);
        item.SetInfo(info.itemID, info.itemCount, info.skillID);

        item.SetAlpha(0);

        m_Items.Add(item);

        m_ItemGos.Add(item.gameObject);
    }

    /// <summary>
    /// Records where each laid-out item sits in canvas-local coordinates, which become the clones'
    /// flight targets. An item is hidden only when the conversion succeeds, but a point is added
    /// for every item, so indices stay aligned with m_Items.
    /// </summary>
    void GetTargetPoints()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            Vector2 wordPoint;
            if(RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Canvas.GetComponent<RectTransform>(), Camera.main.WorldToScreenPoint(m_Items[i].transform.position),m_Canvas.worldCamera, out wordPoint))
            {
                m_Items[i].gameObject.SetActive(false);
            }

            m_TargetPoints.Add(wordPoint);
        }
    }

    IEnumerator Playing()
    {
        // Waits one frame before reading item positions, so they are read in the frame after the
        // items were instantiated.
        yield return 0;

        GetTargetPoints();

        string animation = string.Empty;
        GameObject effect = null;

        // The switch covers all six open types; coin types share the single animations and effect.
        switch (m_OpenType)
        {
            case OpenType.Single:
            case OpenType.CoinSingle:
                animation = "LuckyToy";
                effect = m_SingleEffect;
                break;
            case OpenType.Multiple:
                animation = "LuckyToy2";
                effect = m_MultipleEffect;
                break;
            case OpenType.SingleAgain:
            case OpenType.CoinSingleAgain:
                animation = "LuckyToy_again";
                effect = m_SingleEffect;
                break;
            case OpenType.MultipleAgain:
                animation = "LuckyToy2_again";
                effect = m_MultipleEffect;
                break;
        }

        m_Animator.gameObject.SetActive(true);
        m_Animator.CrossFade(animation, 0f);

        // Timeline after the crossfade: rocker at 0.5 s, collide loop at 0.8 s, drop at 1.9 s,
        // boom with background and effect at 2.2 s, and Flying starts at 2.3 s.
        yield return Yielders.GetWaitForSeconds(0.5f);

        SoundManager.PlayOnce(m_RockerAudio);

        yield return Yielders.GetWaitForSeconds(0.3f);

        SoundManager.PlayLoop(m_CollideAudio, 0.1f);

        yield return Yielders.GetWaitForSeconds(1.1f);

        SoundManager.StopLoop(m_CollideAudio, 0.1f);

        SoundManager.PlayOnce(m_DropAudio);

        yield return Yielders.GetWaitForSeconds(0.3f);

        SoundManager.PlayOnce(m_BoomAudio);

        OpenBackground(true);

        if (effect != null)
        {
            effect.SetActive(true);
        }

        yield return Yielders.GetWaitForSeconds(0.1f);

        StartCoroutineWrapper(Flying());
    }

    /// <summary>
    /// Flies one clone per item from m_From to its target in order, then reveals the real items and
    /// re-enables the buttons. Buttons stay off for the whole sequence, so no new draw can start
    /// mid-reveal.
    /// </summary>
    IEnumerator Flying()
    {
        EnableButton(false);

        List<GameObject> flyingList = new List<GameObject>();

        int index = 0;
        while (index < m_Items.Count)
        {
            // The clone copies the item's state, including m_Waiting, which decides whether a
            // popup must be closed before the next item flies.
            LuckyToyOpenItem itemFlying = Instantiate(m_Items[index]);
            flyingList.Add(itemFlying.gameObject);
            m_ItemGos.Add(itemFlying.gameObject);

            itemFlying.gameObject.SetActive(true);
            itemFlying.transform.SetParent(m_ItemsGroup, false);
            itemFlying.Move(m_From, m_TargetPoints[index]);

            SoundManager.PlayOnce(m_FlyAudio);

            if (itemFlying.m_Waiting)
            {
                yield return Yielders.GetWaitForSeconds(0.1f);

                m_SingleEffect.SetActive(false);
                m_MultipleEffect.SetActive(false);

                // Skin items open the new-role popup and hang widgets open the widget popup.
                // Closing either clears the clone's m_Waiting flag.
                if (m_Items[index].m_ItemInfo.Type == DropItemType.Skin)
                {
                    int tId = m_Items[index].m_ItemInfo.TypeId;

                    GainNewRoleUI.ShowGainNewRole(m_GainNewRoleUI, tId, delegate ()
                    {
                        itemFlying.m_Waiting = false;
                    }, m_Items[index].m_Count);
                }
                else if (m_Items[index].m_ItemInfo.Type == DropItemType.HangWidget)
                {
                    CommonHangWidgetPopupUI hangWidgetPopupUI = CommonHangWidgetPopupUI.Show(m_HangWidgetPopup, true, delegate ()
                    {
                        itemFlying.m_Waiting = false;
                    });

                    hangWidgetPopupUI.AddItem(m_Items[index].m_ItemInfo.Id, 300061);
                }
            }

            yield return new WaitForSeconds(m_ItemTweenDelay);

            // Blocks until the clone reports it is no longer waiting, so a popup holds back the
            // remaining flights.
            yield return StartCoroutineWrapper(new WaitWhileShow(itemFlying.GetWaiting));

            index++;
        }

        // Shows every real item fully opaque, stops its tip fade, and plays the progress bar sound
        // once if any item shows an effect.
        int showEffectCount = 0;
        for (int i = 0; i < m_Items.Count; i++)
        {         
            m_Items[i].SetAlpha(1);
            m_Items[i].gameObject.SetActive(true);
            m_Items[i].m_Tips.GetComponent<TweenAlpha>().enabled = false;
            m_Items[i].m_Tips.GetComponent<CanvasGroup>().alpha = 1;

            if (m_Items[i].ShowEffect())
            {
                showEffectCount++;
            }
        }

        if (showEffectCount > 0)
        {
            SoundManager.PlayOnce(m_ProBarAudio);
        }

        // Clones are only hidden here; they remain in m_ItemGos until ClearItems destroys them.
        for (int i = 0; i < flyingList.Count; i++)
        {
            flyingList[i].gameObject.SetActive(false);
        }

        LocalPlayerDatabase.RefreshWardrobeNewObtain(null);
        // Refreshed data returns through OnLuckyToyInfoChanged, which sets prices and button
        // visibility for the next draw.
        LocalPlayerDatabase.RefreshLuckyToyInfo(OnLuckyToyInfoChanged);

        yield return new WaitForSeconds(0.3f);

        m_SingleEffect.SetActive(false);
        m_MultipleEffect.SetActive(false);

        EnableButton(true);
    }

    /// <summary>
    /// Returns the page to its idle state: no items, animator hidden, background, tip and buttons
    /// off, and both effects off.
    /// </summary>
    void Reset()
    {
        ClearItems();

        m_Animator.gameObject.SetActive(false);
        OpenBackground(false);
        EnableButton(false);

        m_SingleEffect.SetActive(false);
        m_MultipleEffect.SetActive(false);
    }

    /// <summary>
    /// The button root and its Layout child are always toggled together.
    /// </summary>
    void EnableButton(bool active)
    {
        m_Buttons.SetActive(active);
        ShowLayout(active);
    }

    void ShowLayout(bool active)
    {
        m_Layout.SetActive(active);
    }

    /// <summary>
    /// Destroys both real items and clones. The null check skips objects that were already
    /// destroyed, and clearing the lists keeps m_Items and m_TargetPoints in step for the next
    /// reveal.
    /// </summary>
    void ClearItems()
    {
        for (int i = 0; i < m_ItemGos.Count; i++)
        {
            if (m_ItemGos[i] != null)
            {
                Destroy(m_ItemGos[i]);
            }
        }

        m_ItemGos.Clear();
        m_Items.Clear();
        m_TargetPoints.Clear();
    }

    /// <summary>
    /// The buy tip is shown only with the background and never in examine mode.
    /// </summary>
    void OpenBackground(bool arg)
    {
        m_Background.SetActive(arg);

        m_BuyTip.gameObject.SetActive(!LocalPlayerDatabase.Settings.examineStatus && arg);
    }

    /// <summary>
    /// Examine mode uses the "Play" label texts and price state 1 on both buttons; normal mode uses
    /// the "Pay" texts and state 0.
    /// </summary>
    void SetType()
    {
        if (LocalPlayerDatabase.Settings.examineStatus)
        {
            m_BuyMoreTipText.text = Localization.BuyMoreTipNew;
            m_WillTipText.text = Localization.WillSkinTipNew;
            m_SingleBtnText.text = Localization.PlayLuckyToyOnceAgain;
            m_MultipleBtnText.text = Localization.PlayLuckyToyTenAgain;

            m_SinglePriceType.State = 1;
            m_MultiplePriceType.State = 1;
        }
        else
        {
            m_BuyMoreTipText.text = Localization.BuyMoreTip;
            m_WillTipText.text = Localization.WillSkinTip;
            m_SingleBtnText.text = Localization.PayLuckyToyOnceAgain;
            m_MultipleBtnText.text = Localization.PayLuckyToyTenAgain;

            m_SinglePriceType.State = 0;
            m_MultiplePriceType.State = 0;
        }
    }

    /// <summary>
    /// Leaves the current page and opens the ticket store. OnLuckyToyInfoChanged runs when the
    /// store page exits.
    /// </summary>
    void OpenStoreUI()
    {
        if(UILobby.Current.CurrentPage() != null)
        {
            UILobby.Current.CurrentPage().GoBack();
        }

        LuckyToyStoreUI.Show(m_StoreUI, m_CurTheme, OnLuckyToyInfoChanged);
    }

}
