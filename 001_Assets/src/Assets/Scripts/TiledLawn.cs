/*
 * Draws a square grass patch as a grid of UI tiles that follows a world position on screen.
 * Initialize runs once: it sizes the grid at radius × radius tiles, builds world bounds reaching
 * radius from the center on each axis, and lays out corner, edge and fill tiles. UpdateLawn runs
 * every LateUpdate and when InGameGrass brings the patch into view. It fades the patch to half
 * opacity while the player's head is inside the bounds, maps the world center through the main
 * camera into this rect, and rescales with the camera's orthographic size.
 */
using UnityEngine;

using DG.Tweening;

public class TiledLawn : MonoBehaviour
{
    public Transform m_Container;
    public UIStateImage m_TiledPrefab;

    public int m_Row;
    public int m_Col;
    public float m_UnitLength;

    public Vector2 m_WorldPos;
    public float m_WorldRadius;

    private RectTransform m_RectTransform;
    private CanvasGroup m_CanvasGroup;

    private float m_Width;
    private float m_Height;
    private AABB m_AABB;
    /// <summary>
    /// Cached so the scale is recomputed only when the camera zoom changes.
    /// </summary>
    private float m_LastCameraViewSize;
    private bool m_Initialized;
    /// <summary>
    /// Starts at 0, so the first update differs from any non-zero target and starts a fade.
    /// </summary>
    private float m_LastTargetAlpha;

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
            var playerHead = PlayerController.Inst.Slither.HeadInfo.head;
            // True when the player's head lies inside the patch bounds, which drops the target to
            // half opacity.
            var deltaAlpha = m_AABB.Contains(playerHead);
            var targetAlpha = deltaAlpha ? 0.5f : (InGameGrass.Inst != null ? InGameGrass.Inst.m_GrassAlpha : 1f);
            // Only a changed target starts a new tween. DOKill stops any running fade first, so
            // two tweens never fight over the alpha.
            if (m_LastTargetAlpha != targetAlpha)
            {
                m_LastTargetAlpha = targetAlpha;
                m_CanvasGroup.DOKill();
                m_CanvasGroup.DOFade(targetAlpha, 0.3f);
            }

            var viewPos = Camera.main.WorldToViewportPoint(m_WorldPos);
            m_LocalPos.x = viewPos.x;
            m_LocalPos.y = viewPos.y;
            var rect = m_RectTransform.rect;
            // The viewport point, 0 to 1 on each axis while on screen, is the interpolation factor
            // between the rect's min and max corners.
            m_RectTransform.anchoredPosition = MathUtility.Lerp(rect.min, rect.max, m_LocalPos);

            if (m_LastCameraViewSize != PlayerCamera.Inst.Camera.orthographicSize)
            {
                m_LastCameraViewSize = PlayerCamera.Inst.Camera.orthographicSize;
                // Scale is inversely proportional to zoom: an orthographic size of 3 gives scale 1
                // and a size of 6 gives 0.5, so the patch shrinks as the camera zooms out.
                m_RectTransform.transform.localScale = Vector3.one * 3f / PlayerCamera.Inst.Camera.orthographicSize;
            }
        }
    }

    public void Initialize(Vector2 center, int radius, float viewRadius)
    {
        if(m_Initialized)
        {
            return;
        }

        // Rows and columns both equal the radius, so a radius of 4 yields 16 tiles, and width and
        // height are that count times m_UnitLength.
        m_Row = m_Col = radius;
        m_WorldPos = center;
        m_WorldRadius = viewRadius;

        m_RectTransform = GetComponent<RectTransform>();
        m_CanvasGroup = GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 0.5f;

        m_Width = m_UnitLength * m_Row;
        m_Height = m_UnitLength * m_Col;

        m_AABB = new AABB();
        m_AABB.Clear();

        // The bounds use the radius in world units directly. A radius of 4 at (10, 0) spans x from
        // 6 to 14 and y from −4 to 4.
        var minX = m_WorldPos.x - radius;
        var maxX = m_WorldPos.x + radius;
        var minY = m_WorldPos.y - radius;
        var maxY = m_WorldPos.y + radius;
        m_AABB.Encapsulate(new Vector3(minX, minY));
        m_AABB.Encapsulate(new Vector3(maxX, maxY));

        for(int rowIndex = 0; rowIndex < m_Row; rowIndex++)
        {
            for(int colIndex = 0; colIndex < m_Col; colIndex++)
            {
                var tile = Instantiate(m_TiledPrefab) as UIStateImage;
                var localPos = new Vector2(colIndex * m_UnitLength, rowIndex * m_UnitLength);
                tile.transform.localPosition = localPos;
                tile.transform.SetParent(m_Container, false);

                // The four corners take state 0 with rotations of 90, 180, 270 and 0 degrees.
                // Other border tiles take state 1, rotated to face their side, and interior tiles
                // take state 2 unrotated. With a radius of 1 the single tile hits only the first
                // branch; with a radius of 2 every tile is a corner.
                if (rowIndex == 0 && colIndex == 0)
                {
                    tile.State = 0;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                }
                else if (rowIndex == 0 && colIndex == m_Col - 1)
                {
                    tile.State = 0;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                }  
                else if (rowIndex == m_Row - 1 && colIndex == m_Col - 1)
                {
                    tile.State = 0;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 270f));
                }
                else if (rowIndex == m_Row - 1 && colIndex == 0)
                {
                    tile.State = 0;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
                else if (rowIndex == 0 || rowIndex == m_Row - 1)
                {
                    tile.State = 1;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, rowIndex == 0 ? 180 : 0));
                }
                else if (colIndex == 0 || colIndex == m_Col - 1)
                {
                    tile.State = 1;
                    tile.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, colIndex == 0 ? 90 : 270));
                }
                else
                {
                    tile.State = 2;
                }
            }
        }

        // Shifts the grid by half its size minus half a tile so the tile centers are symmetric
        // about the origin. For example, 4 tiles of length 10 give an offset of −15, putting the
        // centers at −15, −5, 5 and 15.
        m_Container.localPosition = new Vector3(-m_Width / 2f + m_UnitLength / 2f, -m_Height / 2f + m_UnitLength / 2f);
        m_Initialized = true;
    }

    void OnDrawGizmosSelected()
    {
        if(m_Initialized)
        {
            // The gizmo uses the view radius, not the bounds radius.
            Gizmos.DrawWireCube(m_WorldPos, Vector3.one * m_WorldRadius * 2f );
        }
    }
}
