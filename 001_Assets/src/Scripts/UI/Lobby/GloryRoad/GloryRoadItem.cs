/*
 * Shows one grade on the glory road: its grade badge, its reward slot and, for skin rewards, a
 * live rendered skin preview, all tinted and scaled by the claim status that GloryRoadUI passes to
 * SetReceivedStatus. SetInfo must run first; it stores the grade row, places the root by layout
 * column and sets the badge. UpdateItemInfo then builds the reward slot from the grade's reward
 * string, but only while m_IsDirty is set, which in this class happens in Start and after a claim.
 * Clicking the slot either requests the reward through LocalPlayerDatabase or shows a tip, and the
 * reply shows a popup and marks the item claimed. SetMyGrade and ShowGradeUpper put the player's
 * head icon, grade effect and jump animation on this item.
 */
using GameMessages;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GloryRoadItem : UIMaskItem
{
    /// <summary>
    /// Column the item sits in; its value is also the index into m_RootPos.
    /// </summary>
    public enum LayoutType : int
    {
        Left = 0,
        Middle = 1,
        Right = 2,
    }

    /// <summary>
    /// Claim state set by GloryRoadUI: unableRecive for grades above the best reached (grayed, a
    /// click shows a tip), notYetReceive for reached and unclaimed grades (claimable),
    /// alreadyReceive once claimed (slot hidden), and nullReceive, which leaves the slot untouched
    /// and is used for reached grades with id 1 or lower.
    /// </summary>
    public enum ReceiveStatus : int
    {
        unableRecive = 0,
        notYetReceive = 1,
        alreadyReceive = 2,
        nullReceive = 3
    }

    /// <summary>
    /// Local root positions per layout column; SetLayoutType indexes this list with 0, 1 or 2, so
    /// it needs three entries.
    /// </summary>
    public List<Vector2> m_RootPos;
    public AudioItem m_AudioItem;

    public Transform m_Root;

    //头像
    public Transform m_HeadItemPos;
    public GameObject m_HeadItemPrefab;
    private GameObject m_HeadItem;
    /// <summary>
    /// Created together with m_HeadItem on the first SetHeadItemShow(true), so ShowGradeUpper needs
    /// the head shown before it plays a clip.
    /// </summary>
    private Animator m_HeadAnimator;

    //可领取的特效 
    public GameObject m_ReceiveEffect;
    /// <summary>
    /// Copy of m_ReceiveEffect parented to the award slot; it is created once and disappears only
    /// when the slot itself is hidden.
    /// </summary>
    private GameObject m_NotYetEffect;

    //达成奖励容器
    public Transform m_ItemLayout;
    public GameObject m_AwardItemPrefab;
    /// <summary>
    /// Reward slot, created on the first unableRecive or notYetReceive update and reused by later
    /// updates.
    /// </summary>
    private GloryRoadReward m_AwardItem;

    //段位容器
    public GradeItem m_GradeItem;
    public GameObject m_GradeEffectPrefab;
    private GradeItemEffect m_CurrentEffect;

    public CommonRewardPopupUI m_RewardPopupUI;
    public GainNewRoleUI m_GainNewRoleUI;

    //皮肤预览
    public GameObject m_SkinPreviewPrefab;
    private RawImage m_Preview;
    private SkinPreview m_SkinPreview;
    /// <summary>
    /// Borrowed from RenderTextureCache by AcquireCache and handed back by ReleaseCache; null while
    /// nothing is borrowed.
    /// </summary>
    private RenderTexture m_RenderTexture;

    public GradeInfo m_GradeInfo;

    [HideInInspector]
    public LayoutType m_LayoutType;
    private ReceiveStatus m_ReceiveStatus;

    /// <summary>
    /// Skin type id being previewed; 0 means no preview, which Update and OnEnable check.
    /// </summary>
    private int m_SkinID = 0;
    /// <summary>
    /// Seconds accumulated while the preview renders, passed to Render so the animation advances.
    /// </summary>
    private float m_PreviewAnimatingTime = 0f;
    /// <summary>
    /// UpdateItemInfo does nothing while this is false, so later SetReceivedStatus calls only store
    /// the status without rebuilding the slot.
    /// </summary>
    private bool m_IsDirty;

    public Color m_GrayColor;
    public Color m_NormalColor;

    void Start()
    {
        MarkDirty();
    }

    void OnEnable()
    {
        // Takes a new render texture after OnDisable returned the old one; the preview object
        // itself is kept.
        if (m_SkinID != 0)
            AcquireCache(m_SkinID);
    }

    void OnDisable()
    {
        ReleaseCache();
        SetMyGrade(false);
    }

    void Update()
    {
        // Renders only once game time passes 0.1 s and both preview and texture exist; the texture
        // is null from OnDisable until OnEnable reacquires it.
        if (m_SkinID != 0 && (Time.time > 0.1f) && m_SkinPreview != null && m_RenderTexture != null)
        {
            m_PreviewAnimatingTime += Time.deltaTime;
            m_SkinPreview.Render(m_RenderTexture, m_SkinID, m_PreviewAnimatingTime, 0, 0);
        }
    }

    private void MarkDirty()
    {
        m_IsDirty = true;
    }

    private void AcquireCache(int skinID)
    {
        // Remembered so OnEnable can reacquire a texture after the item is disabled.
        m_SkinID = skinID;

        // The preview object is made once under m_Root, and its child RawImage named Preview
        // receives the render texture.
        if (m_SkinPreview == null)
        {
            m_SkinPreview = Instantiate(m_SkinPreviewPrefab, m_Root, false).GetComponent<SkinPreview>();
            m_Preview = m_SkinPreview.transform.Find("Preview").GetComponent<RawImage>();
            m_SkinPreview.gameObject.SetActive(true);

        }
        Rect previewRect = m_Preview.rectTransform.rect;
        // Texture size is the RawImage rect truncated to whole pixels, e.g. a 180.6 by 240.2 rect
        // gives a 180 by 240 texture.
        m_RenderTexture = RenderTextureCache.Acquire((int)previewRect.width, (int)previewRect.height, 0);
        m_Preview.texture = m_RenderTexture;
        // Tint follows the stored claim status, so a preview made for a locked grade starts gray.
        m_Preview.color = (m_ReceiveStatus == ReceiveStatus.unableRecive) ? m_GrayColor : m_NormalColor;
    }

    private void ReleaseCache()
    {
        // The null check makes repeated calls harmless, e.g. OnDisable after a claimed skin
        // already released its texture.
        if (m_RenderTexture != null)
        {
            RenderTextureCache.Release(m_RenderTexture);
            m_RenderTexture = null;
        }
    }

    public void SetInfo(GradeInfo gradeInfo)
    {
        m_GradeInfo = gradeInfo;

        SetLayoutType(gradeInfo.Id);
        // Starts with head icon and grade effect hidden; GloryRoadUI turns them on for the
        // player's grade.
        SetMyGrade(false);

        // The badge takes the mapped grade id, not the GradeInfo id.
        GradeMappingInfo gm = LocalResources.GetGradeMappingByGradeId(m_GradeInfo.Id);
        m_GradeItem.SetGrade(gm.Id);
    }

    private void SetLayoutType(int idx)
    {
        // Ids from 18 up shift by one before the modulo: id 17 gives (17-1)%3 = 1, Middle, while
        // id 18 becomes 19 and gives (19-1)%3 = 0, Left, where it would otherwise be Right.
        if (idx >= 18)
            idx++;

        m_LayoutType = (LayoutType)((idx - 1) % 3);
        m_Root.transform.localPosition = m_RootPos[(idx - 1) % 3];
    }

    public void SetMyGrade(bool isMyGrade)
    {
        if (isMyGrade)
        {
            SetGradeEffect(true);
            SetHeadItemShow(true);
            // SetHeadItemShow above creates the head, so the child named HeadItem exists before it
            // is filled with the local player's role id, public info, head box and VIP info.
            var headItem = m_HeadItem.transform.Find("HeadItem");
            headItem.GetComponent<HeadItem>().SetInfo(LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.PlayerInfo.publicInfo);
            headItem.GetComponent<ShowVipInfo>().SetIconBox(LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox);
            headItem.GetComponent<ShowVipInfo>().UpdateVipInfo(LocalPlayerDatabase.LoginInfo.roleID,LocalPlayerDatabase.PlayerInfo.publicInfo);
        }
        else
        {
            SetGradeEffect(false);
            SetHeadItemShow(false);
        }
    }

    public void SetReceivedStatus(ReceiveStatus status)
    {
        // The status is stored before the rebuild so UpdateItemInfo's switch and AcquireCache's
        // tint see the new value.
        m_ReceiveStatus = status;
        UpdateItemInfo();
    }

    public void UpdateItemInfo()
    {
        // Builds at most once per MarkDirty, and only after SetInfo has supplied the grade row.
        if (!m_IsDirty || m_GradeInfo == null)
            return;

        m_IsDirty = false;
        if (string.IsNullOrEmpty(m_GradeInfo.ReceiveReward))
        {          
            Debug.Log("奖励为空:" + m_GradeInfo.Id);
            return;
        }
        // ReceiveReward has the form id|count, e.g. 3|200 gives item 3 and count 200; any other
        // number of parts is logged and the slot is left as it was.
        string[] argSplits = m_GradeInfo.ReceiveReward.Split('|');
        if (argSplits.Length != 2)
        {
            Debug.LogError("奖励数组长度" + argSplits.Length);
            return;
        }
        // Non-numeric parts make int.Parse throw a FormatException.
        int itemId = int.Parse(argSplits[0]);
        int itemCount = int.Parse(argSplits[1]);

        switch (m_ReceiveStatus)
        {
            case ReceiveStatus.nullReceive:
                break;
            // Locked grade: slot without its Bg, badge at half scale, slot at 0.7, everything
            // grayed.
            case ReceiveStatus.unableRecive:
                if (m_AwardItem == null)
                {
                    m_AwardItem = Instantiate(m_AwardItemPrefab, m_ItemLayout, false).GetComponent<GloryRoadReward>();
                    m_AwardItem.m_ItemButton.onClick.AddListener(OnGetRewardClick);
                    m_AwardItem.transform.Find("Bg").gameObject.SetActive(false);
                }

                m_GradeItem.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                m_ItemLayout.localScale = new Vector3(0.7f, 0.7f, 1f);
                // SetGray reads m_AwardItem's text, so the slot has to be created above first.
                SetGray(true);
                break;
            // Claimable grade: slot with its Bg and a glow effect, badge at 0.7, slot at full
            // size, normal colors.
            case ReceiveStatus.notYetReceive:
                if (m_AwardItem == null)
                {
                    m_AwardItem = Instantiate(m_AwardItemPrefab, m_ItemLayout, false).GetComponent<GloryRoadReward>();
                    m_AwardItem.m_ItemButton.onClick.AddListener(OnGetRewardClick);
                }
                if (m_NotYetEffect == null)
                {
                    Transform effectParent = m_AwardItem.transform;
                    m_NotYetEffect = Instantiate(m_ReceiveEffect, effectParent, false);
                }
                m_AwardItem.transform.Find("Bg").gameObject.SetActive(true);

                m_GradeItem.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                m_ItemLayout.localScale = Vector3.one;
                SetGray(false);
                break;
            // Claimed grade: the slot is only hidden and kept; its contents are still refreshed
            // below.
            case ReceiveStatus.alreadyReceive:
                if (m_AwardItem != null)
                {
                    m_AwardItem.gameObject.SetActive(false);
                }
                break;
                
            default:
                break;
        }

        // Runs for any existing slot, hidden or not, so a claimed skin reward also hides its
        // preview and returns its texture.
        if (m_AwardItem != null)
        {
            var item = LocalResources.DropItemTable.Find(itemId);
            if (item != null)
            {
                m_AwardItem.m_ItemIcon.sprite = SpriteSource.Inst.FindSprite(item.Icon);

                if (item.Type == DropItemType.Skin)
                {
                    // The localized text carries literal backslash-n pairs that become real line
                    // breaks.
                    m_AwardItem.m_ItemText.text = Localization.ExclusiveSkin.Replace("\\n", "\n");

                    // The preview shows only while the skin is still locked or claimable.
                    if (m_ReceiveStatus == ReceiveStatus.unableRecive || m_ReceiveStatus == ReceiveStatus.notYetReceive)
                    {
                        AcquireCache(item.TypeId);
                    }
                    else
                    {
                        if (m_SkinPreview != null)
                            m_SkinPreview.gameObject.SetActive(false);
                        ReleaseCache();
                    }
                }
                else if (item.Type == DropItemType.IconBox)
                {
                    m_AwardItem.m_ItemText.text = item.Name;
                }
                else
                {
                    // Other item types show only the amount from the reward string, formatted by
                    // StringUtility.
                    m_AwardItem.m_ItemText.text = StringUtility.FormatAmountX(itemCount);
                }
            }
            else
            {
                Debug.LogError("找不到物品ID:" + itemId);
            }
        }
    }

    public void OnGetRewardClick()
    {
        // Claimable: asks the server through LocalPlayerDatabase and continues in OnReceiveReward;
        // locked: shows a tip naming the grade; claimed or null status does nothing.
        if (m_ReceiveStatus == ReceiveStatus.notYetReceive)
        {
            LocalPlayerDatabase.RequestGradeReward(m_GradeInfo.Id, OnReceiveReward);
        }
        else if (m_ReceiveStatus == ReceiveStatus.unableRecive)
        {
            UILobby.Current.ShowTips(string.Format(Localization.GloryRoadRewardUnableRecive, m_GradeInfo.Name));
        }
    }

    private void OnReceiveReward(HttpResponseGradeReward msg)
    {
        Debug.Log(msg.receiveGrade + "/" + msg.itemID + "/" + msg.itemCount);
        DropItem item = LocalResources.DropItemTable.Find(msg.itemID);
        if (item != null)
        {
            // Skin rewards open the new-role screen and refresh owned assets on close; others use
            // the common reward popup with the returned item and count. Both reapply the grade
            // effect 0.2 s after closing through Invoke by method name, so renaming
            // SetGradeEffectInfo breaks this without a compile error.
            if (item.Type == DropItemType.Skin)
            {
                GainNewRoleUI.ShowGainNewRole(m_GainNewRoleUI, item.TypeId, delegate ()
                {
                    LocalPlayerDatabase.RefreshAssetsInfo(null);
                    Invoke("SetGradeEffectInfo", 0.2f);
                });              
            }
            else
            {
                CommonRewardPopupUI rewardPopupUI = CommonRewardPopupUI.Show(m_RewardPopupUI, delegate ()
                {
                    Invoke("SetGradeEffectInfo", 0.2f);
                });
                rewardPopupUI.AddDropItem(msg.itemID, msg.itemCount);
            }
        }

        // Must come before SetReceivedStatus, otherwise UpdateItemInfo returns early and the
        // claimed slot stays visible.
        MarkDirty();
        SetReceivedStatus(ReceiveStatus.alreadyReceive);
        LocalPlayerDatabase.RefreshGloryRoadInfo(null);
    }

    public void ShowGradeUpper(LayoutType targetLayoutType)
    {
        // Shows head and effect first, which also creates m_HeadAnimator used below; the jump
        // sound plays 0.32 s later via Invoke by name.
        SetMyGrade(true);
        Invoke("PlayAudio", 0.32f);

        // Jumping to a Left column uses the special high clip from a Middle item, the high clip
        // from grade ids 6, 9 or 12, and the normal clip otherwise; Middle or Right targets use
        // JumpToRightNormal. A crossfade time of 0 switches at once.
        if (targetLayoutType == LayoutType.Left)
        {
            if (m_LayoutType == LayoutType.Middle)
            {
                m_HeadAnimator.CrossFade("JumpToLeftHightSpecial", 0);
            }
            else if (m_GradeInfo.Id == 6 || m_GradeInfo.Id == 9|| m_GradeInfo.Id == 12)
            {
                m_HeadAnimator.CrossFade("JumpToLeftHight", 0);
            }
            else//普通
            {
                m_HeadAnimator.CrossFade("JumpToLeftNormal", 0);
            }
        }
        else if (targetLayoutType == LayoutType.Middle || targetLayoutType == LayoutType.Right)
        {
            m_HeadAnimator.CrossFade("JumpToRightNormal", 0);
        }
    }

    private void PlayAudio()
    {
        SoundManager.PlayOnce(m_AudioItem);
    }

    public void SetGradeEffect(bool show)
    {
        if (show)
        {
            if (m_CurrentEffect == null)
            {
                // The effect is created once under the badge and placed as first sibling, so it
                // draws behind the badge's other children.
                m_CurrentEffect = Instantiate(m_GradeEffectPrefab, m_GradeItem.transform, false).GetComponent<GradeItemEffect>();
                m_CurrentEffect.transform.SetAsFirstSibling();
            }
            m_CurrentEffect.gameObject.SetActive(true);
            // Info is reapplied each time the effect is shown so it matches the current grade row.
            SetGradeEffectInfo();
        }
        else
        {
            if (m_CurrentEffect != null)
                m_CurrentEffect.gameObject.SetActive(false);
        }
    }

    private void SetGradeEffectInfo()
    {
        if (m_CurrentEffect != null)
        {         
            m_CurrentEffect.SetInfo(m_GradeInfo);
        }
    }

    public void SetHeadItemShow(bool show)
    {
        if (show)
        {
            if(m_HeadItem == null)
            {
                // The head is created once; enabling the TweenAnchorPosition on its parent starts
                // that tween when the head first appears.
                m_HeadItem = Instantiate(m_HeadItemPrefab, m_HeadItemPos, false);
                m_HeadAnimator = m_HeadItem.GetComponent<Animator>();
                m_HeadItemPos.GetComponent<TweenAnchorPosition>().enabled = true;
            }
            m_HeadItem.gameObject.SetActive(true);
        }
        else
        {
            if (m_HeadItem != null)
                m_HeadItem.gameObject.SetActive(false);
        }
    }

    private void SetGray(bool isGray)
    {
        // Only active Image components under m_Root are recolored, since GetComponentsInChildren
        // skips inactive ones by default.
        Image[] idealImages = m_Root.GetComponentsInChildren<Image>();
        if (isGray)
        {
            for (int i = 0; i < idealImages.Length; i++)
            {
                idealImages[i].color = m_GrayColor;
            }

            Color rawColor = m_AwardItem.m_ItemText.color;
            // Reward text keeps its RGB and drops to 0.7 alpha when gray, going back to 1
            // otherwise.
            m_AwardItem.m_ItemText.color = new Color(rawColor.r, rawColor.g, rawColor.b, 0.7f);

            // Unity's object check skips the godly rank text when it is unassigned or destroyed.
            if (m_GradeItem.m_GodlyRankTxt)
            {
                m_GradeItem.m_GodlyRankTxt.color = m_GrayColor;
            }
            if (m_Preview != null)
            {
                m_Preview.color = m_GrayColor;
            }
        }
        else
        {
            for (int i = 0; i < idealImages.Length; i++)
            {
                idealImages[i].color = m_NormalColor;
            }

            if (m_GradeItem.m_GodlyRankTxt)
            {
                m_GradeItem.m_GodlyRankTxt.color = m_NormalColor;
            }

            Color rawColor = m_AwardItem.m_ItemText.color;
            m_AwardItem.m_ItemText.color = new Color(rawColor.r, rawColor.g, rawColor.b, 1);

            if (m_Preview != null)
            {
                m_Preview.color = m_NormalColor;
            }
        }
    }
}
