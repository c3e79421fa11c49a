/*
 * Runs the season (grade) entry button in the lobby. Start hides the tips object and, if the
 * player has reached the unlock level but never pressed the button, sets the tips text to the
 * season-opening string. TryGradeButton works out the days left until next month's timestamp and
 * compares them with configured thresholds. Depending on the result it opens the info popup at
 * most once per day, refreshes the end-of-season warning text, or goes straight on. Every branch
 * reaches onComplete, either directly or when the opened popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeButton : MonoBehaviour
{
	//当前赛季最后几天出现Tips提示
	private const string WarnSeasonOverKey = "Grade_WarnSeasonOverKey";

	//每天第一次看到入口的时候自动弹出Grade信息界面，方便是赛季信息
	private const string AutoPopupGradeInfoUIKey = "Grade_AutoPopupGradeInfoUIKey";

	//是否开启了赛季
	private const string GradeUnlockKey = "Grade_UnlockKey";

	public Text m_TipsTxt;
	public GameObject m_Tips;

	void Start()
	{
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(OnClick);
		}
		int month = UtcTimeStamp.NowDateTime.Month;
		m_Tips.SetActive(false);

		if (!LocalPlayerDatabase.GetPrefValue(GradeUnlockKey) && 
			LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.gradeUnlockLevel)
		{
			m_TipsTxt.text = Localization.OpenSeason;
		}
	}

	public void TryGradeButton(Delegates.VoidCallback onComplete)
	{
		int nextmothTime = UtcTimeStamp.NextMonthTimeStampUnix;
		// Fractional days left: if the gap is 1.5 times DAYSECOND, leftTime is 1.5.
		float leftTime = ((nextmothTime - UtcTimeStamp.Now) * 1.0f / UtcTimeStamp.DAYSECOND);
		// Branches are tested in order, so a day count below both thresholds takes the auto-popup
		// path and never the warning.
		if (leftTime <= 0)
		{
			onComplete();
		}
		else if (leftTime < LocalPlayerDatabase.Settings.autoPopupSeasonDays)
		{
			//自动弹出赛季信息界面的时间
			TryAutoPopupGradeInfoUI(onComplete);
		}
		else if (leftTime < LocalPlayerDatabase.Settings.warnSeasonOverDays)
		{
			//剩余时间小于警示天数，弹出警示信息
			TryShowSeasonTips((int)Mathf.Ceil(leftTime));
			// The warning only changes text, so the flow continues at once.
			onComplete();
		}
		else
		{
			onComplete();
		}
	}

	void OnClick()
	{
		// Stamping the click time keeps TryShowSeasonTips from refreshing the warning until
		// IsCrossDay reports a new day.
		LocalPlayerDatabase.SetPrefValue(WarnSeasonOverKey, UtcTimeStamp.Now);
		m_Tips.SetActive(false);
		if (!LocalPlayerDatabase.GetPrefValue(GradeUnlockKey))
		{
			LocalPlayerDatabase.SetPrefValue(GradeUnlockKey, true);
		}
	}

	void TryShowSeasonTips(int leftDays)
	{
		int lastWarnSeasonOverTime = LocalPlayerDatabase.GetPrefValueInt(WarnSeasonOverKey, 0);
		// 0 is the default for a pref that was never written, so the first check always updates
		// the text.
		if (lastWarnSeasonOverTime == 0 || UtcTimeStamp.IsCrossDay(lastWarnSeasonOverTime, UtcTimeStamp.Now, 1))
		{
			m_TipsTxt.text = string.Format(Localization.SeasonOverTipsFormat, leftDays);
		}
	}

	void TryAutoPopupGradeInfoUI(Delegates.VoidCallback onComplete)
	{
		int lastPopupTime = LocalPlayerDatabase.GetPrefValueInt(AutoPopupGradeInfoUIKey, 0);
		if (lastPopupTime == 0 || UtcTimeStamp.IsCrossDay(lastPopupTime, UtcTimeStamp.Now, 1))
		{
			// The time is saved before opening, so even when no AssetBundleButton exists this
			// still counts as today's popup.
			LocalPlayerDatabase.SetPrefValue(AutoPopupGradeInfoUIKey, UtcTimeStamp.Now);

			AssetBundleButton assetBtn = GetComponent<AssetBundleButton>();
			if (assetBtn != null)
			{
				assetBtn.onClickBtn();
				// The popup that is current right after onClickBtn gets onComplete as its one-shot
				// close handler, so the caller resumes when the player closes it.
				UIPopup currentPopup = UILobby.Current.CurrentPopup();
				currentPopup.OnCloseOnce = onComplete;
			}
			else
			{
				onComplete();
			}
		}
		else
		{
			onComplete();
		}
	}

	/// <summary>
	/// Checks level only, while Start also checks the unlock pref.
	/// </summary>
	public static bool GradeUnlock => LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.gradeUnlockLevel;
}
