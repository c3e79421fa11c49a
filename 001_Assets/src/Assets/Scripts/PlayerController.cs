/*
 * Each frame, while alive and locally controlled before game over, the snake reads input into its
 * target direction and sends a throttled command before the base update runs. On the first frame
 * it is found dead, OnPlayerDead fires once, and updating stops.
 */
using System;
using UnityEngine;

// The local player's snake: turns toward the pointer (or with the arrow keys), accelerates on request and sends
// its turn to the scene; tells the game when the player is born and when it dies.
public class PlayerController : SlitherController
{
	public static PlayerController Inst;

	public static Action OnPlayerRespawn;

	public static Action OnPlayerDead;

	/// <summary>
	/// Static, so it outlives this snake; Start clears it and death sets it.
	/// </summary>
	public static bool HasDiePosition;

	public float m_SendInterval = 0.1f;

	public float m_KeyTurnSpeed = 180f;

	/// <summary>
	/// Makes sure OnPlayerDead fires only once for each death.
	/// </summary>
	[HideInInspector]
	public bool DeadInvoked;

	private float m_LastSendTime;

	private Vector2 m_LastSentDirection;

	private bool m_LastSentAccelarating;

	private new void Awake()
	{
		base.Awake();
		Inst = this;
	}

	private new void Start()
	{
		base.Start();
		DeadInvoked = false;
		HasDiePosition = false;
		if (OnPlayerRespawn != null)
		{
			OnPlayerRespawn();
		}
	}

	private new void Update()
	{
		// A dead snake returns early, so neither base.Update nor input runs.
		if (SlitherBody.Dead)
		{
			if (!DeadInvoked)
			{
				DeadInvoked = true;
				HasDiePosition = true;
				if (OnPlayerDead != null)
				{
					OnPlayerDead();
				}
			}
			return;
		}
		if (m_EnableLocalControl && !InGameScene.Inst.IsGameOver)
		{
			ReadInput();
			SendCmd();
		}
		base.Update();
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}

	private void ReadInput()
	{
		if (Input.GetMouseButton(0))
		{
			Vector2 center = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			Vector2 dir = (Vector2)Input.mousePosition - center;
			// The pointer's offset from the screen centre sets the direction; within 1 pixel of
			// the centre it is ignored.
			if (dir.sqrMagnitude > 1f)
			{
				SetTargetDirection(dir.normalized);
			}
		}
		float turn = 0f;
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			turn += 1f;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			turn -= 1f;
		}
		if (turn != 0f)
		{
			Vector2 dir = m_TargetDirection.sqrMagnitude > 0f ? m_TargetDirection : Vector2.right;
			// Left adds to the angle, turning counterclockwise; at 180 degrees a second and 60
			// frames a second that is 3 degrees a frame.
			float angle = (Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + turn * m_KeyTurnSpeed * Time.deltaTime) * Mathf.Deg2Rad;
			SetTargetDirection(new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)));
		}
	}

	private void SendCmd()
	{
		// Commands go out at most once per m_SendInterval, and only when the direction or
		// acceleration differs from the last one sent.
		if (Time.time - m_LastSendTime < m_SendInterval)
		{
			return;
		}
		bool accelarating = GetAccelarating();
		if (m_TargetDirection == m_LastSentDirection && accelarating == m_LastSentAccelarating)
		{
			return;
		}
		m_LastSendTime = Time.time;
		m_LastSentDirection = m_TargetDirection;
		m_LastSentAccelarating = accelarating;
		InGameScene.Inst.SendSlitherCmd(m_TargetDirection, accelarating);
	}
}
