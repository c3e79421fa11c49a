using UnityEngine;

// The in-game camera: what part of the plane is in view (SlitherBody culls and plays effects by it).
[RequireComponent(typeof(Camera))]
public class PlayerCamera : MonoBehaviour
{
	public static PlayerCamera Inst;

	private Camera m_Camera;

	private void Awake()
	{
		Inst = this;
		m_Camera = GetComponent<Camera>();
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}

	public Camera Camera
	{
		get { return m_Camera; }
	}

	public AABB ViewAABB
	{
		get
		{
			float halfHeight = m_Camera.orthographicSize;
			// Width follows the screen aspect: orthographicSize 5 at 1920x1080 gives a half width
			// of 8.89. Max(1, ...) keeps a zero height from dividing by zero.
			float halfWidth = halfHeight * Screen.width / Mathf.Max(1, Screen.height);
			Vector2 center = transform.position;
			AABB aabb = new AABB();
			aabb.min = new Vector2(center.x - halfWidth, center.y - halfHeight);
			aabb.max = new Vector2(center.x + halfWidth, center.y + halfHeight);
			return aabb;
		}
	}
}
