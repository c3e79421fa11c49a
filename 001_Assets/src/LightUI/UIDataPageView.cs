/*
 * A paged list view stores data chunks from SetItems in m_ArgsTable, keyed by absolute item index,
 * and shows the index range of m_PageSelector's current page through the template initiator. When
 * the selected page's range has a gap, OnRequestData is raised from the first missing index and
 * nothing is redrawn; otherwise the content is refreshed. The page count follows TotalItemNum,
 * which cannot fall below the highest loaded index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LightUI
{
    public class UIDataPageView : UIDataView
    {
        public UIPageSelector m_PageSelector;

        private int m_TotalItemNum;
        private int m_CurrentMaxCount;
        
        private Dictionary<int, CommonDataCollection> m_ArgsTable = new Dictionary<int, CommonDataCollection>();

        public override void OnEnterUI(int param = 0)
        {
            if (m_EnterMode == EnterMode.ResetContentPosition)
            {
                ResetPageIndex();
            }
        }

        public int TotalItemNum
        {
            get { return m_TotalItemNum; }
            set
            {
                // Clamped to the loaded extent: with 25 items loaded, setting 10 keeps 25.
                int num = Mathf.Max(value, m_CurrentMaxCount);
                if (m_TotalItemNum != num)
                {
                    m_TotalItemNum = num;
                    UpdatePageSelctor();
                }
            }
        }

        public void ResetPageIndex()
        {
            m_PageSelector.SetPageNum(1, m_PageSelector.TotalNum);
        }

        public void ClearItems()
        {
            m_ArgsTable.Clear();
            // The loaded extent is reset first so that TotalItemNum is allowed to drop to zero.
            m_CurrentMaxCount = 0;
            TotalItemNum = 0;
            UpdateContent();
        }

        public void SetItems(int idx, CommonDataCollection.ArrayWrapper data)
        {
            int count = data.Count;
            for (int i=0; i<count; ++i)
                m_ArgsTable[idx + i] = (CommonDataCollection)data[i];

            // A chunk at idx 20 with 10 items raises the loaded extent to at least 30.
            m_CurrentMaxCount = Mathf.Max(m_CurrentMaxCount, idx + count);
            TotalItemNum = Mathf.Max(TotalItemNum, m_CurrentMaxCount);
            UpdateContent();
        }

        private void UpdateContent()
        {
            int start = StartRequestIndex;
            int end = EndRequestIndex;
            
            // The initiator's own collection is cleared and refilled, then assigned back so its
            // setter marks it dirty.
            var args = m_TemplateInitiator.Args;
            args.Clear();
            for (int i=start; i<=end; ++i)
            {
                CommonDataCollection data;
                if (m_ArgsTable.TryGetValue(i, out data))
                {
                    // Missing indices are skipped, so the shown list closes up around gaps.
                    args[args.ArraySize] = data;
                }
            }
            m_TemplateInitiator.Args = args;
        }

        private void OnPageChanged()
        {
            int start = StartRequestIndex;
            int end = EndRequestIndex;
            bool needLoadData = false;
            for (int i=start; i<=end; ++i)
            {
                if (!m_ArgsTable.ContainsKey(i))
                {
                    needLoadData = true;
                    // The request runs from the first missing index to the page end, even if some
                    // later indices are already loaded.
                    start = i;
                    break;
                }
            }

            if (needLoadData)
            {
                if (OnRequestData != null)
                    OnRequestData(start, end);
            }
            else
            {
                UpdateContent();
            }
        }

        private void UpdatePageSelctor()
        {
            // The page change listener is hooked on the first page count update rather than in
            // Awake.
            InitializeEvent();

            // Ceiling division: 25 items at 10 per page gives 3 pages, and the current page number
            // is passed back unchanged.
            int count = (TotalItemNum + m_NumPerPage - 1) / m_NumPerPage;
            m_PageSelector.SetPageNum(m_PageSelector.CurrentNum, count);
        }

        private bool m_EventInitialized;
        private void InitializeEvent()
        {
            if (!m_EventInitialized)
            {
                m_PageSelector.OnPageChanged.AddListener(OnPageChanged);
                m_EventInitialized = true;
            }
        }

        public int CurrentPage { get { return m_PageSelector.CurrentNum; } }
        public int TotalPage { get { return m_PageSelector.TotalNum; } }

        /// <summary>
        /// On page 3 with 10 per page and 25 items, start is 20 and end is min(30, 25) - 1 = 24,
        /// both inclusive.
        /// </summary>
        private int StartRequestIndex { get { return (m_PageSelector.CurrentNum - 1) * m_NumPerPage; } }
        private int EndRequestIndex { get { return Mathf.Min(m_PageSelector.CurrentNum * m_NumPerPage, TotalItemNum) - 1; } }
    }
}
