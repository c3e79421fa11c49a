/*
 * One evolution point node in a skin's evolution tree. SetInfo places it left or right and resets
 * its buttons and effects. It then shows the point as not opened, locked below the point's
 * MaxLevel, ready to activate, or active, based on the owned skin's level and the player's
 * activation record. Toggling selects or deselects the node. For the four wearable item types it
 * reports the item to the owner's callback, and when unlocked it offers a look button that opens
 * the wardrobe. Activation goes through LocalPlayerDatabase. On success the node unlocks, plays a
 * flying effect and selects itself; the other callback refreshes player info and re-evaluates the
 * lock state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ActivePointItem : UIMaskItem
{
    /// <summary>
    /// The values double as indexes into m_RootPos and as the line's UIStateItem state, so Right is
    /// 0 and Left is 1.
    /// </summary>
    public enum LayoutType
    {
        Right, //右
        Left, //左
    }

    /// <summary>
    /// Indexed by LayoutType, so it needs one entry for each layout value.
    /// </summary>
    public List<Vector2> m_RootPos;
    public Transform m_Root;
    public GameObject m_Line;
    public Image m_Icon;
    public Text m_NameText;
    public Text m_ActiveConditionText;
    public Button m_LookBtn;
    public Button m_ActivateBtn;
    public Toggle m_Toggle;
    public Transform m_FlyPoint;
    public Transform m_TargetPoint;
    public UIStateImage m_QualityRound;
    public UIStateItem m_SelectFxState;
    public UIStateItem m_ActiveFxState;
    public GameObject m_FlyFx;
    public GameObject m_RoundFx;
    public AudioItem m_FlySound;
    public WardrobeUI m_WardrobeUI;
    public AnimationCurve m_Curve;
    public Material m_DefaultMaterial;
    public Material m_GrayMaterial;
    private SkinEvolutionInfo m_EvolutionConfig;
    private DropItemType m_ItemType;
    private Action<int, bool> m_OnSelect;
    private Action m_OnShowEvoltionEx;
    private bool m_IsDress = false;
    /// <summary>
    /// Starts locked; it is set false only by UpdateLockState for an active point and by
    /// OnActivatePoint.
    /// </summary>
    private bool m_Locked = true;

    public bool Locked
    {
        get
        {
            return m_Locked;
        }
    }

    /// <summary>
    /// 布局方式（左侧布局还是右侧布局）
    /// </summary>
    /// <param name="type">Type.</param>
    private void SetLayoutType(LayoutType type)
    {
        m_Root.transform.localPosition = m_RootPos[(int)type];
        m_Line.GetComponent<UIStateItem>().State = (int)type;
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="config">Config.</param>
    /// <param name="onSelect">On select.</param>
    /// <param name="onShowEvoltionEx">On show evoltion ex.</param>
    /// <param name="type">Type.</param>
    public void SetInfo(SkinEvolutionInfo config, Action<int, bool> onSelect, Action onShowEvoltionEx = null, LayoutType type = LayoutType.Right)
    {
        SetLayoutType(type);//根据左右布局方式，设置好位置
        m_EvolutionConfig = config;
        m_OnSelect = onSelect;
        m_OnShowEvoltionEx = onShowEvoltionEx;
        // Buttons, effects and icon scale are reset first so nothing from an earlier SetInfo call
        // stays visible; each branch below turns on only what it needs.
        m_ActivateBtn.gameObject.SetActive(false);
        m_LookBtn.gameObject.SetActive(false);
        m_SelectFxState.gameObject.SetActive(false);
        m_ActiveFxState.gameObject.SetActive(false);
        m_RoundFx.SetActive(false);
        m_Icon.transform.parent.DOScale(1.0f, 0.2f);
        // A closed point shows the not-opened text and skips the item and level lookups, so its
        // name and icon are not updated.
        if (!config.IsOpen)
        {
            SetNotOpened();
            return;
        }

        //查看当前皮肤的等级
        int level = 0;
        // An unowned skin counts as level 0, which is below any positive MaxLevel and so shows the
        // point as locked.
        var item = LocalPlayerDatabase.FindSkinsOwnedItemInfo(m_EvolutionConfig.SkinId);
        if (item != null)
        {
            level = item.level;
        }
        ShowUnlocked(m_EvolutionConfig.ItemId);
        UpdateLockState(level);
    }

    private void UpdateLockState(int level)
    {
        m_Icon.gameObject.SetActive(true);
        // There are three states. A level below MaxLevel is locked and shows the level
        // requirement; reached and active is unlocked; reached but not active stays locked but
        // offers the activate button.
        if (level < m_EvolutionConfig.MaxLevel)
        {
            m_Locked = true;
            m_ActivateBtn.gameObject.SetActive(false);
            m_ActiveConditionText.gameObject.SetActive(true);
            m_Icon.material = m_GrayMaterial;
            ShowLocked(m_EvolutionConfig.MaxLevel);
        }
        else if (LocalPlayerDatabase.CheckEvolutionPointActiveStatus(m_EvolutionConfig.Id))//已激活
        {
            m_Locked = false;
            m_ActivateBtn.gameObject.SetActive(false);
            m_ActiveConditionText.gameObject.SetActive(false);
            m_Icon.material = m_DefaultMaterial;
        }
        else
        {
            m_Locked = true;
            m_ActivateBtn.gameObject.SetActive(true);
            m_ActiveConditionText.gameObject.SetActive(false);
            m_Icon.material = m_GrayMaterial;

        }
    }

    private void ShowLocked(int activeLevel)
    {
        m_ActiveConditionText.text = string.Format(Localization.ActiveLevelFormat, activeLevel);
        m_QualityRound.State = 0;
    }

    private void ShowUnlocked(int itemId)
    {
        var item = LocalResources.DropItemTable.Find(itemId);
        if (item != null)
        {
            m_ItemType = item.Type;
            m_NameText.text = item.Name;
            m_QualityRound.State = item.Quality;
            m_ActiveFxState.State = item.Quality;
            // The selection effect states are offset by one from quality, so quality 1 maps to
            // state 0.
            m_SelectFxState.State = item.Quality - 1;
            m_Icon.sprite = SpriteSource.Inst.FindSprite(item.Icon);
        }
        else
        {
            Debugger.LogError("找不到物品id" + itemId);
        }
    }

    public void SetNotOpened()
    {
        m_ActiveConditionText.text = Localization.NotOpened;
        m_QualityRound.State = 0;
        m_Locked = true;
        m_ActivateBtn.gameObject.SetActive(false);
        m_ActiveConditionText.gameObject.SetActive(true);
        m_Icon.material = m_GrayMaterial;
    }

    private void ShowEvoltionEx(float delay = 0f)
    {
        m_ActiveFxState.gameObject.SetActive(true);
        // The clone starts at the fly point; SetParent with true keeps that world position. It
        // then moves to the target point over 0.92 s and is destroyed at 1.02 s, just after the
        // tween ends.
        GameObject flyFx = Instantiate(m_FlyFx);
        SoundManager.PlayOnce(m_FlySound);
        flyFx.transform.position = m_FlyPoint.position;
        flyFx.transform.SetParent(m_TargetPoint, true);
        flyFx.transform.DOLocalMove(Vector3.zero, 0.92f).SetEase(m_Curve);
        Destroy(flyFx, 1.02f);
        if (m_OnShowEvoltionEx != null)
        {
            m_OnShowEvoltionEx();
        }
    }

    public void OnLevelUpper(int skinId, int level)
    {
        // Points that are already unlocked ignore level-up events.
        if (m_Locked == false)
        {
            return;
        }

        //判断是否是新升级的皮肤触发的事件，和是否到了最大等级
        if (level == m_EvolutionConfig.MaxLevel && skinId == m_EvolutionConfig.SkinId)
        {
            UpdateLockState(level);
        }
    }

    private void SetSelectStatus()
    {
        // Only these four wearable types report to the owner, passing the item id and whether the
        // point is unlocked.
        if (m_ItemType == DropItemType.TailPipe ||
            m_ItemType == DropItemType.Wings ||
            m_ItemType == DropItemType.Decoration ||
            m_ItemType == DropItemType.HangWidget)
        {
            if (m_OnSelect != null)
            {
                m_OnSelect(m_EvolutionConfig.ItemId, !m_Locked);
            }
        }
        // Locked points can be selected, but they get no look button, no highlight and no enlarge.
        if (m_Locked == false)
        {
            m_LookBtn.gameObject.SetActive(true);
            m_SelectFxState.gameObject.SetActive(true);
            m_Icon.transform.parent.DOScale(1.1f, 0.2f);
        }
    }

    private void SetUnSelectStatus()
    {
        m_LookBtn.gameObject.SetActive(false);
        m_Icon.transform.parent.DOScale(1.0f, 0.2f);
        m_SelectFxState.gameObject.SetActive(false);
        m_ActiveFxState.gameObject.SetActive(false);
        // Deselection always reports id 0 and false, whatever the item type.
        if (m_OnSelect != null)
        {
            m_OnSelect(0, false);
        }
    }

    public void OnToggleValueChanged(bool arg)
    {
        if (arg)
        {
            SetSelectStatus();
        }
        else
        {
            SetUnSelectStatus();
        }
    }

    public void ShowConnectLine(bool isShow)
    {
        m_Line.SetActive(isShow);
    }


    public void OnLookBtnClick()
    {
        // TailPipe is the starting value, and it stays in use when the type is unexpected and only
        // logged.
        GameMessages.LayoutBoxState state = GameMessages.LayoutBoxState.TailPipe;
        switch (m_ItemType)
        {
            case DropItemType.TailPipe:
                state = GameMessages.LayoutBoxState.TailPipe;
                break;
            case DropItemType.Wings:
                state = GameMessages.LayoutBoxState.Wing;
                break;
            case DropItemType.Decoration:
                state = GameMessages.LayoutBoxState.Ornament;
                break;
            case DropItemType.HangWidget:
                state = GameMessages.LayoutBoxState.Pendant;
                break;
            default:
                Debug.LogError("错误的物品类型" + m_ItemType);
                break;
        }
        Debug.Log("跳转皮肤ID:" + m_EvolutionConfig.SkinId);
        WardrobeUI.Show(m_WardrobeUI, state, GameMessages.WardrobeOpenState.EvolutionUI, m_EvolutionConfig.SkinId);
    }

    /// <summary>
    /// 激活按钮
    /// </summary>
    public void OnActivateBtnClick()
    {
        Debug.Log("激活进化点:" + m_EvolutionConfig.Id);
        // The arguments are the point id, the skin id, the success handler, and a second callback
        // that refreshes player info and recomputes the lock state from the fresh skin level.
        LocalPlayerDatabase.ActivateEvolutionPoint(m_EvolutionConfig.Id, m_EvolutionConfig.SkinId, OnActivatePoint, () =>
        {
            LocalPlayerDatabase.RefreshPlayerInfo(() =>
            {
                UpdateLockState(LocalPlayerDatabase.FindSkinsOwnedItemInfo(m_EvolutionConfig.SkinId).level);
            }, null, true);
        });//激活进化点
    }

    /// <summary>
    /// 激活成功的操作
    /// </summary>
    /// <param name="msg">Message.</param>
    private void OnActivatePoint(GameMessages.HttpResponseEvolutionPoint msg)
    {
        Debug.Log("itemID : " + msg.itemID);
        m_Locked = false;
        ShowUnlocked(msg.itemID);
        m_ActivateBtn.gameObject.SetActive(false);
        ShowEvoltionEx(0f);
        // Invoking the listeners directly runs the selection even when the toggle is already on;
        // setting isOn to its current value does not raise onValueChanged.
        m_Toggle.onValueChanged.Invoke(true);
        m_Toggle.isOn = true;
    }
}
