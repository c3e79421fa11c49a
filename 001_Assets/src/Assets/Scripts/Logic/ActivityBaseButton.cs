/*
 * Shows the button inside a Unix-time window when player info exists and grade and level meet the
 * thresholds. It hides first, then uses Invoke to show now or later and to hide at the end. Both
 * times at zero means no window. OnDestroy cancels pending invokes.
 */
using UnityEngine;

public class ActivityBaseButton : MonoBehaviour
{
	private void OnDestroy()
	{
		CancelInvoke();
	}

	public void TryShowButton(GameMessages.ActivityTime time, int unlockGrade = 0, int unlockLevel = 0)
	{
		TryShowButton(time.beginDate, time.endDate, unlockGrade, unlockLevel);
	}

	public void TryShowButton(int startTime, int endTime, int unlockGrade = 0, int unlockLevel = 0)
	{
		Hide();
		GameMessages.HttpResponsePlayerInfo playerInfo = LocalPlayerDatabase.PlayerInfo;
		if (playerInfo != null && playerInfo.bestGrade >= unlockGrade && playerInfo.publicInfo.levelInfo.level >= unlockLevel && (startTime != 0 || endTime != 0))
		{
			int now = UtcTimeStamp.Now;
			if (startTime > now)
			{
				// Invoke delays are seconds. With now 1000, start 1060 and end 1120, Show runs in
				// 60 s and Hide in 120 s.
				Invoke("Show", startTime - now);
				if (endTime > startTime)
				{
					Invoke("Hide", endTime - now);
				}
			}
			else if (endTime > now)
			{
				Show();
				Invoke("Hide", endTime - now);
			}
		}
	}

	protected virtual void Show()
	{
		base.gameObject.SetActive(value: true);
	}

	protected virtual void Hide()
	{
		base.gameObject.SetActive(value: false);
	}
}
