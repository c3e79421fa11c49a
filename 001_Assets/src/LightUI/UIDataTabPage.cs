/*
 * Builds a UITabPage's tabs from two template initiators, one for buttons and one for pages, fed
 * by SetItems with argument lists of equal length. SetItems marks both sides dirty, each
 * initiator's OnItemsChanged clears its flag, and once both are clear the tab list is rebuilt,
 * pairing button i with page i. Entering the UI can reselect the default tab and scroll the
 * content back to the start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LightUI
{
    [RequireComponent(typeof(UITabPage))]
    public class UIDataTabPage : UIEventListener
    {
        public enum EnterMode
        {
            ResetContentPosition,
            KeepState
        }

        public UITemplateInitiator m_ButtonInitiator;
        public UITemplateInitiator m_PageInitiator;
        public ScrollRect m_ScrollRect;
        public EnterMode m_EnterMode;

        private bool m_Initialized;
        private UITabPage m_TabPage;

        private bool m_ButtonsDirty;
        private bool m_PagesDirty;

        /// <summary>
        /// Called from every entry point so the listeners are added exactly once, whichever runs
        /// first.
        /// </summary>
        private void Initialize()
        {
            if (!m_Initialized)
            {
                m_TabPage = GetComponent<UITabPage>();

                m_ButtonInitiator.OnItemsChanged.AddListener(OnButtonsChanged);
                m_PageInitiator.OnItemsChanged.AddListener(OnPagesChanged);

                m_Initialized = true;
            }
        }
        
        public UITabPage TabPage { get { Initialize(); return m_TabPage; } }

        public override void OnEnterUI(int param = 0)
        {
            if (m_EnterMode == EnterMode.ResetContentPosition)
            {
                ResetContentPosition();
            }
        }

        private void ResetContentPosition()
        {
            Initialize();

            // Tweening is disabled while the default tab is selected so the switch is instant; the
            // push and pop must stay paired.
            UILobby.Current.TweenManager.PushDisableTweening(true);
            m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
            UILobby.Current.TweenManager.PopDisableTweening();

            if (m_ScrollRect != null && m_ScrollRect.content != null)
            {
                // Only the coordinate along the scroll axis is zeroed; the other axis keeps its
                // position.
                if (m_ScrollRect.horizontal)
                {
                    m_ScrollRect.content.anchoredPosition = new Vector2(0, m_ScrollRect.content.anchoredPosition.y);
                }
                else
                {
                    m_ScrollRect.content.anchoredPosition = new Vector2(m_ScrollRect.content.anchoredPosition.x, 0);
                }
            }
        }

        private void OnButtonsChanged()
        {
            m_ButtonsDirty = false;
            CheckTabPageChange();
        }

        private void OnPagesChanged()
        {
            m_PagesDirty = false;
            CheckTabPageChange();
        }

        private void CheckTabPageChange()
        {
            // Waits until both initiators have rebuilt since the last SetItems, so buttons and
            // pages are paired from the same data.
            if (m_ButtonsDirty || m_PagesDirty)
                return;


            m_TabPage.m_Buttons.Clear();
            for (int i = 0; i < m_ButtonInitiator.Items.Count; i++)
            {
                var tabButton = m_ButtonInitiator.Items[i].GetComponentInChildren<UITabButton>();
                // The pairing is by index, so the page list must be at least as long as the button
                // list.
                var tabContent = m_PageInitiator.Items[i].gameObject;

                tabButton.m_TabContent = tabContent;

                m_TabPage.AddTab(tabButton);
            }

            m_TabPage.UpdateSelectionState();
        }

        /// <summary>
        /// Make sure Argument[] of ButtonList and PageList are matched when calling this method
        /// so that each button has corresponding tab page
        /// </summary>
        public void SetItems(CommonDataCollection.ArrayWrapper buttons, CommonDataCollection.ArrayWrapper pages)
        {
            // When the counts differ, the call logs an error and leaves both initiators unchanged.
            if (buttons.Count != pages.Count)
            {
                Debug.LogErrorFormat("The size of tab buttons and pages is not the same, buttons:{0}, pages:{1}",
                    buttons.Count, pages.Count);
                return;
            }

            Initialize();
            m_ButtonInitiator.Args = buttons.Target;
            m_PageInitiator.Args = pages.Target;
            // Set after assigning Args; the initiators rebuild in their own Update, which then
            // clears these flags.
            m_ButtonsDirty = true;
            m_PagesDirty = true;
        }
    }
}
