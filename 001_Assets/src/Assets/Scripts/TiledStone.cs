/*
 * Places one stone sprite over a world position in UI space. Initialize runs once: it records the
 * center, builds bounds reaching radius from it on each axis, and scales the stone transform by
 * the radius. UpdateLawn runs every LateUpdate and when InGameGrass brings the stone into view. It
 * maps the center through the main camera into this rect and rescales the container with the
 * camera's orthographic size. Unlike the lawn, the stone has no fade.
 */
using UnityEngine;

public class TiledStone : MonoBehaviour
{
    public Transform m_Container;

    public Transform m_Stone;

    public Vector2 m_WorldPos;
    public float m_WorldWidth;
    public float m_WorldHeight;

    private RectTransform m_RectTransform;

    private AABB m_AABB;
    private float m_LastCameraViewSize;
    private bool m_Initialized;

    private Vector2 m_LocalPos = Vector2.zero;

    public AABB AABB { get { return m_AABB; } }

    void LateUpdate()
    {
        UpdateLawn();
    }

    public void UpdateLawn()
    {
        if (PlayerController.Inst != null && PlayerCamera.Inst != null && m_Initialized)
        {
            var viewPos = Camera.main.WorldToViewportPoint(m_WorldPos);
            m_LocalPos.x = viewPos.x;
            m_LocalPos.y = viewPos.y;
            var rect = m_RectTransform.rect;
            m_RectTransform.anchoredPosition = MathUtility.Lerp(rect.min, rect.max, m_LocalPos);

            if (m_LastCameraViewSize != PlayerCamera.Inst.Camera.orthographicSize)
            {
                m_LastCameraViewSize = PlayerCamera.Inst.Camera.orthographicSize;
                // Same inverse-zoom scaling as the lawn: a size of 6 gives 0.5, recomputed only
                // when the size changes.
                m_Container.localScale = Vector3.one * 3f / PlayerCamera.Inst.Camera.orthographicSize;
            }
        }
    }

    public void Initialize(Vector2 center, float radius, float viewRadius)
    {
        if (m_Initialized)
        {
            return;
        }

        m_WorldPos = center;
        // Of these two, only the width is read, by the editor gizmo.
        m_WorldWidth = m_WorldHeight = viewRadius;
        m_RectTransform = GetComponent<RectTransform>();

        m_AABB = new AABB();
        m_AABB.Clear();

        var minX = m_WorldPos.x - radius;
        var maxX = m_WorldPos.x + radius;
        var minY = m_WorldPos.y - radius;
        var maxY = m_WorldPos.y + radius;
        m_AABB.Encapsulate(new Vector3(minX, minY));
        m_AABB.Encapsulate(new Vector3(maxX, maxY));

        // A zero Z scale flattens the stone.
        m_Stone.localScale = new Vector3(radius, radius, 0f);
        m_Initialized = true;
    }

    void OnDrawGizmosSelected()
    {
        if (m_Initialized)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(m_WorldPos, m_WorldWidth);
        }
    }
}
