/*
 * Reveals one pendant reward with a timed animation and then offers a follow-up action. Show
 * pushes the prefab as the current popup and stores the callback and the auto flag. OnEnterUI
 * resets all state. AddItem clones the template, decides from skill levels whether the pendant is
 * an upgrade, picks the action button, and starts the Altering coroutine, which finally shows the
 * buttons. Every button closes the popup through UIPopup.GoBack, and OnExitUI runs the stored
 * callback.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

[RequireComponent(typeof(UIPopup))]
public class CommonHangWidgetPopupUI : UIEventListener
{
    public CommonRewardItem m_ItemTemplate;
    public UIPage m_WardrobeUI;
    public HangWidgetUseGuide m_HangWidgetUseGuide;
    public AudioItem m_AudioClip;
    public AudioItem m_ChargeAudio;
    public AudioItem m_AppearAudio;
    public GameObject m_Buttons;
    public GameObject m_AlterEffect;
    public Text m_Tips;
    public Button m_OkBtn;
    public Button m_ReplaceBtn;
    public Button m_GoToWardrobeBtn;
    public Button m_SellBtn;
    public Text m_SellTip;
    public Text m_SellPrice;

    private float m_InitialTweenDelay = 0.5f;

    private Delegates.VoidCallback m_OnComplete;
    private CommonRewardItem m_Item;

    private GameObject m_Layout;

    /// <summary>
    /// Set by ProcessSkill and read by SetStatus and ShowUp.
    /// </summary>
    private bool m_IsUp = false;

    /// <summary>
    /// When true, SetStatus shows no action button, and Altering starts 0.3 s sooner.
    /// </summary>
    private bool m_Auto = false;

    /// <summary>
    /// Kept for the replace and sell actions; Reset sets both to 0.
    /// </summary>
    private int m_ItemID;
    private int m_SkillID;

    void Awake()
    {
        // 取出Layout
        m_Layout = m_Buttons.transform.Find("Layout").gameObject;

        // 绑定按钮事件
        m_OkBtn.onClick.AddListener(OnRuturn);
        m_ReplaceBtn.onClick.AddListener(OnReplace);
        m_GoToWardrobeBtn.onClick.AddListener(OnGoToWardrobe);
        m_SellBtn.onClick.AddListener(OnSellPendant);

        m_ItemTemplate.gameObject.SetActive(false);
    }

    public override void OnEnterUI(int param = 0)
    {
        Reset();
    }

    public override void OnExitUI()
    {
        if (m_OnComplete != null)
        {
            m_OnComplete();
        }
    }


    /// <summary>
    /// The order matters: ProcessSkill needs the drop's TypeId as the pendant id, and SetStatus
    /// reads the m_IsUp value that ProcessSkill sets.
    /// </summary>
    public void AddItem(int itemID, int skillID)
    {
        m_ItemID = itemID;
        m_SkillID = skillID;

        DropItem dropItem = LocalResources.DropItemTable.Get(itemID);
        AddItem(dropItem);

        SkillInfo skillInfo = LocalResources.SkillTable.Find(skillID);
        ProcessSkill(skillInfo, dropItem.TypeId);

        LocalPlayerDatabase.RefreshAssetsInfo();
        SetStatus();

        StartCoroutine(Altering());
    }

    public void OnRuturn()
    {
        GetComponent<UIPopup>().GoBack();
    }

    private void OnReplace()
    {
        // Switching the pendant reports success through the callback, and the popup closes without
        // waiting for it.
        LocalPlayerDatabase.ChangePendantForUsing(m_ItemID, () =>
        {
            UILobby.Current.ShowTips(Localization.UsingSuccess);
        });
        OnRuturn();
    }

    private void OnGoToWardrobe()
    {
        OnRuturn();
        UILobby.Current.GoToPage(m_WardrobeUI);
    }

    private void OnSellPendant()
    {
        OnRuturn();
        // The confirm payload joins both ids with '|', for example 1201 and 35 become "1201|35".
        ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.Sell, m_ItemID + "|" + m_SkillID);
    }

    private void SetTips(string tips)
    {
        m_Tips.text = tips;
    }

    private void AddItem(DropItem dropItem)
    {
        ProcessItemType(dropItem);

        // The clone is placed next to the template, gets a zero amount, and takes its quality
        // effect state from ItemEffectID.
        CommonRewardItem instance = Instantiate(m_ItemTemplate);
        instance.GetComponent<TweenScale>().m_Delay = m_InitialTweenDelay;
        instance.gameObject.SetActive(true);
        instance.transform.SetParent(m_ItemTemplate.transform.parent, false);
        instance.GetComponent<DropItemUI>().SetInfo(dropItem.Id, 0, 0, 0);
        instance.m_QualityEffect.GetComponent<UIStateItem>().State = dropItem.ItemEffectID;
        m_Item = instance;
    }

    /// <summary>
    /// Nothing becomes visible here until Altering calls EnableButton(true). If the guide is
    /// unfinished, the wardrobe button is shown. An upgrade that is not in any skin relation also
    /// gets the wardrobe button, while one already in a relation gets replace. A pendant that is
    /// not an upgrade gets sell.
    /// </summary>
    private void SetStatus()
    {
        if (!m_Auto)
        {
            if (!m_HangWidgetUseGuide.m_IsGuideComplete)
            {
                m_GoToWardrobeBtn.gameObject.SetActive(true);
            }
            // 是可升级的挂件
            else if (m_IsUp)
            {
                // 是已拥有的挂件
                List<int> pendantIDList = LocalPlayerDatabase.PlayerInfo.skinRelation.Select(a => a.pendantID).ToList();
                if (!pendantIDList.Contains(m_ItemID))
                {
                    m_GoToWardrobeBtn.gameObject.SetActive(true);
                }
                else
                {
                    m_ReplaceBtn.gameObject.SetActive(true);
                }
            }
            // 不是可升级的挂件
            else
            {
                m_SellBtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The new skill is compared with the best owned skill for this pendant's SkillID. New level 3
    /// against owned 2 is an upgrade, equal levels are not, and having none counts as an upgrade.
    /// </summary>
    private void ProcessSkill(SkillInfo newSkill, int pendantID)
    {
        SetTips(newSkill.DescObtain);

        HangWidgetInfo hangWidgetInfo = LocalResources.HangWidgetTable.Find(pendantID);

        SkillInfo oldSkill = LocalPlayerDatabase.FindBestPendantSkillFromOwned(hangWidgetInfo.SkillID);
        m_SellPrice.text = StringUtility.FormatAmount(hangWidgetInfo.Sell);
        m_SellTip.text = string.Format(Localization.HangWidgetBetter, hangWidgetInfo.Name);

        if (oldSkill != null)
        {
            m_IsUp = newSkill.SkillLevel > oldSkill.SkillLevel;
        }
        else
        {
            m_IsUp = true;
        }
    }

    /// <summary>
    /// 处理相关类型逻辑
    /// </summary>
    /// <param name="item"></param>
    private void ProcessItemType(DropItem item)
    {
        if (item.Type == DropItemType.HangWidget)
        {
            LocalPlayerDatabase.RefreshWardrobeNewObtain();
        }
        else
        {
            // A drop that is not a pendant is only logged, and the reveal goes on.
            Debugger.LogError("非挂件");
        }
    }

    /// <summary>
    /// Without auto, the timeline runs 0.8 s, then the effect, 0.33 s, sound, 1.87 s, question mark
    /// hidden, 0.33 s, sound, 0.05 s, tips, 0.1 s, up badge, 0.2 s, buttons. That is 3.68 s in all,
    /// or 3.38 s with auto.
    /// </summary>
    private IEnumerator Altering()
    {
        yield return Yielders.GetWaitForSeconds(m_Auto ? 0.5f : 0.8f);
        m_AlterEffect.SetActive(true);
        yield return Yielders.GetWaitForSeconds(0.33f);
        SoundManager.PlayOnce(m_ChargeAudio);
        yield return Yielders.GetWaitForSeconds(1.87f);
        m_Item.m_Question.SetActive(false);
        yield return Yielders.GetWaitForSeconds(0.33f);
        SoundManager.PlayOnce(m_AppearAudio);
        yield return Yielders.GetWaitForSeconds(0.05f);

        m_Tips.gameObject.SetActive(true);
        m_Item.m_QualityEffect.SetActive(true);

        yield return Yielders.GetWaitForSeconds(0.1f);

        ShowUp();

        yield return Yielders.GetWaitForSeconds(0.2f);

        EnableButton(true);
    }


    private void ShowUp()
    {
        if (m_IsUp)
        {
            m_Item.m_Up.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys any previous clone and hides all actions so a reused popup starts blank.
    /// </summary>
    private void Reset()
    {
        m_Tips.gameObject.SetActive(false);
        m_AlterEffect.SetActive(false);
        m_ReplaceBtn.gameObject.SetActive(false);
        m_GoToWardrobeBtn.gameObject.SetActive(false);
        m_SellBtn.gameObject.SetActive(false);
        EnableButton(false);
        if (m_Item != null)
        {
            Destroy(m_Item.gameObject);
        }
        m_Tips.text = string.Empty;
        m_ItemID = 0;
        m_SkillID = 0;
        m_IsUp = false;
        m_Auto = false;
        m_Item = null;
    }

    private void EnableButton(bool active)
    {
        // Toggles both the button container and its Layout child.
        m_Buttons.SetActive(active);
        ShowLayout(active);
    }

    private void ShowLayout(bool active)
    {
        m_Layout.SetActive(active);
    }

    public static CommonHangWidgetPopupUI Show(CommonHangWidgetPopupUI prefab, bool auto, Delegates.VoidCallback onComplete = null)
    {
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
        CommonHangWidgetPopupUI ret = UILobby.Current.CurrentPopup().GetComponent<CommonHangWidgetPopupUI>();
        ret.m_OnComplete = onComplete;
        // The auto flag is read later by SetStatus and Altering; Reset sets it back to false.
        ret.m_Auto = auto;

        return ret;
    }
}
