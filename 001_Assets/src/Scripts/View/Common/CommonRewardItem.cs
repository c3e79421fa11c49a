/*
 * Holds scene references for one reward entry; the reward and pendant popups clone it as a
 * template and toggle these objects while revealing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonRewardItem : MonoBehaviour
{
    public GameObject m_Question;
    public GameObject m_Up;
    public GameObject m_QualityEffect;
    public BoxItemProBar m_ProBar;
    public Text m_ItemTips;
    public GameObject m_SkinEffect;
    public AudioItem m_Audio;
    public GameObject m_Effect;
    public GameObject m_SurperRewardEffect;
    
}
