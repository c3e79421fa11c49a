/*
 * Renders one slither preview into a caller-supplied RenderTexture on demand. Awake creates the
 * preview model under this transform and counter-scales it, so parent scaling does not change its
 * size. Render re-checks that scale, applies skin and accessory ids, points the camera at the
 * texture and renders once.
 */
using UnityEngine;

public class SkinPreview : MonoBehaviour
{
    public Camera m_Camera;
    public DynamicPrefab m_SlitherPreviewPrefab;

    SlitherPreview m_SlitherPreview;

    Vector3 m_LastLossyScale;

    private void Awake()
    {
        // Creates the preview only once. Its local scale is the inverse of lossyScale, so a parent
        // scale of 2 gives 0.5 and the model keeps unit world size.
        if (m_SlitherPreview == null)
        {
            var go = Object.Instantiate(m_SlitherPreviewPrefab.gameObject);
            go.SetActive(true);
            go.transform.SetParent(this.transform, false);
            m_SlitherPreview = go.GetComponent<SlitherPreview>();

            m_LastLossyScale = transform.lossyScale;
            go.transform.localScale = MathUtility.Div(Vector3.one, transform.lossyScale);
        }
    }

    public void Render(RenderTexture rt,
                       int skinID,
                       float animatingTime = 0f,
                       int hangWidgetID = 0,
                       int decorationID = 0,
                       int tailpipeID = 0,
                       int wingsID = 0,
                       Vector3 offset = new Vector3())
    {
        if(rt == null)
        {
            return;
        }

        // Reapplies the counter-scale only when the parent's world scale has changed since the
        // last check.
        if(!m_LastLossyScale.Equals(transform.lossyScale))
        {
            m_LastLossyScale = transform.lossyScale;
            m_SlitherPreview.transform.localScale = MathUtility.Div(Vector3.one, transform.lossyScale);
        }

        m_SlitherPreview.SetSkinID(skinID, animatingTime, 0, 0);
        m_SlitherPreview.SlitherBody.SetHangWidget(hangWidgetID);
        m_SlitherPreview.SlitherBody.SetDecorationID(decorationID);
        m_SlitherPreview.SlitherBody.SetTailPipeID(tailpipeID);
        m_SlitherPreview.SlitherBody.SetWingsID(wingsID);

        // The camera's height is reset to 0 on each call before offset is added, so offsets do not
        // pile up across calls.
        Vector3 cameraLocalPos = m_Camera.transform.localPosition;
        // The aspect comes from the texture size; for example, 256 by 128 gives 2.
        m_Camera.targetTexture = rt;
        m_Camera.aspect = (float)rt.width / rt.height;//Actually aspect is the property of view port not target buffer
        m_Camera.transform.localPosition = new Vector3(cameraLocalPos.x, 0, cameraLocalPos.z) + offset;
        // Renders into rt immediately instead of waiting for the normal camera cycle.
        m_Camera.Render();
    }

    public void SetOnlyShowHangWidget(bool active)
    {
        if(m_SlitherPreview == null)
        {
            return;
        }
        var body = m_SlitherPreview.GetComponent<SlitherNodeBody>();
        // Layer 10 when active and 0 otherwise, applied to the body, effects, head, tail, tail
        // pipe and wings.
        int theLayer = active ? 10 : 0;
        body.m_BodyObject.layer = theLayer;
        body.m_FXObject.layer = theLayer;
        body.m_FXObject.layer = theLayer;

        body.m_Head.gameObject.layer = theLayer;
        body.m_Tail.gameObject.layer = theLayer;
        body.m_TailPipe.gameObject.layer = theLayer;
        body.m_Wings.gameObject.layer = theLayer;
    }

    public SlitherPreview SlitherPreview
    {
        get { return m_SlitherPreview; }
    }
}
