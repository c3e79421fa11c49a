/*
 * Renders one reward card from a lucky-toy box opening and animates it into place. SetInfo
 * resolves the drop item and fills the DropItemUI on the same object. It also picks a visual state
 * for the item type and sets m_Waiting, which makes Move skip the card-reveal animation for skins
 * and hang widgets. GetWaiting and ShowEffect report what follows the card, and Move tweens it
 * with an optional delay and completion callback. RectTransform, CanvasGroup, Animator and
 * DropItemUI must all sit on this object.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LuckyToyOpenItem : MonoBehaviour
{
    public Text m_Tips;
    public GameObject m_CardEffect;
    public GameObject m_SkinEffect;
    public GameObject m_Enough;
    public DropItemTips m_DropItemTips;
    public UIStateItem m_State;
    // 记录执行箱子动画的道具数据
    public DropItem m_ItemInfo;
    public BoxItemProBar m_ProBar;

    public bool m_Waiting;
    public int m_SkillID;
    public int m_Count;
    DropItem m_DropItem;

    float m_Duration = 0.2f;

    void OnEnable () {
	    // A reused card starts without the reveal effect; Move turns it back on.
	    m_CardEffect.SetActive(false);
    }

    public void SetInfo(int itemId, int itemCount, int skillID = 0)
    {
        m_DropItem = LocalResources.DropItemTable.Get(itemId);
        m_ItemInfo = m_DropItem;
        m_Count = itemCount;
        m_SkillID = skillID;

        m_DropItemTips.Init(itemId, skillID);

        var item = GetComponent<DropItemUI>();
        switch (m_DropItem.Type)
        {
            case DropItemType.Skin:
                // A skin count above 1 shows the auto-exchange tip, while the card itself always
                // shows count 0 and the localized skin suffix.
                if (itemCount > 1)
                {
                    m_Tips.gameObject.SetActive(true);
                    m_Tips.text = string.Format(Localization.SkinAutoExchange, StringUtility.FormatAmount(itemCount));
                }
                item.SetInfo(itemId, 0,0,0,null,null);
                item.m_ItemName.text += "(" + Localization.Skin + ")";
                
                m_State.State = 0;
                m_SkinEffect.SetActive(true);
                break;
            case DropItemType.SkinPiece:
                item.SetInfo(itemId, itemCount, 0,0, null,null);
                m_State.State = 1;

                // The progress bar is filled only for a skin not yet owned: pieces held against
                // pieces needed for the permanent store entry, using 0 and 999999 when either
                // record is missing.
                if(LocalPlayerDatabase.FindSkinsOwnedItemInfo(m_DropItem.TypeId) == null)
                {
                    GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(m_DropItem.TypeId);
                    int cur = skinPieceInfo != null ? skinPieceInfo.pieceNum : 0;
                    GameMessages.SkinStoreItemInfo skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(m_DropItem.TypeId, StoreData.BuyForeverSec);
                    int total = skinStoreItemInfo != null ? skinStoreItemInfo.needPiece : 999999;
                    m_ProBar.SetProBarInfo(cur, total);
                }
                break;
            case DropItemType.HangWidget:
                m_State.State = 2;
                item.SetInfo(itemId, itemCount,0,0, null, null);
                break;
            case DropItemType.Decoration:
                m_State.State = 3;
                item.SetInfo(itemId, 0, 0, 0, null, null);
                item.m_ItemName.text += "(" + Localization.Decoration + ")";
                if (itemCount > 1)
                {
                    m_Tips.gameObject.SetActive(true);
                    m_Tips.text = string.Format(Localization.DecorationAutoExchange, StringUtility.FormatAmount(itemCount));
                }
                break;
            default:
                m_State.State = 4;
                item.SetInfo(itemId, itemCount, 0, 0, null, null);
                break;
        }

        ProcessItemType(m_DropItem);

    }
    void ProcessItemType(DropItem item)
    {
        // Skins and hang widgets wait, so Move shows their card without the reveal animation.
        if (item.Type == DropItemType.Skin || item.Type == DropItemType.HangWidget )
        {
            m_Waiting = true;
        }
        else
        {
            m_Waiting = false;
        }
    }

    public bool GetWaiting()
    {
        return m_Waiting;
    }

    // 设置item Alpha值
    public void SetAlpha(float alpha)
    {
        CanvasGroup cavasGroup = GetComponent<CanvasGroup>();
        cavasGroup.alpha = alpha;
    }

    // 需要使用进度条的时候 显示进度条
    public bool ShowEffect()
    {
        // Only skin pieces whose bar has m_Show set display it, and the return value tells the
        // caller the bar is now visible.
        if(m_DropItem.Type == DropItemType.SkinPiece && m_ProBar.m_Show) 
        {
            m_ProBar.gameObject.SetActive(true);
            return true;
        }
        return false;
    }

    public void Move(Vector2 fromPos, Vector2 toPos, float delay = 0, System.Action onComplete = null)
    {
        var rt = GetComponent<RectTransform>();
        // Centering the anchors and resetting position and scale makes fromPos and toPos offsets
        // from the parent's center, whatever the prefab layout.
        rt.anchorMin = new Vector2(0.5f, 0.5f);
        rt.anchorMax = new Vector2(0.5f, 0.5f);

        rt.anchoredPosition = Vector2.zero;
        rt.localScale = Vector3.one;

        rt.anchoredPosition = fromPos;
        // A 0.2 s linear tween; SetDelay staggers the cards, and OnPlay fires only when the
        // delayed tween starts, which is when the card turns opaque.
        rt.DOAnchorPos(toPos, m_Duration).SetEase(Ease.Linear).SetDelay(delay).OnPlay(() =>
        {
            SetAlpha(1);
            if (!m_Waiting)
            {
                GetComponent<Animator>().CrossFade("ShowCard_ani", 0);
                m_CardEffect.SetActive(true);
            }

        }).OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }
}


    /// <summary>
    /// 这个类用于交带参数的yield return
    /// </summary>
public class WaitWhileShow : CustomYieldInstruction
{
    readonly Func<bool> m_Predicate;

    public WaitWhileShow(Func<bool> predicate)
    {
        m_Predicate = predicate;
    }

    /// <summary>
    /// Unity reads keepWaiting each frame while a coroutine yields this object, so the coroutine
    /// resumes on the first frame the predicate returns false.
    /// </summary>
    public override bool keepWaiting
    {
        get
        {
            return m_Predicate();
        }
    }
}
