/*
 * Points a UI arrow toward a world target. When the target is off screen or behind the reference
 * object, it slides the arrow toward the edge of an oval or rectangle around the arrow's local
 * origin. It returns the arrow's new local position, or (0, 0, -1) when the target is on screen in
 * front.
 */
using UnityEngine;

public class InGameGuideArrow : MonoBehaviour {

    Vector3 m_tempPos = Vector3.zero;

    //===============================Fixed Value 
    public enum ArrowMoveType
    {
        Oval = 0,
        Rectangle
    }
    //Range of Arrow Moving
    public ArrowMoveType m_MoveType = ArrowMoveType.Rectangle;
    /// <summary>
    /// Pixel margin for the on-screen test; it also shrinks the movement extents computed in Start.
    /// </summary>
    public float m_devValue;
    public float m_LerpSpeed;
    float k;

    //===============================Fixed Value 
    float m_direction = 0;
    float m_directionTemp = 0;
    Vector3 u;
    float m_MoveWidth, m_MoveHeight;
    Vector3 forVec, angVec, targetVec, originVec;
    float interpolationMove;

    void Start()
    {
        m_MoveWidth = Screen.width;
        // The movement half-extents are screen size divided by 1.2, minus the margin, in the
        // arrow's local units.
        m_MoveWidth = m_MoveWidth / 1.2f - m_devValue;
        m_MoveHeight = Screen.height;
        m_MoveHeight = m_MoveHeight / 1.2f - m_devValue;
    }


    //targetvec = (targetObj pos - standardObj pos)
    //objcedvec = just standardObj forward vec
    //Arrow follow targetvec , but not out of canvas
    public Vector3 GuideArrowCtrl(Vector3 TargetPos, Transform ObjPos, RectTransform Arrow, Quaternion OriginRot)
    {
        forVec = ObjPos.forward;
        angVec = (TargetPos - ObjPos.position).normalized;
        // Removing the forward component leaves the target direction in the plane facing the
        // reference object.
        targetVec = Vector3.ProjectOnPlane(angVec - forVec, forVec).normalized;
        originVec = ObjPos.up;

        m_direction = Vector3.Dot(originVec, targetVec);
        u = Vector3.Cross(originVec, targetVec);

        // Acos gives the unsigned angle from the object's up in degrees, 0 to 180. The sign of the
        // cross product's local z decides the arrow's turn direction.
        m_direction = Mathf.Acos(m_direction) * 57.29578f;

        u = ObjPos.InverseTransformDirection(u);
        Arrow.transform.rotation = OriginRot * Quaternion.Euler(new Vector3(0, 0, m_direction * ((u.z > 0) ? 1 : -1)));


        Vector3 scrPos = Camera.main.WorldToScreenPoint(TargetPos);

        //마우스 포인터가 유효범위를 넘었을 경우
        if (scrPos.x < m_devValue || scrPos.x > Screen.width - m_devValue ||
            scrPos.y < m_devValue || scrPos.y > Screen.height - m_devValue ||
            Vector3.Dot(forVec, angVec) < 0)
        {
            Vector3 v = Vector3.zero;

            //위아래로 바로 붙어있는 경우 x는 0
            if (m_direction == 0)
            {
                v.y = m_MoveHeight;
            }
            //아래에 있을 경우
            else if (m_direction == 180)
            {
                v.y = -m_MoveHeight;
            }
            // At exactly 90 degrees nothing is moved, and the previous m_tempPos is returned.
            if (m_direction == 90)
            {
                v.x = m_MoveWidth;
            }
            else
            {
                m_directionTemp = 90 - m_direction;
                // k is the slope of the arrow direction measured from the x axis.
                k = Mathf.Tan(Mathf.Deg2Rad * m_directionTemp);

                switch (m_MoveType)
                {
                    case ArrowMoveType.Oval:
                        // Intersects the line y = kx with the ellipse of half-axes m_MoveWidth and
                        // m_MoveHeight. x starts positive and is mirrored when the target lies on
                        // the other side.
                        v.x = m_MoveWidth * m_MoveHeight / Mathf.Sqrt(m_MoveHeight * m_MoveHeight + m_MoveWidth * m_MoveWidth * k * k);
                        v.y = k * v.x;
                        v.z = 0;
                        if (u.z > 0)
                        {
                            v.x = -v.x;
                        }
                        break;
                    case ArrowMoveType.Rectangle:
                        // Tries the top edge first. For example, with a height of 400 and
                        // direction 30, k is 1.732 and x is about 231. If x falls outside the
                        // width, the side edge is used instead: at direction 80, k is 0.176 and y
                        // is about 123.
                        v.x = m_MoveHeight / k;
                        if (v.x > -m_MoveWidth && v.x < m_MoveWidth)
                        {
                            v.y = m_MoveHeight;
                            if (m_direction > 90)
                            {
                                v.y = -m_MoveHeight;
                                v.x = -v.x;
                            }
                        }
                        else
                        {
                            v.y = m_MoveWidth * k;
                            if (v.y > -m_MoveHeight && v.y < m_MoveHeight)
                            {
                                v.x = v.y / k;
                            }

                        }

                        if (u.z > 0)
                        {
                            v.x = -v.x;
                        }

                        break;
                }

                // Moves a fraction m_LerpSpeed * deltaTime of the remaining distance each frame.
                // For example, 10 at 60 fps moves about 0.16. z stays 0.
                interpolationMove = m_LerpSpeed * Time.deltaTime;

                m_tempPos.x = Mathf.Lerp(Arrow.transform.localPosition.x, v.x, interpolationMove);
                m_tempPos.y = Mathf.Lerp(Arrow.transform.localPosition.y, v.y, interpolationMove);

                Arrow.transform.localPosition = m_tempPos;
            }

            return m_tempPos;
        }
        return new Vector3(0, 0, -1);
    }

}
