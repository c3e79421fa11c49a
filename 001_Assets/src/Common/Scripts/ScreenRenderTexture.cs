/*
 * Renders this camera into a RenderTexture sized from a DPI target, then shows that texture
 * through a hidden dummy camera that draws after it with a ScreenQuad.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ScreenRenderTexture : MonoBehaviour
{
    public int m_Antialiasing = 1;
    public float m_HighQualityDPI = 260;
    public float m_LowQualityDPI = 180;

    private RenderTexture m_RT;
    private Camera m_CameraDummy;
    private Camera m_ThisCamera;
    private ScreenQuad m_ScreenQuad;

    void Awake()
    {
        m_ThisCamera = GetComponent<Camera>();

        GameObject go = new GameObject("DummyCamera");
        m_CameraDummy = go.AddComponent<Camera>();
        m_CameraDummy.CopyFrom(m_ThisCamera);
        // The dummy clears only depth, draws after this camera and culls every layer, so it
        // renders nothing itself and only blits the texture.
        m_CameraDummy.clearFlags = CameraClearFlags.Depth;
        m_CameraDummy.depth = m_ThisCamera.depth + 1;
        m_CameraDummy.cullingMask = 0;

        go.hideFlags = HideFlags.HideAndDontSave;

        //screen quad
        m_ScreenQuad = go.AddComponent<ScreenQuad>();

        //rt
        UpdateRenderTexture();

        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnGraphicsQualityChanged += UpdateRenderTexture;
        }
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnGraphicsQualityChanged -= UpdateRenderTexture;
        }

        if (m_CameraDummy != null)
        {
            DestroyImmediate(m_CameraDummy.gameObject);
        }
    }

    private void UpdateRenderTexture()
    {
        float dpi = GameSettings.Inst != null && GameSettings.Inst.GraphicsQuality ? m_HighQualityDPI : m_LowQualityDPI;
        // The ratio is clamped to 0.2–1, so the texture is never larger than the native screen;
        // 260 DPI on a 400 DPI 1080x1920 screen gives a scale of 0.65 and a 702x1248 texture.
        float scaleFactor = Mathf.Clamp(dpi / ScreenResolution.NativeDPI, 0.2f, 1);

        int rtWidth = (int)(scaleFactor * ScreenResolution.NativeWidth);
        int rtHeight = (int)(scaleFactor * ScreenResolution.NativeHeight);

        m_RT = new RenderTexture(rtWidth, rtHeight, 16);
        m_RT.antiAliasing = m_Antialiasing;

        m_ThisCamera.targetTexture = m_RT;
        m_ScreenQuad.m_Texture = m_RT;
    }
}
