/*
 * Shows the lobby's login award icon and its effect only while the LOGIN_AWARD red point is set,
 * and rechecks whenever module status refreshes.
 */
using UnityEngine;

public class LoginAwardIcon : MonoBehaviour {

    public GameObject m_BoxEffect;
    public GameObject m_Image;

    void Start () {
        if(m_BoxEffect != null){
            m_BoxEffect.SetActive(false);
        }

        if(m_Image != null){
            m_Image.SetActive(false);
        }
        ModuleStatusTip.OnModuleStatusRefreshed += UpdateStatus;
        UpdateStatus();

    }


    void OnDestroy() {
        ModuleStatusTip.OnModuleStatusRefreshed -= UpdateStatus;
    }

    void UpdateStatus(){
        // The handler is static, so the guard covers a destroyed icon or a missing status manager.
        if (this == null || ModuleStatusTip.Inst == null) {
            return;
        }

        bool ret = ModuleStatusTip.Inst.GetRedPoint(GameMessages.ModuleType.LOGIN_AWARD, 0);

        if(m_Image != null){
            m_Image.SetActive(ret);
            // The whole icon hides with its image, but only when m_Image is assigned.
            gameObject.SetActive(ret);
        }

        if(m_BoxEffect != null){
            m_BoxEffect.SetActive(ret);
        }
    }
}
