/*
 * Turns and speeds up a body each frame from a target direction and an accelerate flag. Awake
 * caches the sibling Slither and SlitherBody, and Start seeds the target from the body's current
 * heading. Update runs only while local control is on, the body is alive and the game is not over.
 * It then ramps the speed, turns the heading toward the target, and writes the velocity and the
 * accelerate state back to the body.
 */
using UnityEngine;

public class SlitherController : MonoBehaviour 
{
	protected Vector2 m_TargetDirection;
	protected bool m_IsAccelarating;
	private Slither m_Slither;
	private SlitherBody m_SlitherBody;
	private float m_LinearSpeed;
	private float m_LastPhysicsTime;
	
	public bool m_EnableLocalControl = true;
	public float m_LinearSpeedNormal = 2;
	public float m_LinearSpeedFast = 5;
	public float m_LinearAccelartion = 3;
	public float m_RotationFactorNormal = 2;
	public float m_RotationFactorFast = 3;
	public float m_MinAccelarateScore = 20;
	
	protected void  Awake() 
	{
		m_Slither = GetComponent<Slither>();
		m_SlitherBody = GetComponent<SlitherBody>();
	}

	protected void  Start() 
	{
		m_TargetDirection = m_SlitherBody.Speed.normalized;
	}

	protected void  Update() 
	{
		if (m_EnableLocalControl && !m_SlitherBody.Dead && !InGameScene.Inst.IsGameOver) {
			UpdateSpeed();
		}
	}
	
	private void  UpdateSpeed() 
	{
		if (GetAccelarating()) {
			m_LinearSpeed += Time.deltaTime * m_LinearAccelartion;
		} else {
			m_LinearSpeed -= Time.deltaTime * m_LinearAccelartion;
		}
		
		// Speed ramps at m_LinearAccelartion per second and stays between the normal and fast
		// limits.
		m_LinearSpeed = Mathf.Clamp(m_LinearSpeed, m_LinearSpeedNormal, m_LinearSpeedFast);
		
		// The speed's position between the limits, from 0 to 1; with limits 2 and 5, a speed of
		// 3.5 gives 0.5, so the rotation factor with defaults is 2.5.
		float speedFactor = (m_LinearSpeed - m_LinearSpeedNormal) / (m_LinearSpeedFast - m_LinearSpeedNormal);
		
		float rotationFactor = Mathf.Lerp(m_RotationFactorNormal, m_RotationFactorFast, speedFactor);
		// Dividing by width makes wider bodies turn more slowly.
		float rotationSpeed = rotationFactor / m_SlitherBody.Width;
		Vector2 curDir = SlitherBody.Speed.normalized;
		Vector2 newDir = Vector3.RotateTowards(curDir, GetTargetDirection(), rotationSpeed * Time.deltaTime, 0);
		
		m_SlitherBody.Speed = newDir * m_LinearSpeed;
		m_SlitherBody.Accelarating = GetAccelarating();
	}

	public virtual void  SetTargetDirection(Vector2 dir) 
	{
		m_TargetDirection = dir;
	}
	
	public virtual void  SetAccelarating(bool accelarating) 
	{
		m_IsAccelarating = accelarating;
	}

	public virtual Vector2 GetTargetDirection() 
	{
		return m_TargetDirection;
	}

	public virtual bool GetAccelarating() 
	{
		// The flag only counts while the score is above the minimum.
		return m_IsAccelarating && m_Slither.Score > m_MinAccelarateScore;
	}

	public SlitherBody SlitherBody 
	{
		get
		{
			return m_SlitherBody;
		}
	}
	
	public Slither Slither 
	{
		get
		{
			return m_Slither;
		}
	}
}
