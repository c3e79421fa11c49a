/*
 * Drives one guide arrow that points from the player toward a target. Start hides the arrow and
 * caches its RectTransform and starting rotation, which ShowGuideArrow needs, so Start must run
 * before any call to it. Every frame Update resets the world rotation of the helper transform and
 * the circle to identity. ShowGuideArrow tints the arrow by team and picks the sign state. It then
 * moves the helper transform to the player and lets the InGameGuideArrow helper compute the
 * arrow's local position.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class InGameGuideArrowCtrl : GameNetBehaviour
{
    public enum ArrowType
    {
        Attack = 1,
        Gather = 2,
        Captain = 3,
        SnakeKing = 4,
    }
    public InGameGuideArrow m_InGameGuideArrow;
    public GameObject m_Arrow;
    private RectTransform m_ArrowRect;
    public GameObject m_Circular;
    public GameObject m_sign;
    public Transform m_TempObj;
    private Transform m_MyHeadPos;
    private Vector3 m_TargetPos;
    private Quaternion m_otiginRot;
    public Sprite m_CircularGroup;
    public Sprite m_ArrowImage;
    public Color[] m_ArrowColor;
    void Start()
    {
        if (m_Arrow != null)
        {

            m_Arrow.SetActive(false);
            m_ArrowRect = m_Arrow.GetComponent<RectTransform>();
            m_otiginRot = m_ArrowRect.transform.rotation;
        }
    }
    void Update()
    {
        if (m_TempObj != null && m_Circular != null)
        {

            m_TempObj.rotation = Quaternion.identity;
            m_Circular.transform.rotation = Quaternion.identity;
        }


    }

    public void ShowGuideArrow(
        Vector3 TargetPos,
        Vector3 SelfPos,
        ArrowType ArrowType,
        GameMessages.TeamType TeamType)
    {
        // Team values are used as 1-based indexes into m_ArrowColor, so the array needs an entry
        // for every team value.
        m_Circular.GetComponent<Image>().color = m_ArrowColor[(int)(TeamType) - 1];
        m_Arrow.GetComponent<Image>().color = m_ArrowColor[(int)(TeamType) - 1];
        if (ArrowType == ArrowType.SnakeKing)
        {
            m_sign.GetComponent<UIStateImage>().State = 9;
        }
        else
        {
            // Each arrow type takes a block of three states, offset by team: Gather (2) with team
            // 3 gives (2-1)*3+3-1 = 5. With teams 1 to 3, Attack, Gather and Captain fill states 0
            // to 8, so SnakeKing's fixed 9 comes next.
            m_sign.GetComponent<UIStateImage>().State = ((int)ArrowType - 1) * 3 + (int)(TeamType) - 1;
        }

        m_TempObj.position = SelfPos;
        // The helper gets the moved helper transform plus the cached rect and original rotation,
        // and its return value becomes the arrow's local position.
        m_Arrow.transform.localPosition = m_InGameGuideArrow.GuideArrowCtrl(TargetPos, m_TempObj, m_ArrowRect, m_otiginRot);
        // A negative local z from that computed position hides the arrow; otherwise it is shown.
        if (m_ArrowRect.transform.localPosition.z < 0)
        {
            m_Arrow.SetActive(false);
        }
        else
        {
            m_Arrow.SetActive(true);
        }
    }
}
