/*
 * Shows skin store items as a curved carousel of preview snakes that the pointer can drag or tap.
 * Items sit m_Interval degrees apart from m_CurrentPosition, and DOTween animates that offset
 * toward a target index. Each frame, UpdateLayout returns previews that leave the visible arc to a
 * fixed pool built in Start and takes previews for items entering it. It then positions, fades and
 * configures them. The item nearest the centre becomes selected, and only its preview time
 * advances. SetWardrobeUI must run before any layout, because the state updates call into its
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlithersSlider : UIPointerBehaviour
{
    public DynamicPrefab    m_SlitherPreviewPrefab;
    /// <summary>
    /// x is the horizontal radius of the arc, y its height, z its depth radius, and w extra depth
    /// added to items away from the centre.
    /// </summary>
    public Vector4          m_LayoutParams = new Vector4(10, 0, 20, 5);     // x, y, z, depth
    /// <summary>
    /// Degrees between neighbouring items; also the width over which the fade and the selected
    /// factor change.
    /// </summary>
    public float            m_Interval = 10;                                // angle

    /// <summary>
    /// Items visible on each side of the centre; the pool holds 2 × m_SideCount + 3 instances.
    /// </summary>
    public int              m_SideCount = 3;

    public float            m_MoveDuration = 0.3f;
    /// <summary>
    /// Both thresholds are fractions of screen width, so 0.05 means 5% of the screen.
    /// </summary>
    public float            m_MoveThreshold = 0.05f;
    public float            m_PointSelectThreshold = 0.05f;

    public Camera           m_PreviewCamera;
    public float            m_OffsetY = 0.2f;

    public bool             m_IsInLayoutBox = false;

    /// <summary>
    /// Index of the centred item; -1 until SetSkinInfo clamps it.
    /// </summary>
    int                     m_SelectedIndex = -1;
    /// <summary>
    /// Where the running tween is heading. Steps count from here, not from the current offset, so
    /// quick repeated drags add up.
    /// </summary>
    int                     m_TargetIndex = 0;

    SlitherPreview          m_SelectedSlither = null;

    float                   m_PointerPositionDown;
    /// <summary>
    /// Carousel offset in degrees. Item i sits at m_CurrentPosition + i × m_Interval, so the
    /// centred item has value 0.
    /// </summary>
    float                   m_CurrentPosition;
    float                   m_SelectedFactor;
    bool                    m_CanPointSelect = false;

    DG.Tweening.Tweener     m_Tweener;

    WardrobeSkinButtons     m_WardrobeSkinButtons;
    WardrobeUI              m_WardrobeUI;

    /// <summary>
    /// Per-item state; previewInst stays null while the item is outside the visible arc.
    /// </summary>
    class SlitherPreviewInfo
    {
        public GameMessages.SkinStoreItemInfo   info;
        public float                            previewTime;
        public SlitherPreview                   previewInst;
    }

    List<SlitherPreviewInfo> m_InfoList = new List<SlitherPreviewInfo>();
    List<SlitherPreview> m_SlitherPreview = new List<SlitherPreview>();
    /// <summary>
    /// Maps each instance to the item index it last showed, or -1 before its first placement.
    /// Entries keep their index after release, so tap selection also checks activeSelf.
    /// </summary>
    Dictionary<SlitherPreview, int> m_SlitherPreviewToIndex = new Dictionary<SlitherPreview, int>();

    void Start()
    {
        // With m_SideCount 3 this makes 9 instances. That is the most items that fit in the closed
        // arc from -40 to 40 degrees at a 10-degree interval, a case reached when items land
        // exactly on both ends.
        int num = m_SideCount * 2 + 3;

        for (int i = 0; i < num; ++i)
        {
            GameObject inst = GameObject.Instantiate(m_SlitherPreviewPrefab.gameObject);
            SlitherPreview sp = inst.GetComponent<SlitherPreview>();

            inst.SetActive(false);
            inst.transform.SetParent(transform, false);

            m_SlitherPreview.Add(sp);
            m_SlitherPreviewToIndex[sp] = -1;
        }
    }
	
	// Update is called once per frame
	void Update()
	{
        base.Update();

        if (m_SelectedSlither != null)
        {
            // Only the selected item's previewTime grows; the other items keep their starting
            // time.
            SlitherPreviewInfo info = m_InfoList[m_SelectedIndex];
            info.previewTime += Time.deltaTime;

            m_SelectedSlither.UpdateBody(info.previewTime);
        }

        UpdateSlider();
	}

    void UpdateSlider()
    {
        if (PointerDown)
        {
            m_PointerPositionDown = PointerPosition.x;
            m_CanPointSelect = true;
        }

        if (PointerPressing)
        {
            // Drag distance since the anchor, as a fraction of screen width. Crossing
            // m_MoveThreshold steps one item: a right drag goes back, a left drag goes forward.
            // The anchor is then reset, so each further 5% steps again, and tap selection is
            // cancelled for this press.
            float dx = PointerPosition.x - m_PointerPositionDown;
            float dextx = dx / Screen.width;
            if (Mathf.Abs(dextx) > m_MoveThreshold)
            {
                if (dextx > 0)
                {
                    MovePrevious();
                    m_PointerPositionDown = PointerPosition.x;
                }
                else
                {
                    MoveNext();
                    m_PointerPositionDown = PointerPosition.x;
                }

                m_CanPointSelect = false;
            }
        }

        if (PointerUp)
        {
            // A release counts as a tap only if no step happened during the press and the pointer
            // ended near where it went down.
            if (m_CanPointSelect)
            {
                float dx = PointerPosition.x - m_PointerPositionDown;
                float dextx = dx / Screen.width;
                if (Mathf.Abs(dextx) < m_MoveThreshold)
                {
                    UpdatePointSelection();
                }
            }
        }

        UpdateLayout();
    }

    /// <summary>
    /// Picks the active preview whose projected screen x lies within m_PointSelectThreshold of the
    /// pointer. If several qualify, the last one met in dictionary order wins.
    /// </summary>
    void UpdatePointSelection()
    {
        int index = -1;

        foreach (KeyValuePair<SlitherPreview, int> kvp in m_SlitherPreviewToIndex)
        {
            SlitherPreview sp = kvp.Key;
            int i = kvp.Value;

            if (i == -1)
                continue;

            if (!sp.gameObject.activeSelf)
                continue;

            Vector3 screenpos = m_PreviewCamera.WorldToScreenPoint(sp.transform.position);

            float dx = PointerPosition.x - screenpos.x;
            float dextx = dx / Screen.width;

            if (Mathf.Abs(dextx) < m_PointSelectThreshold)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            MoveTo(index);
        }
    }

    void UpdateLayout()
    {
        if (m_InfoList == null || m_InfoList.Count < 1)
            return;
        
        Vector3 position = transform.position;

        // Visible arc bounds in degrees; the defaults give -40 to 40.
        float radLength = -m_Interval * (m_SideCount + 1);
        float radLengthInvert = -radLength;

        // Out-of-arc previews are returned first, so the pass below can reuse them in the same
        // frame.
        for (int i = 0; i < m_InfoList.Count; ++i)
        {
            SlitherPreviewInfo info = m_InfoList[i];
            float rad = (m_CurrentPosition + i * m_Interval);

            if (rad < radLength || rad > radLengthInvert)
            {
                ReleaseSlitherPreview(info.previewInst);
                info.previewInst = null;
            }
        }

        for (int i = 0; i < m_InfoList.Count; ++i)
        {
            SlitherPreviewInfo info = m_InfoList[i];
            float rad = (m_CurrentPosition + i * m_Interval);

            if (rad < radLength || rad > radLengthInvert)
                continue;

            if (info.previewInst == null)
            {
                info.previewInst = AcquireSlitherPreview();
            }

            // Opacity is full up to one interval inside the arc edge and reaches 0 at the edge, so
            // |rad| 35 gives 0.5. The selected factor is 1 at the centre and 0 one interval away,
            // so |rad| 4 gives 0.6.
            float opacity = Mathf.Clamp01((radLengthInvert - Mathf.Abs(rad)) / m_Interval);
            float selectedFactor = Mathf.Clamp01(1 - (Mathf.Abs(rad) / m_Interval));

            // The value is in degrees. x follows sin and z follows 1 − cos, so items curve
            // backwards. At 30 degrees with the defaults, x = 5 and z ≈ 0.134 × 20 = 2.68 before
            // the depth push below.
            float angle = (Mathf.Deg2Rad * rad);
            Vector3 pos = new Vector3(Mathf.Sin(angle) * m_LayoutParams.x, m_LayoutParams.y + m_OffsetY, (1 - Mathf.Cos(angle)) * m_LayoutParams.z) + position;
            // Lerp(w, 0, f) adds w × (1 − f). A factor of 0 adds the full 5, so the 30-degree
            // example ends near z 7.68; the centred item gets nothing.
            pos.z += Mathf.Lerp(m_LayoutParams.w, 0, selectedFactor);

            info.previewInst.transform.position = pos;
            info.previewInst.SetOpacity(opacity);
            info.previewInst.SetSkinID(info.info.skinID, info.previewTime, 0, 0);
            // Records which item this instance now shows, for tap selection.
            m_SlitherPreviewToIndex[info.previewInst] = i;

            CheckSelectedChange(selectedFactor, i, info.previewInst);

            UpdateSlitherState(info.previewInst, info.info.skinID, info.info);
            UpdateSlitherWidget(info.previewInst.SlitherBody, info.info);
            UpdateSlitherNewIconState(info.previewInst, info.info.skinID);
        }
    }

    void UpdateSlitherWidget(SlitherBody sBody, GameMessages.SkinStoreItemInfo info)
    {
        GameMessages.SkinRelation preview = LocalPlayerDatabase.WardrobePreviewSkinRelation;

        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(info.skinID, null);

        int pendantID;
        int tailPipeID;
        int wingID;
        DropItem ornamentInfo;

        // If a preview relation exists for this skin, each of its parts above 0 overrides the
        // skin's stored part. Otherwise a stored part is used only if owned, and 0 is passed in
        // its place. The ornament always comes from the table.
        if (preview != null && info.skinID == preview.skinID)
        {
            pendantID = preview.pendantID > 0 ? preview.pendantID : skinRelation.pendantID;
            tailPipeID = preview.tailPipeID > 0 ? preview.tailPipeID : skinRelation.tailPipeID;
            wingID = preview.wingsID > 0 ? preview.wingsID : skinRelation.wingsID;
            ornamentInfo = preview.ornamentID > 0 ? LocalResources.DropItemTable.Get(preview.ornamentID) : LocalResources.DropItemTable.Get(skinRelation.ornamentID);
        }
        else
        {
            pendantID = LocalPlayerDatabase.IsPendantOwnedAndCanUse(skinRelation.pendantID) ? skinRelation.pendantID : 0;
            tailPipeID = LocalPlayerDatabase.IsTailPipeOwned(skinRelation.tailPipeID, null) ? skinRelation.tailPipeID : 0;
            wingID = LocalPlayerDatabase.IsWingsOwned(skinRelation.wingsID, null) ? skinRelation.wingsID : 0;
            ornamentInfo = LocalResources.DropItemTable.Get(skinRelation.ornamentID);
        }
        
        sBody.SetHangWidget(pendantID);
        sBody.SetDecorationID(ornamentInfo.TypeId);
        sBody.SetTailPipeID(tailPipeID);
        sBody.SetWingsID(wingID);
    }

    /// <summary>
    /// Takes the first free instance, or returns null when the pool is empty.
    /// </summary>
    SlitherPreview AcquireSlitherPreview()
    {
        if (m_SlitherPreview.Count == 0)
            return null;

        SlitherPreview inst = m_SlitherPreview[0];
        m_SlitherPreview.RemoveAt(0);

        return inst;
    }

    /// <summary>
    /// Hides the instance and returns it to the pool. null is ignored, so items that were never
    /// placed can be released.
    /// </summary>
    void ReleaseSlitherPreview(SlitherPreview inst)
    {
        if (inst != null)
        {
            m_SlitherPreview.Add(inst);
            inst.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only an item within half an interval of the centre passes 0.5. Items are a full interval
    /// apart, so at most one passes per frame. If none passes, the previous selection stays.
    /// </summary>
    void CheckSelectedChange(float selectedFactor, int i, SlitherPreview previewInst)
    {
        if (selectedFactor > 0.5f)
        {
            m_SelectedIndex = i;
            m_SelectedSlither = previewInst;
            m_SelectedFactor = selectedFactor;
        }
    }

    void UpdateSlitherNewIconState(SlitherPreview slitherPreview, int skinID)
    {
        slitherPreview.SetNewIconStatus(LocalPlayerDatabase.CheckNewSkin(skinID));
        slitherPreview.SetPromptRedPointStatus(LocalPlayerDatabase.CheckNewOrnamentForSkin(skinID));
    }

    void UpdateSlitherState(SlitherPreview slitherPreview, int skinID, GameMessages.SkinStoreItemInfo info)
    {
        // Checks run in order: an inactive preview hides the state. Otherwise the state is 2 for
        // the player's current skin and 1 for an owned skin, with the use button live only on the
        // m_CurrSkinID item. It is 3 for Level or Grade skins, with their unlock text, and 0
        // otherwise, with piece progress.
        if (slitherPreview.m_State != null)
        {
            if (!slitherPreview.gameObject.activeSelf)
            {
                slitherPreview.m_State.gameObject.SetActive(false);
            }
            else if (LocalPlayerDatabase.PlayerInfo.currentSkin.skinID == skinID)
            {
                slitherPreview.m_State.gameObject.SetActive(true);
                slitherPreview.m_State.State = 2;
            }
            else if (LocalPlayerDatabase.IsSkinOwned(skinID))
            {
                slitherPreview.m_State.gameObject.SetActive(true);
                slitherPreview.m_State.State = 1;                             // To Use

                if (info.skinID == WardrobeSkinButtons.m_CurrSkinID)
                {
                    slitherPreview.SetUseBtnStatu(true, m_WardrobeSkinButtons.OnUseClickedCallback);
                }
                else
                {
                    slitherPreview.SetUseBtnStatu(false, m_WardrobeSkinButtons.OnUseClickedCallback);
                }
            }
            else if (GameMessages.SkinObtainType.TestFlag(info.obtainType, GameMessages.SkinObtainType.Level)
                || GameMessages.SkinObtainType.TestFlag(info.obtainType, GameMessages.SkinObtainType.Grade))
            {
                slitherPreview.m_State.gameObject.SetActive(true);

                slitherPreview.m_State.State = 3;
                SkinInfo skinInfo = LocalResources.SkinTable.Find(info.skinID);
                slitherPreview.m_ProbationTxt.text = skinInfo.UnlockCondition;
            }
            else
            {
                GameMessages.SkinPieceInfo pi = LocalPlayerDatabase.FindSkinPieceInfo(skinID);
                slitherPreview.SetSkinPieceProgress(pi != null ? pi.pieceNum : 0, info.needPiece);

                slitherPreview.m_State.gameObject.SetActive(true);
                slitherPreview.m_State.State = 0;
            }
        }

        // Compose and buy are live only on the m_CurrSkinID item. Buy uses currency type 0 for a
        // coin price and 1 for a diamond price, and is hidden when neither price is above 0.
        if (slitherPreview.m_ComposeButtonState != null)
        {
            if (info.skinID == WardrobeSkinButtons.m_CurrSkinID)
            {
                slitherPreview.SetComposeBtnStatu(m_WardrobeSkinButtons.GetComposeStatus(0), m_WardrobeSkinButtons.OnComposeClickedCallback);
                if (info.costCoin > 0)
                {
                    slitherPreview.SetBuyBtnStatu(true, 0, StringUtility.FormatAmount(info.costCoin), m_WardrobeSkinButtons.OnBuyBtnClick);
                }
                else if (info.costDiamond > 0)
                {
                    slitherPreview.SetBuyBtnStatu(true, 1, StringUtility.FormatAmount(info.costDiamond), m_WardrobeSkinButtons.OnBuyBtnClick);
                }
                else
                {
                    slitherPreview.SetBuyBtnStatu(false, 0, StringUtility.FormatAmount(info.costCoin), m_WardrobeSkinButtons.OnBuyBtnClick);
                }
            }
            else
            {
                slitherPreview.SetComposeBtnStatu(0, m_WardrobeSkinButtons.OnComposeClickedCallback);
                slitherPreview.SetBuyBtnStatu(false, 0, StringUtility.FormatAmount(info.costCoin), m_WardrobeSkinButtons.OnBuyBtnClick);
            }
        }

        // The owned-probation text is filled only for permanently held skins obtained by Level or
        // Grade; every other case empties it.
        if (LocalPlayerDatabase.HasForeverOfSkin(skinID))
        {
            if (GameMessages.SkinObtainType.TestFlag(info.obtainType, GameMessages.SkinObtainType.Level)
                || GameMessages.SkinObtainType.TestFlag(info.obtainType, GameMessages.SkinObtainType.Grade))
            {
                SkinInfo skinInfo = LocalResources.SkinTable.Find(info.skinID);
                slitherPreview.m_OwnedProbationTxt.text = skinInfo.UnlockCondition;
            }
            else
            {
                slitherPreview.m_OwnedProbationTxt.text = string.Empty;
            }
        }
        else
        {
            slitherPreview.m_OwnedProbationTxt.text = string.Empty;
        }

        // The detail button shows on the current item only while the WardrobeUI box is hidden.
        if (info.skinID == WardrobeSkinButtons.m_CurrSkinID && m_WardrobeUI.m_ShowBox == false)
        {
            slitherPreview.SetDetailBtnStatu(true, m_WardrobeUI.OnClickDetailBtn);
        }
        else
        {
            slitherPreview.SetDetailBtnStatu(false, m_WardrobeUI.OnClickDetailBtn);
        }
    }

    /// <summary>
    /// Puts the selected item at 0 degrees without tweening; index 2 gives -20 at a 10-degree
    /// interval.
    /// </summary>
    void SnapToSelected()
    {
        m_CurrentPosition = -m_SelectedIndex * m_Interval;
    }

    public void MoveNext()
    {
        // Steps from the target, clamped to the last item, and tweens the offset there over
        // m_MoveDuration. Any running tween is killed first, so two tweens never write
        // m_CurrentPosition at once.
        m_TargetIndex = Mathf.Min(m_TargetIndex + 1, m_InfoList.Count - 1);
        float dest = -m_TargetIndex * m_Interval;

        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }

        m_Tweener = DG.Tweening.DOTween.To(() =>
        {
            return m_CurrentPosition;
        }
        , (v) =>
            {
                m_CurrentPosition = v;
            }
        , dest, m_MoveDuration);
    }

    public void MovePrevious()
    {
        // Same as MoveNext, but clamped at index 0.
        m_TargetIndex = Mathf.Max(m_TargetIndex - 1, 0);
        float dest = -m_TargetIndex * m_Interval;

        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }

        m_Tweener = DG.Tweening.DOTween.To(() =>
        {
            return m_CurrentPosition;
        }
        , (v) =>
        {
            m_CurrentPosition = v;
        }
        , dest, m_MoveDuration);
    }

    public void MoveTo(int index)
    {
        // Clamps the index into range, then tweens there as MoveNext does.
        m_TargetIndex = Mathf.Clamp(index, 0, m_InfoList.Count - 1);
        float dest = -m_TargetIndex * m_Interval;

        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }

        m_Tweener = DG.Tweening.DOTween.To(() =>
        {
            return m_CurrentPosition;
        }
        , (v) =>
        {
            m_CurrentPosition = v;
        }
        , dest, m_MoveDuration);
    }

    /// <summary>
    /// Kill(true) completes the running tween before the old items go. The previous selected index
    /// is kept but clamped to the new list, so the initial -1 becomes 0, and the offset snaps to
    /// it. Each item's preview starts at a random time between 0 and 3 seconds.
    /// </summary>
    public void SetSkinInfo(List<GameMessages.SkinStoreItemInfo> infoList)
    {
        if (m_Tweener != null)
        {
            m_Tweener.Kill(true);
        }

        for (int i = 0; i < m_InfoList.Count; ++i)
        {
            ReleaseSlitherPreview(m_InfoList[i].previewInst);
        }

        m_InfoList.Clear();
        m_SelectedSlither = null;

        foreach (GameMessages.SkinStoreItemInfo info in infoList)
        {
            SlitherPreviewInfo pInfo = new SlitherPreviewInfo();

            pInfo.info = info;
            pInfo.previewTime = UnityEngine.Random.Range(0.0f, 3.0f);

            m_InfoList.Add(pInfo);
        }

        m_SelectedIndex = Mathf.Clamp(m_SelectedIndex, 0, m_InfoList.Count - 1);
        m_TargetIndex = m_SelectedIndex;
        SnapToSelected();

        UpdateLayout();
    }

    /// <summary>
    /// Setting a new value jumps straight to the clamped index without a tween and lays out at
    /// once; an unchanged index does nothing.
    /// </summary>
    public int SelectedIndex
    {
        get
        {
            return m_SelectedIndex;
        }
        set
        {
            int index = Mathf.Clamp(value, 0, m_InfoList.Count - 1);

            if (m_SelectedIndex != index)
            {
                m_SelectedIndex = index;
                m_TargetIndex = m_SelectedIndex;
                SnapToSelected();

                UpdateLayout();
            }
        }
    }

    /// <summary>
    /// Factor of the item last picked as selected; it is above 0.5 once set.
    /// </summary>
    public float SelectedFactor
    {
        get
        {
            return m_SelectedFactor;
        }
    }

    /// <summary>
    /// Both placed and pooled instances get the sprite, so reused previews keep it.
    /// </summary>
    public void ChangeShadow(Sprite spr)
    {
        foreach (SlitherPreviewInfo info in m_InfoList)
        {
            if (info.previewInst != null)
            {
                info.previewInst.m_Shadow.sprite = spr;
            }
        }

        foreach (SlitherPreview preview in m_SlitherPreview)
        {
            if (preview != null)
            {
                preview.m_Shadow.sprite = spr;
            }
        }
    }

    /// <summary>
    /// Must run before any layout, since the preview state updates read both references.
    /// </summary>
    public void SetWardrobeUI(WardrobeUI wardrobeUI)
    {
        m_WardrobeUI = wardrobeUI;
        m_WardrobeSkinButtons = wardrobeUI.m_WardrobeSkinButtons;
    }
}
