/*
 * An endless scroll list keeps all loaded items in m_Args. With a fixed item size, only the items
 * overlapping the viewport go to the template initiator, and LayoutGroup padding is enlarged in
 * place of the hidden items so the content keeps its full length. Update recomputes this window
 * when the content position moves and requests the next m_NumPerPage indices near the end.
 * AddItems ends a pending request and marks the end once a short page arrives. When the template
 * has zero size along the scroll axis, every item is shown instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace LightUI
{
    public partial class UIDataScrollView : UIDataView
    {
        public UIScrollRect m_ScrollRect;

        private bool m_Requesting;
        private int m_StartRequestIndex;
        private int m_EndRequestIndex;
        private CommonDataCollection m_Args = new CommonDataCollection();

        private CommonDataCollection m_ArgsInView = new CommonDataCollection();
        /// <summary>
        /// -1 means nothing visible; resetting both forces the next window computation to reassign
        /// the initiator's Args.
        /// </summary>
        private int m_FirstIndexInView = -1, m_LastIndexInView = -1; // first and last visible element in the data list
        private float m_ItemSize;
        private float m_OriginalSpacing;
        private int m_GridConstraintCount = 1;
        /// <summary>
        /// Other methods set this to ContentPos - 1 so the next Update sees a change and recomputes
        /// the window.
        /// </summary>
        private float m_LastContentPosition; // last content pos recorded, used to determine whether content pos changed
        private RectOffset m_OriginalPadding;
        private LayoutGroup m_LayoutGroup;

        private void Awake()
        {
            // The layout group's padding and spacing are captured once as the baseline that the
            // added padding is built on.
            m_LayoutGroup = m_ScrollRect.content.GetComponent<LayoutGroup>();
            if (m_LayoutGroup == null)
            {
                Debugger.LogError("UIDataScrollView requires ScrollRect's content to have a LayoutGroup");
                m_OriginalPadding = new RectOffset();
            }
            else
            {
                m_OriginalPadding = m_LayoutGroup.padding;
                m_OriginalSpacing = GetLayoutSpacing();
            }

            var rect = m_TemplateInitiator.m_Template.GetComponent<RectTransform>().rect;
            // The template's height or width, depending on the scroll axis, decides between
            // fixed-size windowing and showing all items when it is zero.
            m_ItemSize = m_ScrollRect.vertical ? rect.height : rect.width;
            m_ScrollRect.SetUIDataScrollView(this);
        }

        public override void OnEnterUI(int param)
        {
            if (m_EnterMode == EnterMode.ResetContentPosition)
                ResetContentPosition();
        }

        private void UpdateContent()
        {
            if (m_ItemSize == 0)
                UpdateContentDynamicItemSize();
            else
                UpdateContentFixedItemSize();
        }

        private void UpdateContentDynamicItemSize()
        {
            m_ArgsInView.Clear();
            m_ArgsInView.Array.Merge(m_Args.Array, -1);

            if (m_ScrollRect.vertical && !m_ScrollRect.IsTopToBottom || !m_ScrollRect.vertical && !m_ScrollRect.IsLeftToRight)
                m_ArgsInView.Array.Reverse();

            m_TemplateInitiator.Args = m_ArgsInView;
        }

        private void UpdateContentFixedItemSize()
        {
            float contentPos = m_ScrollRect.ContentPos;
            int dataSize = m_Args.ArraySize;
            float viewSize = m_ScrollRect.ViewSize;

            int paddingTB = 0;
            int paddingBT = 0;

            int firstIndexInView = -1;
            int lastIndexInView = -1;

            float sign = m_ScrollRect.Sign();
            // An item counts as visible if its far edge passes half an item before the view start
            // and its near edge lies before half an item past the view end, giving a half-item
            // margin on each side.
            float startPos = -sign * m_ItemSize * 0.5f;
            float clipPos = sign * (viewSize + m_ItemSize * 0.5f);

            m_ArgsInView.Clear();
            for (int i = 0; i < dataSize; ++i)
            {
                var rowIndex = i / m_GridConstraintCount;
                // Item position is the content offset plus the original leading padding plus one
                // item-plus-spacing step per row.
                float itemPos = contentPos + sign * ((m_ScrollRect.vertical ? m_OriginalPadding.bottom : m_OriginalPadding.left) + rowIndex * (m_ItemSize + m_OriginalSpacing));
                if (m_ScrollRect.IsPositive(itemPos + sign * m_ItemSize > startPos) &&
                    m_ScrollRect.IsPositive(itemPos < clipPos))
                {
                    m_ArgsInView[m_ArgsInView.ArraySize] = m_Args[i];
                    if (firstIndexInView < 0)
                    {
                        firstIndexInView = i;
                        // Leading padding is the first visible item's offset from the content
                        // start, so it stands in for every hidden item above it plus the original
                        // padding.
                        paddingTB = (int)((itemPos - contentPos) * sign);
                    }
                    lastIndexInView = i;
                }
            }

            // This counts the items after the last visible one; e.g. 100 items with index 19 last
            // visible, size 50 and spacing 10 give 80 * 60 plus the original top or right padding.
            int lastRowIndex = dataSize - lastIndexInView - 1;
            paddingBT = (int)(lastRowIndex * (m_ItemSize + m_OriginalSpacing) + (m_ScrollRect.vertical ? m_OriginalPadding.top : m_OriginalPadding.right));

            if (m_ScrollRect.vertical && !m_ScrollRect.IsTopToBottom || !m_ScrollRect.vertical && !m_ScrollRect.IsLeftToRight)
            {
                m_ArgsInView.Array.Reverse();
                // On reversal the two paddings swap ends together with the items.
                MathUtility.Swap(ref paddingTB, ref paddingBT);
            }

            if (firstIndexInView < 0)
            {
                // With nothing in view, the original padding is restored.
                m_LayoutGroup.padding = m_OriginalPadding;
            }
            else if (m_ScrollRect.vertical)
            {
                m_LayoutGroup.padding = new RectOffset(m_OriginalPadding.left, m_OriginalPadding.right,
                    paddingTB, paddingBT);
            }
            else
            {
                m_LayoutGroup.padding = new RectOffset(paddingTB, paddingBT,
                    m_OriginalPadding.top, m_OriginalPadding.bottom);
            }

            // Args is reassigned only when the visible range changes, because the initiator's
            // setter marks it dirty and triggers a rebuild.
            if (firstIndexInView != m_FirstIndexInView || lastIndexInView != m_LastIndexInView)
            {
                m_FirstIndexInView = firstIndexInView;
                m_LastIndexInView = lastIndexInView;
                m_TemplateInitiator.Args = m_ArgsInView;
            }
        }

        private void Update()
        {
            var contentPos = m_ScrollRect.ContentPos;
            // Only fixed-size mode follows scrolling; in dynamic mode all items are already shown.
            if (m_LastContentPosition != contentPos && m_ItemSize > 0.000001f)
            {
                m_LastContentPosition = contentPos;
                UpdateContentFixedItemSize();
            }

            // Load more: while no request is pending and the end is not known, reaching the end
            // asks for the next page of indices.
            if (!m_Requesting && !HasReachedEnd && CheckReachedEnd())
            {
                m_StartRequestIndex = ItemCount;
                // With 40 items and 20 per page, the request is for indices 40 to 59 inclusive.
                m_EndRequestIndex = ItemCount + m_NumPerPage - 1;
                if (OnRequestData != null)
                {
                    // The request stays pending until AddItems or ClearItems clears the flag, so
                    // the callback is not raised again every frame.
                    m_Requesting = true;
                    OnRequestData(m_StartRequestIndex, m_EndRequestIndex);
                }
            }
        }

        private int StartRequestIndex { get { return m_StartRequestIndex; } }
        private int EndRequestIndex { get { return m_EndRequestIndex; } }

        public int ItemCount { get { return m_Args.ArraySize; } }
        public bool HasReachedEnd { get; set; }

        public void ResetContentPosition()
        {
            m_ScrollRect.ContentPos = 0;
            m_LastContentPosition = m_ScrollRect.ContentPos - 1;
        }

        public void ClearItems()
        {
            ResetContentPosition();
            HasReachedEnd = false;
            m_Args.Clear();
            UpdateContent();
            m_Requesting = false;
        }

        public void RemoveItems(int start, int count)
        {
            m_Args.Array.Remove(start, count);
            m_LastContentPosition = m_ScrollRect.ContentPos - 1;
            m_FirstIndexInView = -1;
            m_LastIndexInView = -1;
            UpdateContent();
        }

        public void AddItems(CommonDataCollection.ArrayWrapper data, int start = -1)
        {
            // A page shorter than m_NumPerPage ends further requests; 12 items at 20 per page
            // marks the end.
            HasReachedEnd = data.Count < m_NumPerPage;
            m_Requesting = false;
            m_Args.Array.Merge(data, start);
            m_LastContentPosition = m_ScrollRect.ContentPos - 1;
            m_FirstIndexInView = -1;
            m_LastIndexInView = -1;
            UpdateContent();
        }

        private bool CheckReachedEnd()
        {
            float sign = m_ScrollRect.Sign();
            // True when the content's far edge sits within 5% beyond the viewport size, so loading
            // starts slightly before the real end.
            return m_ScrollRect.IsPositive(m_ScrollRect.ContentPos + sign * m_ScrollRect.ContentSize < sign * m_ScrollRect.ViewSize * 1.05f);
        }
    }
}
