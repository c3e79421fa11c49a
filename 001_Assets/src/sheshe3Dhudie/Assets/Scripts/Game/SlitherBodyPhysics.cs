/*
 * Extrapolates a snake body between network updates. Sync stores the velocity and the point list,
 * which is kept by reference and changed in place. Update advances the head in fixed steps while
 * each trailing point follows its predecessor, then passes the points to SlitherBody. Simulation
 * pauses when the snake is dead, the game is over, the head leaves the scene's Radius around
 * Center, or the head's squared drift from the last sync exceeds twice m_MaxSnapDistnace.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlitherBodyPhysics : MonoBehaviour {
    private SlitherBody m_Body;
    private IList<Vector2> m_Points;
    private Vector2 m_Speed;
    private Vector2 m_LastHeadPosition;

    public float m_PhysicsTimeStep = 0.1f;
    public float m_LinearSpeedNormal = 3f;

    public float m_FrameStep = 0.8f;
    public float m_SimulateDelay = 0.1f;

    private float m_LastPhysicsTime = 0;
    private bool m_PointsDirty = false;
    void Awake()
    {
        m_Body = this.GetComponent<SlitherBody>();
    }
    void Update()
    {
        if (m_Body.Dead || InGameScene.Inst.IsGameOver || m_Points == null)
        {
            return;
        }
        float rr = InGameScene.Inst.Radius * InGameScene.Inst.Radius - 1;
        if ((m_Points[0] - InGameScene.Inst.Center).sqrMagnitude > rr)
        {
            return;
        }
        if ((m_Points[0] - m_LastHeadPosition).sqrMagnitude > m_Body.m_MaxSnapDistnace * 2)
        {
            return;
        }
        if (m_LastPhysicsTime == 0)
        {
            m_LastPhysicsTime = Time.time;
        }

        float dt = Time.time - m_LastPhysicsTime;
        // Step time shrinks as speed grows, so each step covers the same distance. With the
        // defaults, speed 6 gives 0.1*3/6 = 0.05 s. Zero speed gives an infinite step, so nothing
        // runs.
        float simulateTimeStep = m_PhysicsTimeStep * m_LinearSpeedNormal / m_Speed.magnitude;
        
        if (dt > simulateTimeStep)
        {
            // Only whole steps run, and the clock advances by exactly those steps: dt 0.12 with
            // 0.05 s steps runs 2 and carries 0.02.
            float val = dt / simulateTimeStep;
            int frameNum = (int)Mathf.Floor(val);
            for (int i = 0; i < frameNum; i++)
            {
                UpdateBodyPointsFrame();
                m_Points[0] += simulateTimeStep * m_Speed;
            }
            m_LastPhysicsTime += frameNum * simulateTimeStep;
        }
        if (m_PointsDirty)
        {
            m_Body.SetBody(m_Points);
            m_PointsDirty = false;
        }
    }

    /// <summary>
    /// Runs tail first, so each point moves m_FrameStep of the gap toward its predecessor's old
    /// position; at 0.8, a gap of 10 shrinks to 2.
    /// </summary>
    private void UpdateBodyPointsFrame()
    {
        for (int i = m_Points.Count - 1; i >= 1; i--)
        {
            Vector2 point1 = m_Points[i];
            Vector2 point2 = m_Points[i - 1];
            Vector2 dif = point2 - point1;

            point1 += dif * m_FrameStep;
            m_Points[i] = point1;
        }

        m_PointsDirty = true;
    }
    
    public void Sync(Vector2 head, Vector2 speed)
    {
        m_Speed = speed;
    }
    public void Sync(IList<Vector2> body)
    {
        m_LastHeadPosition = body[0];
        m_Points = body;
        // Putting the clock m_SimulateDelay ahead keeps dt negative for that long, so fresh server
        // points show unchanged first.
        m_LastPhysicsTime = Time.time + m_SimulateDelay;
    }
    public void Sync(Vector2 speed, IList<Vector2> body)
    {
        m_Speed = speed;

        if (body.Count > 0)
        {
            m_LastHeadPosition = body[0];
            m_Points = body; 
        }
        
        m_LastPhysicsTime = Time.time + m_SimulateDelay;
    }
}
