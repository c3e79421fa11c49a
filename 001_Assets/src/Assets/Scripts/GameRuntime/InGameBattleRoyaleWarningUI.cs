/*
 * Static-instance holder that shows or hides m_Ground; Awake must have run before Show is reached
 * through Inst.
 */
using UnityEngine;

public class InGameBattleRoyaleWarningUI : MonoBehaviour
{
    public static InGameBattleRoyaleWarningUI Inst;
    public GameObject m_Ground;

    void Awake()
    {
        Inst = this;
    }

    public void Show(bool show)
    {
        m_Ground.SetActive(show);
    }
}
