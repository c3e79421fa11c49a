/*
 * Maps a direction angle to a point on the border of a virtual screen 1920 units wide, inset by
 * m_Radius, and animates that angle between SetDirection calls. The instance registers itself in
 * Inst. The first SetDirection snaps to the angle of to − from against the x axis. Later calls
 * start a lerp from the current angle that lasts as long as the gap since the previous call.
 * UpdateLocation must run each frame to advance it. Results appear in m_CurrentAngle and
 * m_CurrentPos.
 */
using UnityEngine;

public class InGameDirectionMath : MonoBehaviour
{
    public static InGameDirectionMath Inst;
    //===============================Fixed 
    public float m_Radius = 50;
    [HideInInspector]
    public float m_CurrentAngle;
    [HideInInspector]
    public Vector2 m_CurrentPos;

    //===============================Calculation
    private float m_WidthHalf, m_HeightHalf;
    private float rad, tanR;
    private Vector2 pos;

    //===============================Moving Check
    private float m_StartTime, m_FromAngle, m_ToAngle, m_EleAngle;
    private float m_LastTime, m_Duration;

    private void Awake()
    {
        Inst = this;
        Reset();
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnFullScreenChanged += ResetLater;
        }
    }

    private void OnDestroy()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnFullScreenChanged -= ResetLater;
        }
    }

    private void ResetLater()
    {
        // Invoked by name 0.1 s after a full-screen change, so Reset runs once that delay has
        // passed.
        Invoke("Reset", 0.1f);
    }

    //Screen Width Height Setting
    private void Reset()
    {
        float width = 1920f;
        // Integer arithmetic, so the height is truncated. At 1920x1080 with m_Radius 50, the half
        // extents are 910 and 490 and m_EleAngle is about 28.3 degrees, the angle to the corner.
        float height = 1920 * Screen.height / Screen.width;
        m_WidthHalf = (width - 2 * m_Radius) / 2;
        m_HeightHalf = (height - 2 * m_Radius) / 2;
        m_EleAngle = MathUtility.Angle360(Vector2.right, new Vector2(m_WidthHalf, m_HeightHalf));
        Clear();
    }

    //Move Time Clear
    public void Clear()
    {
        m_LastTime = 0;
        m_StartTime = 0;
        m_ToAngle = 0;
    }

    //Direction setting
    public void SetDirection(Vector3 from, Vector3 to)
    {
        float angle = MathUtility.Angle360(Vector2.right, to - from);
        m_FromAngle = m_ToAngle;
        m_ToAngle = angle;
        // m_LastTime is zero only before the first call after Clear. Later calls set a start time,
        // which makes UpdateLocation begin interpolating.
        if (m_LastTime > 0)
        {
            m_StartTime = Time.time;
            m_Duration = m_StartTime - m_LastTime;
            m_LastTime = m_StartTime;

            m_FromAngle = m_CurrentAngle;
        }
        else
        {
            m_LastTime = Time.time;
            SetAngle(angle);
        }
    }

    //tan cal
    private void SetAngle(float angle)
    {
        rad = Mathf.Deg2Rad * angle;
        tanR = Mathf.Tan(rad);

        pos = Vector3.zero;

        // Angles within m_EleAngle of 0 or 360 hit the right edge, up to 180 − m_EleAngle the top,
        // up to 180 + m_EleAngle the left, and the rest the bottom. For example, 45 degrees gives
        // (490, 490).
        if (angle > 360 - m_EleAngle)
        {
            pos.x = m_WidthHalf;
            pos.y = m_WidthHalf * tanR;
        }
        else if (angle > 180 + m_EleAngle)
        {
            pos.x = -m_HeightHalf / tanR;
            pos.y = -m_HeightHalf;
        }
        else if (angle > 180 - m_EleAngle)
        {
            pos.x = -m_WidthHalf;
            pos.y = -m_WidthHalf * tanR;
        }
        else if (angle > m_EleAngle)
        {
            pos.x = m_HeightHalf / tanR;
            pos.y = m_HeightHalf;
        }
        else
        {
            pos.x = m_WidthHalf;
            pos.y = m_WidthHalf * tanR;
        }
        m_CurrentPos = pos;
        m_CurrentAngle = angle;
    }

    //Move Update
    public void UpdateLocation()
    {
        if (Time.time > m_StartTime && m_StartTime > 0)
        {
            float t = Time.time - m_StartTime;
            float angle = 0;
            // A gap over 180 degrees is lerped the short way by adding 360 to the smaller end,
            // then wrapped. For example, 350 to 10 lerps 350 to 370, so 365 becomes 5. Mathf.Lerp
            // clamps, so the angle holds at the target once t passes m_Duration.
            if (Mathf.Abs(m_ToAngle - m_FromAngle) > 180)
            {
                if (m_ToAngle < 180)
                {
                    angle = Mathf.Lerp(m_FromAngle, m_ToAngle + 360, t / m_Duration);
                }
                else if (m_FromAngle < 180)
                {
                    angle = Mathf.Lerp(m_FromAngle + 360, m_ToAngle, t / m_Duration);
                }
                if (angle > 360)
                    angle = angle % 360;
            }
            else
            {
                angle = Mathf.Lerp(m_FromAngle, m_ToAngle, t / m_Duration);
            }
            SetAngle(angle);
        }
    }
}
