/*
 * Selectable card in the gift bag that shows a skin preview rendered into a RenderTexture, which
 * OnEnable borrows from RenderTextureCache and OnDisable returns. SetInfo binds a box ID and a
 * skin ID, fills both name texts and the owned mark. While the card is selected, Update renders
 * the preview again each frame with accumulated time so it animates. Select scales the card and
 * moves it to the last sibling so it draws on top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftSkinItem : UISelectableButton
{
    public RawImage m_Preview;
    public SkinPreview m_SkinPreview;
    public GameObject m_SelectImg;
    public GameObject m_AwardMark;
    public GameObject m_OwnedMark;
    public UIStateItem m_EffectState;
    public Text m_SkinName;
    public Text m_SkinName2;
    public Color m_NormalColor;
    public Color m_SelectColor;

    /// <summary>
    /// Valid only between OnEnable and OnDisable; it is sized from m_Preview's rect when acquired.
    /// </summary>
    private RenderTexture m_RenderTexture;
    /// <summary>
    /// Grows only while the card is selected and is never reset, so the animation resumes where it
    /// stopped.
    /// </summary>
    private float m_PreviewAnimatingTime;
    private int m_SkinID;
    public int m_BoxID;
    public bool m_Owned;

    public Text m_SpeakText;

	void Update()
	{
		// Skin ID 0 means SetInfo has not bound a skin yet.
		if (m_SkinID != 0 && m_IsSelected)
		{
			m_PreviewAnimatingTime += Time.deltaTime;
			m_SkinPreview.Render(m_RenderTexture, m_SkinID, m_PreviewAnimatingTime);
		}
	}

    public override void Select(bool select)
    {
        base.Select(select);
        // DOTween scale to 1.04 over 0.3 seconds when selected, back to 1 otherwise.
        transform.DOScale(select ? 1.04f : 1f, 0.3f);

        m_SelectImg.SetActive(select);
        // Reads PlayerInfo without a null check, so it must be set before any selection.
        m_AwardMark.SetActive(LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 1 ||
                              LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 4);
        m_EffectState.State = select ? (int) SelectState.kSelect : (int) SelectState.kUnselect;
        if (select)
        {
            // The last sibling renders above the others, so the enlarged card is not overlapped.
            transform.SetAsLastSibling();
        }
    }

	public void OnClick()
	{
		Select(true);
	}

	public void SetInfo(int boxId,int skinId)
	{
        m_SkinID = skinId;
        m_BoxID = boxId;
		m_SelectImg.SetActive(false);
        // Renders into the texture acquired in OnEnable.
        m_SkinPreview.Render(m_RenderTexture,m_SkinID);
        // Both name texts get the skin table's name, which also becomes the GameObject's name
        // below.
        m_SkinName2.text= m_SkinName.text = LocalResources.SkinTable.Find(m_SkinID).Name;
        m_Owned = LocalPlayerDatabase.IsSkinOwned(m_SkinID);
        m_OwnedMark.SetActive(m_Owned);
        gameObject.name = m_SkinName.text;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Rect rect = m_Preview.rectTransform.rect;
        m_RenderTexture = RenderTextureCache.Acquire((int)rect.width, (int)rect.height);
        m_Preview.texture = m_RenderTexture;

        // A texture taken from the cache on re-enable is drawn again for the bound skin.
        if (m_SkinID != 0)
        {
            m_SkinPreview.Render(m_RenderTexture, m_SkinID);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ResetState();
    }

	private void ResetState()
	{
        RenderTextureCache.Release(m_RenderTexture);
	}
}
