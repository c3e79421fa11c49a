/*
 * A base component for data views holds the template initiator, the page size, the behaviour on
 * entering the UI, and a callback through which views ask for items by inclusive start and end
 * index.
 */
using UnityEngine;
using UnityEngine.Events;

namespace LightUI
{
    public class UIDataView : UIEventListener
    {
        public UITemplateInitiator m_TemplateInitiator;
        public int m_NumPerPage;

        public enum EnterMode
        {
            ResetContentPosition,
            KeepState
        }

        public EnterMode m_EnterMode;

        public UnityAction<int, int> OnRequestData;
    }
}
