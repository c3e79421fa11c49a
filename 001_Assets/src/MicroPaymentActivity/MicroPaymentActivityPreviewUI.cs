/*
 * Renders a skin into a RawImage. While enabled, it holds a render texture from RenderTextureCache
 * sized to the image rect. Each frame after PreviewSkins sets a nonzero id, it advances the
 * animation time and renders again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MicroPaymentActivityPreviewUI : MonoBehaviour
{
    public RawImage m_Preview;
    public SkinPreview m_SkinPreview;
    private RenderTexture m_RenderTexture;
    private float m_PreviewAnimatingTime = 0f;


    /// <summary>
    /// 0 means nothing to preview, and Update skips rendering.
    /// </summary>
    private int m_SkinID = 0;

    private void Update()
    {
        if (m_SkinID != 0)
        {
            m_PreviewAnimatingTime += Time.deltaTime;
            m_SkinPreview.Render(m_RenderTexture, m_SkinID, m_PreviewAnimatingTime);
        }
    }

    public void PreviewSkins(int skinId)
    {
        m_SkinID = skinId;
    }

    private void OnEnable()
    {
        var rect = m_Preview.rectTransform.rect;
        // Rect width and height are truncated to whole pixels.
        m_RenderTexture = RenderTextureCache.Acquire((int)rect.width, (int)rect.height);
        m_Preview.texture = m_RenderTexture;
    }

    private void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// Returns the texture on disable; OnEnable acquires a new one.
    /// </summary>
    private void Reset()
    {
        RenderTextureCache.Release(m_RenderTexture);
    }
}
