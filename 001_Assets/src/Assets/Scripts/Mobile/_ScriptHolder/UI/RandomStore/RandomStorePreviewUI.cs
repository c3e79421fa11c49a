/*
 * Draws a skin, with an optional hang widget, decoration, tail pipe and wings, into a pooled
 * render texture shown by a RawImage. The Preview methods set the ID fields, Update redraws every
 * frame while m_SkinID is nonzero, and SwitchSkin toggles between the decoration and the bare
 * skin. OnEnable takes a texture sized to the RawImage; OnDisable returns it and clears the IDs,
 * which stops rendering.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RandomStorePreviewUI : MonoBehaviour
{
	public RawImage m_Preview;
	public SkinPreview m_SkinPreview;
	public GameObject m_UnownedSkinTip;
	public Text m_SwitchText;
	public UIStateItem m_SkinNameState;
	public List<Color> m_SkinNameColorList;
	public Text m_NameTxt;

	private RenderTexture m_RenderTexture;
	private float m_PreviewAnimatingTime = 0f;
	private int m_SkinID = 0;
	private int m_HangWidgetID = 0;
	private int m_DecorationID = 0;
	private int m_TailPipeID = 0;
	private int m_WingsID = 0;
	/// <summary>
	/// The decoration actually drawn, with 0 meaning none; m_DecorationID holds the one that
	/// SwitchSkin brings back.
	/// </summary>
	private int m_CurDecorationID = 0;

	private void Update()
	{
		if (m_SkinID != 0)
		{
			// Animation time keeps adding up across preview changes because Reset does not clear
			// it.
			m_PreviewAnimatingTime += Time.deltaTime;
			m_SkinPreview.Render(m_RenderTexture, m_SkinID, m_PreviewAnimatingTime, m_HangWidgetID, m_CurDecorationID, m_TailPipeID, m_WingsID);
		}
	}

	public void PreviewHangWidget(int hangWidgetID)
	{
		gameObject.SetActive(true);

		m_HangWidgetID = hangWidgetID;
		// The hang widget is drawn on the player's current skin, together with that skin's own
		// ornament, tail pipe and wings.
		m_SkinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
		m_CurDecorationID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).ornamentID;
		m_TailPipeID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).tailPipeID;
		m_WingsID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).wingsID;

		ShowSwitchBtn(false);
		ShowUnownedSkinTip(false);
	}

	public void PreviewOrnament(int ornamentID)
	{
		gameObject.SetActive(true);

		m_HangWidgetID = 0;
		// The skin comes from the decoration table, so the decoration appears on the skin it
		// belongs to.
		m_SkinID = LocalResources.DecorationTable.Find(ornamentID).SkinID;
		m_DecorationID = ornamentID;
		m_CurDecorationID = m_DecorationID;
		m_TailPipeID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).tailPipeID;
		m_WingsID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).wingsID;

		ShowSwitchBtn(true);
		ShowUnownedSkinTip(true);
	}

	/// <summary>
	/// Unlike the two methods above, this does not activate the object, so it renders only if the
	/// object is already enabled.
	/// </summary>
	public void PreviewSkins(int skinId)
	{
		m_SkinID = skinId;
		m_HangWidgetID = 0;
		m_TailPipeID = 0;
		m_WingsID = 0;
		m_CurDecorationID = 0;

		SkinInfo info = LocalResources.SkinTable.Find(skinId);
		if (m_NameTxt != null)
		{
			m_NameTxt.text = info.Name;
			// Quality is used as an index into m_SkinNameColorList, so the list needs an entry for
			// every quality value.
			m_NameTxt.color = (m_SkinNameColorList[info.Quality]);
		}
		if (m_SkinNameState != null)
		{
			m_SkinNameState.State = info.Quality;
		}

		ShowUnownedSkinTip(!LocalPlayerDatabase.IsSkinOwned(m_SkinID));
	}

	public void PreviewOrnamentFromLuckyToyNotice(int ornamentID)
	{
		m_SkinID = LocalResources.DecorationTable.Find(ornamentID).SkinID;
		m_CurDecorationID = ornamentID;
		m_HangWidgetID = 0;
		m_TailPipeID = 0;
		m_WingsID = 0;

		SkinInfo info = LocalResources.SkinTable.Find(m_SkinID);
		if (m_NameTxt != null)
		{
			m_NameTxt.text = info.Name;
		}
		if (m_SkinNameState != null)
		{
			m_SkinNameState.State = info.Quality;
		}

		ShowUnownedSkinTip(!LocalPlayerDatabase.IsSkinOwned(m_SkinID));
	}

	private void ShowSwitchBtn(bool isShow)
	{
		if (isShow)
		{
			m_SwitchText.transform.parent.gameObject.SetActive(true);
			m_SwitchText.text = Localization.LookSkin;
		}
		else
		{
			m_SwitchText.transform.parent.gameObject.SetActive(false);
		}
	}

	private void ShowUnownedSkinTip(bool isShow)
	{
		if (isShow)
		{
			m_UnownedSkinTip.SetActive(!LocalPlayerDatabase.IsSkinOwned(m_SkinID));
		}
		else
		{
			m_UnownedSkinTip.SetActive(false);
		}
	}

	public void SwitchSkin()
	{
		// 0 switches to the stored decoration, and the stored decoration switches to 0. Any other
		// value, such as one set by PreviewOrnamentFromLuckyToyNotice, changes nothing.
		if (m_CurDecorationID == 0)
		{
			m_CurDecorationID = m_DecorationID;
			m_SwitchText.text = Localization.LookSkin;
		}
		else if (m_CurDecorationID == m_DecorationID)
		{
			m_CurDecorationID = 0;
			m_SwitchText.text = Localization.LookDecoration;
		}
	}

	private void OnEnable()
	{
		Rect rect = m_Preview.rectTransform.rect;
		// The size is read once at enable time, so later changes to the RawImage size are not
		// followed.
		m_RenderTexture = RenderTextureCache.Acquire((int)rect.width, (int)rect.height, 0);
		m_Preview.texture = m_RenderTexture;
	}

	private void OnDisable()
	{
		Reset();
	}

	private void Reset()
	{
		// Setting m_SkinID to 0 stops Update from drawing into the released texture; tail pipe and
		// wings IDs are left as they were.
		RenderTextureCache.Release(m_RenderTexture);

		m_SkinID = 0;
		m_HangWidgetID = 0;
		m_DecorationID = 0;
		m_CurDecorationID = 0;
	}
}
