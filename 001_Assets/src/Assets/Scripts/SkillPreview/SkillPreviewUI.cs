/*
 * Shows the preview camera's output in a RawImage and fills in the titles, skill texts and a
 * buff-timer badge. PreviewSkill starts SkillPreviewCamera, either directly or, for cloth skins,
 * after the cloth head asset is acquired. It sets labels by whether the preview is a cloth, a
 * skill or a pendant, then binds the camera to a RenderTexture. Each Update renders the camera by
 * hand and moves the badge onto the snake head; LateUpdate restarts the preview when the head
 * passes a left x limit. Awake needs SkillPreviewCamera.Inst to exist already.
 */
using DG.Tweening;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class SkillPreviewUI : UIEventListener {
    public SkillPreviewPropsItem m_SkillPreviewPropsItem;
    public Vector2 m_Offset;
    public RawImage m_RawImage;
    public int m_Width;
    public int m_Height;
    public GameObject m_ObtainBtn;
    public Text m_SkillName;
    public Text m_SkillDesc;
    public Text m_SkillObtainDesc;
    public Text m_TitleText;
    public GameObject m_InfoTxt;

    private RenderTexture rt;
    private Camera m_Camera;
    private int m_SkillID;
    private int m_SkinID;
    private int m_PendantID;
    private int m_DecoID;
    private int m_WingID;
    private int m_TailPipeID;
    private  SkillPreviewInfo m_Info;
    void Awake () {
        m_Camera = SkillPreviewCamera.Inst.m_PreviewCamera;
        // The texture uses the m_Width × m_Height size, which UpdatePropsItem also uses to turn
        // viewport positions into badge positions.
        rt = new RenderTexture(m_Width, m_Height, 0);
    }

    public override void OnExitUI()
    {
        if(SkillPreviewCamera.Inst!=null)
        {
            SkillPreviewCamera.Inst.Stop();
        }
        // Puts the shared bean radius, which the preview camera changes, back to 0.2.
        BeanManager.Inst.m_BeanRadius = 0.2f;
    }
    void Update()
    {
        if (SkillPreviewCamera.Inst.m_IsPreview)
        {
            // Renders into the target texture once per frame, and only while the preview runs.
            m_Camera.Render();
            UpdatePropsItem();
        }
    }

    private void UpdatePropsItem()
    {
        Vector2 pos = SkillPreviewCamera.Inst.m_MySlither.Body.m_Head.position;

        Vector2 viewPos = SkillPreviewCamera.Inst.m_PreviewCamera.WorldToViewportPoint(pos);

        RectTransform t = m_SkillPreviewPropsItem.GetComponent<RectTransform>();
        // Scales the viewport coordinates (0..1) by the texture size and adds the offset. For
        // example, (0.5, 0.25) on 512×256 gives (256, 64) plus m_Offset.
        t.anchoredPosition = new Vector2(viewPos.x * m_Width + m_Offset.x, viewPos.y * m_Height + m_Offset.y);
    }

    public void PreviewSkill(int skillID,int skinID, int pendantID = 0, int decoID = 0, int wingID = 0, int tailPipeID = 0)
    {
        m_SkillID = skillID;
        m_SkinID = skinID;
        m_PendantID = pendantID;
        m_DecoID = decoID;
        m_WingID = wingID;
        m_TailPipeID = tailPipeID;
        var typeInfo = LocalResources.SkinTable.Get(skinID);

        // Non-cloth skins start at once, while cloth skins start in the Acquire callback below.
        if(!ClothManager.IsCloth(typeInfo))
        {
            SkillPreviewCamera.Inst.gameObject.SetActive(true);
            SkillPreviewCamera.Inst.Play();
            SkillPreviewCamera.Inst.Preview(m_SkillID, m_SkinID, pendantID, decoID, wingID, tailPipeID);
        }

        if (ClothManager.IsCloth(typeInfo))
        {
            if (m_InfoTxt != null)
                m_InfoTxt.SetActive(false);

            m_SkillPreviewPropsItem.gameObject.SetActive(false);
            ClothLoader.Inst.Acquire(typeInfo.ClothHeadPath, (GameObject go) =>
                 {
                     SkillPreviewCamera.Inst.gameObject.SetActive(true);
                     SkillPreviewCamera.Inst.Play();
                     SkillPreviewCamera.Inst.Preview(m_SkillID, m_SkinID, pendantID, decoID, wingID, tailPipeID);
                 });
        }
        else if (skillID !=  0)
        {
            m_TitleText.text = Localization.SkillPreview;
            m_Info = LocalResources.m_SkillPreviewTable.Find(skillID);
            m_SkillName.text = m_Info.Name;
            m_SkillDesc.text = m_Info.Dese;
            m_SkillObtainDesc.text = m_Info.Obtain;
            m_SkillPreviewPropsItem.gameObject.SetActive(false);
            if (m_InfoTxt != null)
                m_InfoTxt.SetActive(true);

            // The badge appears immediately for type 1 and after 1.5 s for type 2, the same delay
            // as the camera's EnlargeBean.
            if (m_Info.Type == 1)
            {
                m_SkillPreviewPropsItem.gameObject.SetActive(true);
                SetPropsItem();
            }
            else if (m_Info.Type == 2)
                Invoke("SetPropsItem", 1.5f);
        }
        else if (m_PendantID> 0)
        {
            m_TitleText.text = Localization.AdornmentPreview;
            if (m_InfoTxt != null)
                m_InfoTxt.SetActive(false);

            m_SkillPreviewPropsItem.gameObject.SetActive(false);
        }
        m_Camera.targetTexture = rt;
        // Matches the camera's aspect to the texture shape so the image is not stretched.
        m_Camera.aspect = (float)rt.width / (float)rt.height;
        m_RawImage.texture = rt;

    }
    private void SetPropsItem()
    {
        m_SkillPreviewPropsItem.gameObject.SetActive(true);
        m_SkillPreviewPropsItem.setData(m_Info.BuffTime, m_Info.BuffIcon);
    }
    void LateUpdate()
    {
        if(SkillPreviewCamera.Inst!= null &&SkillPreviewCamera.Inst.m_IsPreview&& SkillPreviewCamera.Inst.m_MySlither!=null)
        {
            // The restart threshold is x −6.5 with a skill and −18 without. PreviewSkill resets
            // the body to its start points, so the condition is false again on the next frame.
            if (m_SkillID != 0 && SkillPreviewCamera.Inst.m_MySlither.HeadInfo.head.x < -6.5f)
            {
                PreviewSkill(m_SkillID, m_SkinID,m_PendantID, m_DecoID, m_WingID, m_TailPipeID);
            }
            else if(m_SkillID == 0 && SkillPreviewCamera.Inst.m_MySlither.HeadInfo.head.x < -18)
            {
                PreviewSkill(m_SkillID, m_SkinID, m_PendantID, m_DecoID, m_WingID, m_TailPipeID);
            }
        }
    }

    public void SetState(WardrobePreviewState state)
    {
        if(m_ObtainBtn!=null)
            m_ObtainBtn.SetActive(state == WardrobePreviewState.Lobby);
    }
    public void OnObtainBtn()
    {
        // Closes this screen first, then opens the wardrobe module.
        OnClose();
        WardrobeUI.m_OpenType = WardrobeOpenState.None;
        JumpModuleManager.Inst.JumpModule(OpenModuleType.Garderobe, null, 0);
    }
    public void OnClose()
    {
        UILobby.Current.GoBack();
        // Hiding the camera object ends the preview for good; Play only runs again through
        // PreviewSkill.
        SkillPreviewCamera.Inst.gameObject.SetActive(false);
    }
}
