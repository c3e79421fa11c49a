/*
 * Shows a popup that lists reward items. Show pushes the prefab as the lobby's current popup,
 * clears leftover items and stores a completion callback. Callers then add items through
 * AddDropItem or AddItem. Each of these clones the hidden template, turns a multi-copy skin into
 * one skin plus an exchange, and goes through SetItem. SetItem records flags by item type,
 * staggers each item's scale tween and effect, and pushes the reveal of the buttons back.
 * OnOKClicked goes back and runs the callback. OnDisable uses the recorded flags to choose which
 * player data to refresh, then destroys the items and resets the static ad flag.
 */
using System.Collections;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

[RequireComponent(typeof(UIPopup))]
public class CommonRewardPopupUI : MonoBehaviour
{
    public CommonRewardItem m_ItemTemplate;
    public Transform m_ItemContainer;
    public GameObject m_Buttons;
    public AudioItem m_AudioClip;

    public Button m_AdButton;

    public Button m_OK;

    public Text m_Tips;

    /// <summary>
    /// Stored by Show and invoked once per OK click.
    /// </summary>
    protected Delegates.VoidCallback m_OnComplete;

    /// <summary>
    /// Static, so it is shared by every instance of this popup. It must be true before the first
    /// item is added for the ad button to appear, and OnDisable sets it back to false.
    /// </summary>
    public static bool CanShowAdButton = false;

    /// <summary>
    /// These two are filled by the CheckHasAd success callback in UpdateAdButtonState and read
    /// later by ReceiveAdAward.
    /// </summary>
    private UINumberGrow m_UINumberGrow;
    private int m_GrowNum;

    /// <summary>
    /// These are set in SetItem and read in OnDisable. ClearItems resets them, so OnDisable reads
    /// them before it calls ClearItems.
    /// </summary>
    private bool m_HasWord;
    private bool m_HasLuckyToyRaffleTicket;

    /// <summary>
    /// AddItem and SetItem set this, and OnOKClicked clears it. ClearItems does not clear it.
    /// </summary>
    protected bool hasClothMaterial;

    // 是否限定时装
    protected bool hasLimitedCloth;

    protected bool hasExchangeToClothMaterial;

    // 展示限定招募券
    protected int showClothID;

    /// <summary>
    /// Set for IconBox and BubbleBox items; it makes OnDisable refresh the module status tips.
    /// </summary>
    private bool m_HasNewItemsAndNeedRedPoint;

    /// <summary>
    /// Holds the clones in the order they were added. The count sets each new item's tween delay
    /// and the time at which the buttons appear.
    /// </summary>
    private List<CommonRewardItem> m_Items = new List<CommonRewardItem>();

    /// <summary>
    /// An item's delay is initial + index × per-item. With the defaults, the third item (index 2)
    /// starts at 0.3 + 2 × 0.3 = 0.9 s.
    /// </summary>
    public float m_InitialTweenDelay = 0.3f;
    public float m_ItemTweenDelay = 0.3f;

    void Awake()
    {
        // The template only serves as a source for Instantiate. Clones are switched on one by one
        // in SetItem.
        m_ItemTemplate.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        SoundManager.PlayOnce(m_AudioClip);
        // Buttons stay hidden until the Invoke scheduled in SetItem calls EnableButton after the
        // last item's delay.
        if (m_Buttons != null)
        {
            m_Buttons.SetActive(false);
        }
        m_AdButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke in SetItem, so renaming this method breaks
    /// the button reveal.
    /// </summary>
    private void EnableButton()
    {
        if (m_Buttons != null)
        {
            m_Buttons.SetActive(true);
        }
    }

    void OnDisable()
    {
        // Each refresh depends on a flag that SetItem set. This is why ClearItems has to run after
        // these checks.
        if (m_HasWord)
        {
            LocalPlayerDatabase.RefreshSpringActivityInfo();
        }

        LocalPlayerDatabase.RefreshAssetsInfo();

        if (m_HasLuckyToyRaffleTicket)
        {
            LocalPlayerDatabase.RefreshLuckyToyInfo();
        }

        if (m_HasNewItemsAndNeedRedPoint && ModuleStatusTip.Inst != null)
        {
            ModuleStatusTip.Inst.RefreshStatus();
        }
        ClearItems();
        CanShowAdButton = false;
    }

    public void OnOKClicked()
    {
        if (GetComponent<UILobbyElement>() != null)
        {
            GetComponent<UILobbyElement>().GoBack();
        }
        if (m_OnComplete != null)
        {
            m_OnComplete();
        }

        // These flags are cleared only after m_OnComplete has run, so the callback can still read
        // them.
        this.hasClothMaterial = false;
        this.hasExchangeToClothMaterial = false;
        this.hasLimitedCloth = false;
        this.showClothID = 0;
    }

    /// <summary>
    /// Destroys every clone and resets the flags that OnDisable checks. Show calls it as well, so a
    /// reused popup starts empty.
    /// </summary>
    protected void ClearItems()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i].gameObject);
        }
        m_Items.Clear();
        m_HasLuckyToyRaffleTicket = m_HasWord = false;
        m_HasNewItemsAndNeedRedPoint = false;
        if (m_Tips != null)
        {
            m_Tips.text = string.Empty;
        }
    }

    public DropItemUI AddDropItem(ItemInfo itemInfo)
    {
        return this.AddDropItem(itemInfo.itemID, itemInfo.itemCount, itemInfo.exchangeItemID, itemInfo.exchangeItemCount, itemInfo.paramItemList, itemInfo.paramCountList);
    }

    /// <summary>
    /// Resolves the id through DropItemTable.Get and hands it to the DropItem overload of AddItem.
    /// </summary>
    public DropItemUI AddDropItem(int itemID, int amount, int exchangeID = 0, int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {
        DropItem dropItem = LocalResources.DropItemTable.Get(itemID);
        return this.AddItem(dropItem, amount, exchangeID, exchangeCount, paramItemList, paramCountList);
    }

    public DropItemUI AddItem(DropItem dropItem, int amount, int exchangeID = 0, int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {
        CommonRewardItem instance = Instantiate(m_ItemTemplate);
        // A skin with several copies is shown as one skin with exchange data. For amount 3, the
        // result is amount 1, exchangeID 4 and exchangeCount 3.
        if (dropItem.Type == DropItemType.Skin && amount > 1)
        {
            exchangeID = 4;
            exchangeCount = amount;
            amount = 1;
        }

        if (dropItem.Type == DropItemType.ClothMaterial)
        {
            this.hasClothMaterial = true;
        }

        // Only this overload sets hasLimitedCloth; the overload that takes explicit name, icon and
        // frame does not.
        if (dropItem.Type == DropItemType.Cloth)
        {
            this.hasLimitedCloth = true;
        }
        // SetItem runs first so the clone is parented, delayed and counted. After that, SetInfo
        // fills its display on the same object.
        this.SetItem(instance, dropItem.Type, dropItem.TypeId, amount, exchangeID, exchangeCount, paramItemList, paramCountList);
        instance.GetComponent<CommonRewardDropItem>().SetInfo(dropItem.Id, amount, exchangeID, exchangeCount, paramItemList, paramCountList);
        return instance.GetComponent<DropItemUI>();
    }

    /// <summary>
    /// Like the DropItem overload, but the caller supplies name, icon and frame, desc is left
    /// empty, and nothing is returned.
    /// </summary>
    public void AddItem(DropItemType type, int typeId, int amount, string name, string icon, string frame, int exchangeID = 0, int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {
        CommonRewardItem instance = Instantiate(m_ItemTemplate);
        if (type == DropItemType.Skin && amount > 1)
        {
            exchangeID = 4;
            exchangeCount = amount;
            amount = 1;
        }

        if (type == DropItemType.ClothMaterial)
        {
            this.hasClothMaterial = true;
        }

        this.SetItem(instance, type, typeId, amount, exchangeID, exchangeCount, paramItemList, paramCountList);
        instance.GetComponent<CommonRewardDropItem>().SetInfo(name, icon, frame, amount, string.Empty, exchangeID, exchangeCount, paramItemList, paramCountList);
    }

    public void SetItem(CommonRewardItem item, DropItemType type, int typeId, int amount, int exchangeID, int exchangeCount, int[] paramItemList = null, int[] paramCountList = null)
    {
        switch (type)
        {
            case DropItemType.Word:
                m_HasWord = true;
                break;
            case DropItemType.LuckyToyRaffleTicket:
                m_HasLuckyToyRaffleTicket = true;
                break;
            case DropItemType.Decoration:
                // An ornament the player already owns gets a tip that shows its sell price.
                if (LocalPlayerDatabase.IsOrnamentOwned(typeId))
                {
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(typeId);
                    item.m_ItemTips.text = string.Format(Localization.DecorationAutoExchange, StringUtility.FormatAmount(decorationInfo.Sell));
                }
                break;
            case DropItemType.SkinPiece:
                // Progress is shown only for a skin the player does not own. It is owned pieces
                // plus this drop against the pieces the permanent purchase needs. For example, 8
                // owned plus 2 dropped against 30 needed gives 10/30. With no store entry, the
                // need becomes 999999.
                if (LocalPlayerDatabase.FindSkinsOwnedItemInfo(typeId) == null)
                {
                    SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(typeId);
                    int all = skinPieceInfo != null ? skinPieceInfo.pieceNum : 0;
                    all += amount;
                    SkinStoreItemInfo skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(typeId, StoreData.BuyForeverSec);
                    int need = skinStoreItemInfo != null ? skinStoreItemInfo.needPiece : 999999;
                    item.m_ProBar.SetProBarInfo(all, need);
                    Debugger.Log(all + "/" + need);
                }

                break;
            case DropItemType.HangWidget:
                HangWidgetInfo hangWidgetInfo = LocalResources.HangWidgetTable.Find(typeId);
                // A pendant with a skill shows that skill's obtain text as the tip.
                if (hangWidgetInfo.SkillID > 0)
                {
                    SkillInfo skillInfo = LocalResources.SkillTable.Find(hangWidgetInfo.SkillID);
                    if (skillInfo != null)
                        item.m_ItemTips.text = skillInfo.DescObtain;

                }

                break;
            case DropItemType.ClothMaterial:
                this.hasClothMaterial = true;
                break;
            case DropItemType.Cloth:
                break;
            case DropItemType.IconBox:
            case DropItemType.BubbleBox:
                m_HasNewItemsAndNeedRedPoint = true;
                break;
        }
        // The delay is computed before the item is added to m_Items, so the first item waits only
        // m_InitialTweenDelay.
        float delay = m_InitialTweenDelay + m_Items.Count * m_ItemTweenDelay;
        item.GetComponent<TweenScale>().m_Delay = delay;
        item.gameObject.SetActive(true);
        item.transform.SetParent(m_ItemContainer, false);
        StartCoroutine(ShowEffect(type, item, delay));
        m_Items.Add(item);
        // Each new item cancels the pending reveal and schedules a later one. The count now
        // includes this item, so with three items the buttons appear at 0.3 + 3 × 0.3 = 1.2 s.
        CancelInvoke("EnableButton");
        Invoke("EnableButton", m_InitialTweenDelay + m_Items.Count * m_ItemTweenDelay);
        this.UpdateAdButtonState(item, amount);
    }

    private void UpdateAdButtonState(CommonRewardItem item = null, int amount = 0)
    {
        // The ad button is shown only while the popup holds at most one item. A second AddItem
        // call hides it again.
        bool flag = ((this.m_Items.Count <= 1) ? CommonRewardPopupUI.CanShowAdButton : false);
        this.m_AdButton.gameObject.SetActive(flag);
        if (flag)
        {
            GameMessages.ADdataInfo aDdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_DOUBLE_GOLD);
            // When today's count allows it, the ad check prepares the number animation to start at
            // amount and grow to awardMultiple × amount. For example, 100 with a multiple of 2
            // grows to 200. If the check fails, the button is hidden.
            if (aDdataInfo.adCntTdy > 0)
            {
                AdSDKManager.Inst.CheckHasAd(delegate
                {
                    m_UINumberGrow = item.GetComponent<DropItemUI>().m_ItemName.GetComponent<UINumberGrow>();
                    m_UINumberGrow.SetNumber(amount);
                    this.m_GrowNum = aDdataInfo.awardMultiple * amount;
                    LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 111.ToString(), Application.identifier);
                }, delegate { this.m_AdButton.gameObject.SetActive(false); });
            }
            else
            {
                this.m_AdButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reports the click, then plays an ad. When the ad finishes, it asks the player database for
    /// the award and passes ReceiveAdAward as the callback.
    /// </summary>
    public void ShowAD()
    {
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 121.ToString(), Application.identifier);
        AdSDKManager.Inst.ShowAd(AdScene.TAG_ENDLESS_REVIVE, delegate
        {
            LocalPlayerDatabase.ReceiveAdAward(1, this.ReceiveAdAward);
        }, null);
    }

    /// <summary>
    /// Lowers the local copy of today's ad count, grows the shown number to the target prepared in
    /// UpdateAdButtonState, and reloads the player's assets.
    /// </summary>
    private void ReceiveAdAward()
    {
        GameMessages.ADdataInfo aDdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_DOUBLE_GOLD);
        aDdataInfo.adCntTdy--;
        m_UINumberGrow.GrowTo(m_GrowNum); ;
        LocalPlayerDatabase.RefreshAssetsInfo();
    }

    public void SetTips(string tips)
    {
        m_Tips.text = tips;
    }

    public void HideAllItemName()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].GetComponent<DropItemUI>().m_ItemName.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the internal list itself rather than a copy.
    /// </summary>
    public List<CommonRewardItem> AllItems
    {
        get
        {
            return m_Items;
        }
    }

    /// <summary>
    /// Waits the same delay as the item's scale tween, so the effects start together with it.
    /// </summary>
    private IEnumerator ShowEffect(DropItemType type, CommonRewardItem rewardItem, float delay)
    {
        yield return Yielders.GetWaitForSeconds(delay);
        DoShowEffect(type, rewardItem);
    }

    protected virtual void DoShowEffect(DropItemType type, CommonRewardItem rewardItem)
    {
        rewardItem.m_SkinEffect.SetActive(type == DropItemType.Skin);
        // The progress bar is shown only when its m_Show flag is set.
        if (rewardItem.m_ProBar.m_Show)
        {
            rewardItem.m_ProBar.gameObject.SetActive(true);
        }
    }

    public static CommonRewardPopupUI Show(CommonRewardPopupUI prefab, Delegates.VoidCallback onComplete = null)
    {
        // The popup is read back through CurrentPopup, so Popup must have made it the current one
        // by this point.
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());

        CommonRewardPopupUI ret = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
        ret.ClearItems();
        ret.m_OnComplete = onComplete;

        return ret;
    }
}
