/*
 * Drives two badges on a button. When offline, only the second badge shows. Otherwise the first
 * reflects the player's award type and the second is hidden. The state is set in Awake and
 * refreshed on each player-info change until OnDestroy unsubscribes. A click hides the second
 * badge and opens the offline-login confirm dialog.
 */
using UnityEngine;

public class EncourageLoginAwardIcon : MonoBehaviour {

    public GameObject m_RedPoint;
	public GameObject m_RedPoint2;
    // Use this for initialization
    void Awake()
    {
        UpdateState();
        LocalPlayerDatabase.OnPlayerInfoChanged += UpdateState;
        gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickBtn);
        
    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdateState;
    }

    void UpdateState()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            m_RedPoint.SetActive(false);
            m_RedPoint2.SetActive(true);
        }
        else
        {

            m_RedPoint2.SetActive(false);
            // Types -1 and 0 hide the badge, and 1 and 2 show it. Any other value leaves the badge
            // as it was.
            switch(LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType)
            {
                case -1:
                case 0:
                m_RedPoint.SetActive(false);
                break;

                case 1:
                case 2:
                m_RedPoint.SetActive(true);
                break;
            }
        }
        
    }

    void OnClickBtn()
    {
		m_RedPoint2.SetActive (false);
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin,false);
    }
}
