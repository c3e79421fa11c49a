/*
 * Shows one guide arrow. SetDirection passes the endpoints to InGameDirectionMath, tints the arrow
 * and circle by team, and picks the sign state. Each LateUpdate, while the object is active, asks
 * the math component for the current angle and position and applies them. SetArrowType must run
 * before SetDirection, because the sign state is built from the stored type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(InGameDirectionMath))]
public class InGameGuideArrowItem : MonoBehaviour
{
    public Image m_Arrow;
    public float m_ArrowOffsetAngle;
    public UIStateImage m_SignImage;
    public Image m_Circle;
    public Color[] m_Colors;
    public InGameDirectionMath m_Math;

    private GameMessages.ArrowType m_ArrowType;

    public void SetArrowType(GameMessages.ArrowType type)
    {
        m_ArrowType = type;
    }

    public void SetDirection(int teamOrderID, Vector2 from, Vector2 to)
    {
        m_Math.SetDirection(from, to);
        m_Arrow.color = m_Colors[teamOrderID - 1];
        m_Circle.color = m_Colors[teamOrderID - 1];

        // Team order 4 always uses sign state 9. Other teams use blocks of three per type: type
        // value 2 with team 1 gives (2-1)*3+1-1 = 3.
        if(teamOrderID == 4)
        {
            m_SignImage.State = 9;
        }
        else
        {
            m_SignImage.State = ((int)m_ArrowType - 1) * 3 + teamOrderID - 1;
        }
    }

    private void SetArrow(float angle, Vector2 pos)
    {
        // m_ArrowOffsetAngle lines up the sprite's drawn direction with the computed angle.
        m_Arrow.transform.rotation = Quaternion.Euler(0, 0, angle + m_ArrowOffsetAngle);
        transform.localPosition = pos;
    }

    private void LateUpdate()
    {
        m_Math.UpdateLocation();
        SetArrow(m_Math.m_CurrentAngle, m_Math.m_CurrentPos);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if(m_Math != null)
        {
            // Clearing the math component means a later Show does not resume from stale direction
            // data.
            m_Math.Clear();
        }
    }

    public void Show()
    {
        if (!Showing)
        {
            gameObject.SetActive(true);
        }
    }

    public bool Showing { get { return gameObject.activeSelf; } }
}
