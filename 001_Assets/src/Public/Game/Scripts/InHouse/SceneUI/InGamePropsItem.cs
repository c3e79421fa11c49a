/*
 * Shows one active prop for a snake as an icon with a draining progress bar and an optional pop-up
 * tip, and applies or clears the prop's gameplay effect when that snake is the local player.
 * SetInfo fills the shared info, then Display scales the item in and applies the effect; Reset
 * undoes the effect, clears the info and hides the item so it can be reused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGamePropsItem : MonoBehaviour
{
	/// <summary>
	/// Realtime at which the open tip starts closing; 0 means no close is pending.
	/// </summary>
	float m_TipEndTime;

	[SerializeField]
	float m_TipDisplayTime = 2.5f;

	[SerializeField]
	RectTransform m_Tip;

	[SerializeField]
	Image m_Progress;

	public Image icon;

	public UIStateImage m_ProgbarType;

	[SerializeField]
	Text m_TipLabel;

	[SerializeField]
	Text m_TipDescription;

	public FlyBeanDevouredInfo info;

	uint m_SlitherID;

	/// <summary>
	/// Static, so every item shares it: the first bean radius seen, used as the base that
	/// EnhanceEatBean scales from so that repeated props don't compound.
	/// </summary>
	static float defaultBeanRaidus;

	public RectTransform rectTransform
	{
		get
		{
			return (RectTransform)transform;
		}
	}

	public bool isEnded
	{
		get
		{
			// An end time of 0 counts as ended at once, which Reset and OnRpcKiller rely on; a
			// negative end time never ends.
			return info.endTime == 0 || info.endTime > 0 && Time.realtimeSinceStartup >= info.endTime;
		}
	}

	void Update()
	{
		if (m_Progress != null && !isEnded)
		{
			var durationElapsed = Time.realtimeSinceStartup - info.startTime;
			// Fill is the remaining fraction: with startTime 10, duration 5 and now 12, fill is (5
			// - 2) / 5 = 0.6.
			m_Progress.fillAmount = (info.duration - durationElapsed) / info.duration;
		}

		if (m_Tip != null && m_Tip.gameObject.activeSelf && m_TipEndTime > 0 && Time.realtimeSinceStartup >= m_TipEndTime)
		{
			// Cleared first so the closing tween starts only once; HideTip then restores scale 1
			// for the next show.
			m_TipEndTime = 0;
			m_Tip.transform.DOScale(0f, 0.2f).OnComplete(() =>
			{
				HideTip();
			});
		}
	}

	public void Reset()
	{
		// Runs before info.config is cleared, because it reads the config to undo the effect.
		UpdateMessSkillType(true);

		info.config = null;
		info.startTime = 0;
		info.endTime = 0;
		icon.sprite = null;
		m_Progress.fillAmount = 1f;
		HideTip();
		gameObject.SetActive(false);
	}

	public void Display()
	{
		UpdateMessSkillType(false);

		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		transform.DOScale(1f, 0.5f);
	}

	public void ShowTip(string labelText, string descText)
	{
		m_TipLabel.text = labelText;
		m_TipDescription.text = descText;
		m_Tip.gameObject.SetActive(true);
		m_TipEndTime = Time.realtimeSinceStartup + m_TipDisplayTime;

		var clip = Resources.Load<AudioClip>("BGM/Jackpot/JackpotPlayer_prop_" + info.config.Id);
		SoundManager.PlayOnce(new AudioItem
		{
			clip = clip
		});
	}

	public void HideTip()
	{
		m_Tip.transform.localScale = Vector3.one;
		m_Tip.gameObject.SetActive(false);
	}

	public void SetInfo(FlyBeanConfigInfo config, float endTime, float startTime, bool showTip, uint slitherID)
	{
		// Stored before Display or Reset call UpdateMessSkillType, which compares it with the
		// local player's ID.
		m_SlitherID = slitherID;
		info.config = config;
		info.endTime = endTime;
		info.startTime = startTime;
		icon.sprite = SpriteSource.Inst.FindSprite(config.PropsIconName);
		m_ProgbarType.State = config.Trigger;
		// The tip opens only when asked for and the config has a first-use hint; otherwise any
		// open tip is closed.
		if (showTip && !string.IsNullOrEmpty(config.PropsFirstHint))
		{
			ShowTip(config.Name, config.PropsFirstHint);
		}
		else
		{
			HideTip();
		}
	}

	void UpdateMessSkillType(bool clear)
	{
		// Only the local player's props change the bean radius, the camera view or the
		// acceleration button.
		if (m_SlitherID != InGameScene.Inst.PlayerID)
			return;

		switch (info.config.MessSkillType)
		{
			case MessSkillType.EnhanceEatBean:
				if (defaultBeanRaidus == 0.0f)
					defaultBeanRaidus = BeanManager.Inst.m_BeanRadius;
				// Tweens the shared radius from its current value to base times MessSkillParam1
				// over MessSkillParam2 seconds, or back to the base on clear.
				DOTween.To(
					() =>
					{
						return BeanManager.Inst.m_BeanRadius;
					},
					(x) =>
					{
						BeanManager.Inst.m_BeanRadius = x;
					},
					defaultBeanRaidus * (clear ? 1.0f : info.config.MessSkillParam1),
					info.config.MessSkillParam2
				);
				break;
			case MessSkillType.EnhanceView:
				InGameScene.Inst.m_CamaraViewFactor = clear ? 1.0f : info.config.MessSkillParam1;
				if (InGameGrass.Inst != null)
					InGameGrass.Inst.m_GrassAlpha = clear ? 1.0f : 0.5f;
				break;
			case MessSkillType.ForbidAccelaration:
				InGameAccelarateButton.Inst.ForbidAccelarating(!clear);
				break;
		}
	}
}

public static class InGamePropsItemExtensions
{
	public static InGamePropsItem Create(this InGamePropsItem prefab, FlyBeanConfigInfo config, float endTime, float startTime, bool showTip,uint slitherID)
	{
		// The instance stays inactive when the group has deactivated the prefab, until Display
		// turns it on.
		var retVal = Object.Instantiate(prefab);
		retVal.SetInfo(config, endTime, startTime, showTip, slitherID);
		return retVal;
	}
}
