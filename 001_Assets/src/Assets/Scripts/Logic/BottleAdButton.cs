/*
 * Decides whether the lobby's ad-bottle button appears. Each instance counts itself in a static
 * lobby counter, listens for box-info changes and re-checks at once. Checks are throttled for
 * BottleAdInterval seconds after a bottle is used. When an ad exists and today's count is
 * positive, the button shows. Until the PlayerPrefs flag records an animated showing, it appears
 * only on a random draw, with its animation. A completed bottle resets the counter, flag and
 * throttle time.
 */
using LightUI;
using UnityEngine;

public class BottleAdButton : MonoBehaviour
{
	private static int m_LobbyCount;

	public UIPopup m_BottleUI;

	private bool m_BottleAnimationShowed;

	private static float m_LastTime;

	private Animation m_Animation;

	private void Awake()
	{
		m_LobbyCount++;
		m_BottleAnimationShowed = (PlayerPrefs.GetInt("AdBottleAnimationShowed", 0) == 1);
		LocalPlayerDatabase.OnBoxInfoChanged += OnBottleCntRefreshed;
		m_Animation = GetComponent<Animation>();
		base.gameObject.SetActive(value: false);
		if (null != m_Animation)
		{
			m_Animation.enabled = false;
		}
		OnBottleCntRefreshed();
	}

	private void OnDestroy()
	{
		LocalPlayerDatabase.OnBoxInfoChanged -= OnBottleCntRefreshed;
	}

	private void OnBottleCntRefreshed()
	{
		// m_LastTime of 0 means no bottle has been used yet. With an interval of 300 and a last
		// use at 100, a check at 250 is skipped.
		if (LocalPlayerDatabase.BoxListInfo == null || (m_LastTime != 0f && Time.time - m_LastTime < LocalPlayerDatabase.Settings.BottleAdInterval))
		{
			return;
		}
		AdSDKManager.Inst.CheckHasAd(delegate
		{
			GameMessages.ADdataInfo aDdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BOTTLE);
			int adCntTdy = aDdataInfo.adCntTdy;
			if (adCntTdy <= 0)
			{
				Show(show: false);
			}
			else if (m_BottleAnimationShowed)
			{
				Show(show: true);
			}
			else if (RandomTrue())
			{
				Show(show: true, animate: true);
			}
		}, delegate
		{
			Show(show: false);
		});
	}

	private void Show(bool show, bool animate = false)
	{
		int grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
		// At or below the unlock grade the button is hidden and the animation flag is cleared,
		// whatever show says.
		if (grade <= LocalPlayerDatabase.Settings.adBottleUnlockGrade)
		{
			PlayerPrefs.SetInt("AdBottleAnimationShowed", 0);
			base.gameObject.SetActive(value: false);
			return;
		}
		base.gameObject.SetActive(show);
		if (show)
		{
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 21.ToString(), Application.identifier);
		}
		if (show && m_Animation != null)
		{
			if (null != m_Animation)
			{
				m_Animation.enabled = animate;
			}
			if (animate)
			{
				PlayerPrefs.SetInt("AdBottleAnimationShowed", 1);
			}
		}
	}

	private bool RandomTrue()
	{
		// The first lobby never animates. A count of 2 gives 1.1, above any sample, so it always
		// passes. A count of 3 passes about 70% of the time, and 4 or more pass unless the sample
		// is exactly 1.
		if (m_LobbyCount <= 1)
		{
			return false;
		}
		float num = 0f;
		if (m_LobbyCount == 2)
		{
			num = 1.1f;
		}
		else if (m_LobbyCount == 3)
		{
			num = 0.7f;
		}
		else
		{
			num = 1f;
		}
		float num2 = Random.Range(0f, 1f);
		return num2 < num;
	}

	public void OnBottleClicked()
	{
		if (OfflineManager.Inst.IsOffline)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
			return;
		}
		UILobby.Current.Popup(m_BottleUI);
		BottleAdUI uI = UILobby.Current.CurrentPopup().GetComponent<BottleAdUI>();
		if (uI != null)
		{
			uI.SetInfo(delegate
			{
				m_LobbyCount = 0;
				PlayerPrefs.SetInt("AdBottleAnimationShowed", 0);
				m_LastTime = Time.time;
				base.gameObject.SetActive(value: false);
				OnBottleCntRefreshed();
			});
			// Closing the popup runs the ad-rejection report once.
			UILobby.Current.CurrentPopup().OnCloseOnce = uI.TryReportAdReject;
		}
	}
}
