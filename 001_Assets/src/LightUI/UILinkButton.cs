/*
 * On a click of its Button, opens the UILobbyElement in m_UI on the current lobby and passes Args,
 * which is created empty on first read if never set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LightUI
{
    [RequireComponent(typeof(Button))]
    public class UILinkButton : MonoBehaviour
    {
        public UILobbyElement m_UI;

        private CommonDataCollection m_Args;
        public CommonDataCollection Args
        {
            get
            {
                if (m_Args == null)
                    m_Args = new CommonDataCollection();

                return m_Args;
            }
            set
            {
                m_Args = value;
            }
        }

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            UILobby.Current.ShowUI(m_UI, Args);
        }
    }
}
