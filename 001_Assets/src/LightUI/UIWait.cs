using UnityEngine;

namespace LightUI
{
    // The lobby's "please wait" cover: blocks the screen at once and shows its spinner after a short delay
    // (or at once when asked), until hidden.
    public class UIWait : MonoBehaviour
    {
        public GameObject m_Indicator;
        public float m_Delay = 0.5f;

        public void Show(bool immediately)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            CancelInvoke("ShowIndicator");
            if (immediately)
            {
                ShowIndicator();
            }
            else
            {
                m_Indicator.SetActive(false);
                Invoke("ShowIndicator", m_Delay);
            }
        }

        void ShowIndicator()
        {
            m_Indicator.SetActive(true);
        }

        public void Hide()
        {
            CancelInvoke("ShowIndicator");
            gameObject.SetActive(false);
        }
    }
}
