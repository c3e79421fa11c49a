/*
 * Drives one talent skill slot in the game HUD. Each frame it tints the info item and the category
 * image by state. It feeds its own copy of the progress bar material a fill value and a scrolling
 * wave phase, and it switches the progress and activation effects on or off. Writes to progress
 * are tweened over 0.2 seconds with DOTween, so reads return the current animated value rather
 * than the target. The extension method fills the shared info item and the category sprite, then
 * returns the item so calls can be chained.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(TalentedSkillInfoItem))]
public class InGameTalentedSkillItem : MonoBehaviour
{
	private TalentedSkillInfoItem m_infoItem;

	public Image category;

	[SerializeField]
	private RawImage m_ProgressBar;

	[SerializeField]
	[Range(0f, 1f)]
	private float m_Progress = 0f;

	public TalentedSkillState state = TalentedSkillState.Active;

	[SerializeField]
	private RectTransform m_InProgressVFX;

	[SerializeField]
	private RectTransform m_ActivateVFX;

	[SerializeField]
	private RectTransform m_ActivatingVFX;

	[SerializeField]
	private RectTransform m_SetOffVFX;

	[SerializeField]
	private Color m_DisableColor;

	[SerializeField]
	private Color m_NormalColor;

	public float progress
	{
		get
		{
			return m_Progress;
		}
		set
		{
			// Starts a 0.2 second tween toward the new value instead of assigning it, so the
			// getter lags behind the last write until the tween ends.
			DOTween.To(() => m_Progress, x => m_Progress = x, value, 0.2f);
		}
	}

	public Color tintColor
	{
		set
		{
			infoItem.tintColor = value;
			category.color = value;
		}
	}

	public TalentedSkillInfoItem infoItem
	{
		get
		{
			// Fetched lazily so the tintColor setter and Set can run even before Start.
			if (m_infoItem == null)
			{
				m_infoItem = GetComponent<TalentedSkillInfoItem>();
			}

			return m_infoItem;
		}
	}

	private Material m_Material;
	public float m_WaveSpeed = 8f;
	private float m_FillWave;

	void Start()
	{
		// A random start phase keeps several bars from waving in step.
		m_FillWave = Random.Range(0f, 10f);
		// Cloning the material lets each slot set its own _Fill and _FillWave without changing
		// other images that share the asset.
		m_Material = new Material(m_ProgressBar.material);
		m_ProgressBar.material = m_Material;
	}

	public void SetOff()
	{
		var vfx = Instantiate(m_SetOffVFX);
		vfx.SetParent(transform, false);
		vfx.gameObject.SetActive(true);
	}

	void Update()
	{
		tintColor = state == TalentedSkillState.Invalid ? m_DisableColor : m_NormalColor;

		if (m_ProgressBar != null)
		{
			m_Material.SetFloat("_Fill", progress);
			m_Material.SetFloat("_FillWave", m_FillWave);

			m_FillWave += Time.deltaTime * m_WaveSpeed;

			// The bar and its effect show only while the skill is Inactive and the progress is
			// strictly between 0 and 1, so both 0 and a full 1 hide them.
			var inProgress = progress > 0f && progress < 1f && state == TalentedSkillState.Inactive;
			m_ProgressBar.gameObject.SetActive(inProgress);
			m_InProgressVFX.gameObject.SetActive(inProgress);
			m_ActivateVFX.gameObject.SetActive(state == TalentedSkillState.Active);
			m_ActivatingVFX.gameObject.SetActive(state == TalentedSkillState.Active);
		}
	}
}

public static class InGameTalentedSkillItemExtensions
{
	public static InGameTalentedSkillItem Set(this InGameTalentedSkillItem item, string name, string labelText, string descriptionText, Sprite backgroundSprite, Sprite iconSprite, Sprite categorySprite)
	{
		item.infoItem.Set(name, labelText, descriptionText, backgroundSprite, iconSprite);

		item.category.sprite = categorySprite;

		return item;
	}
}
