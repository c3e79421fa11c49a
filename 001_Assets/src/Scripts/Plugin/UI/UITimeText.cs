/*
 * Formats durations and timestamps as localized text. Static helpers split a second count into
 * day, hour, minute and second fields and join the chosen ones with the Localization unit strings.
 * SetTime writes the full format to the attached Text. The timestamp formatters convert through
 * UtcTimeStamp with a fixed offset and choose a format by how far the timestamp is from now.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UITimeText : MonoBehaviour
{
	private const int minute = 60;

	private const int hour = 3600;

	private const int day = 86400;

	private Text m_Text;

	private void Awake()
	{
		this.m_Text = base.GetComponent<Text>();
	}

	public void SetTime(int seconds)
	{
		if (this.m_Text == null)
		{
			this.m_Text = base.GetComponent<Text>();
		}
		seconds = Mathf.Max(seconds, 0);
		if (this.m_Text != null)
		{
			this.m_Text.text = UITimeText.GetFormatTime(seconds);
		}
	}

	public static int GetDay(int seconds)
	{
		return seconds / 86400;
	}

	/// <summary>
	/// Gives the hour within the day, 0 to 23: 90061 seconds gives 1, while GetHourPure gives 25.
	/// </summary>
	public static int GetHour(int seconds)
	{
		return seconds % 86400 / 3600;
	}

	public static int GetHourPure(int seconds)
	{
		return seconds / 3600;
	}

	public static int GetMinute(int seconds)
	{
		return seconds % 3600 / 60;
	}

	public static int GetMinutePure(int seconds)
	{
		return seconds / 60;
	}

	public static int GetSecond(int seconds)
	{
		return seconds % 60;
	}

	public static string GetFormatTimeMinuteSecond(int seconds)
	{
		string text = string.Empty;
		seconds = Mathf.Max(0, seconds);
		int minutePure = UITimeText.GetMinutePure(seconds);
		int second = UITimeText.GetSecond(seconds);
		if (minutePure != 0)
		{
			text = string.Concat(new object[]
			{
				text,
				minutePure,
				Localization.Minute
			});
		}
		// Seconds are appended for every input, including 0: 120 gives 2 + Minute + 0 + Second.
		if (second >= 0)
		{
			text = string.Concat(new object[]
			{
				text,
				second,
				Localization.Second
			});
		}
		return text;
	}

	/// <summary>
	/// Shows at most two units. 90061 seconds gives 1 day 1 hour, and 3725 gives 1 hour 2 minutes,
	/// because minutes are dropped once there are days, and seconds are dropped once there are days
	/// or hours.
	/// </summary>
	public static string GetFormatTime(int seconds)
	{
		string text = string.Empty;
		seconds = Mathf.Max(0, seconds);
		int day = UITimeText.GetDay(seconds);
		int hour = UITimeText.GetHour(seconds);
		int minute = UITimeText.GetMinute(seconds);
		int second = UITimeText.GetSecond(seconds);
		if (day != 0)
		{
			text = string.Concat(new object[]
			{
				text,
				day,
				Localization.Day
			});
		}
		if (hour != 0)
		{
			text = string.Concat(new object[]
			{
				text,
				hour,
				Localization.Hour
			});
		}
		if (day == 0 && minute != 0)
		{
			text = string.Concat(new object[]
			{
				text,
				minute,
				Localization.Minute
			});
		}
		if (day == 0 && hour == 0 && second != 0)
		{
			text = string.Concat(new object[]
			{
				text,
				second,
				Localization.Second
			});
		}
		return text;
	}

	/// <summary>
	/// Returns only the largest non-zero unit among days, hours and minutes, optionally followed by
	/// Localization.Ago; under a minute it returns Localization.JustNowTxt. For example, 7200 gives
	/// 2 + Hour.
	/// </summary>
	public static string GetFormatTimeShort(int seconds, bool withAgo)
	{
		seconds = Mathf.Max(0, seconds);
		int day = UITimeText.GetDay(seconds);
		int hour = UITimeText.GetHour(seconds);
		int minute = UITimeText.GetMinute(seconds);
		int second;
		if (day != 0)
		{
			second = day;
			return string.Concat(new object[]
			{
				second,
				Localization.Day,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		if (hour != 0)
		{
			second = hour;
			return string.Concat(new object[]
			{
				second,
				Localization.Hour,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		if (minute != 0)
		{
			second = minute;
			return string.Concat(new object[]
			{
				second,
				Localization.Minute,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		return Localization.JustNowTxt;
	}

	public static string GetFormatTimeShort2(int seconds, bool withAgo = false)
	{
		seconds = Mathf.Max(0, seconds);
		int day = UITimeText.GetDay(seconds);
		int hour = UITimeText.GetHour(seconds);
		int minute = UITimeText.GetMinute(seconds);
		int num;
		if (day != 0)
		{
			// Days round up when any hours remain: 90000 seconds (1 day 1 hour) gives 2 days, but
			// 86460 (1 day 1 minute) stays 1 day.
			num = ((hour > 0) ? 1 : 0);
			return string.Concat(new object[]
			{
				day + num,
				Localization.Day,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		if (hour != 0)
		{
			num = hour;
			return string.Concat(new object[]
			{
				num,
				Localization.Hour,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		if (minute != 0)
		{
			num = minute;
			return string.Concat(new object[]
			{
				num,
				Localization.Minute,
				withAgo ? Localization.Ago : string.Empty
			});
		}
		// Below one minute the raw seconds are shown, without the Ago suffix.
		return string.Concat(new object[]
		{
			seconds,
			Localization.Second
		});
	}

	/// <summary>
	/// Checks from widest to narrowest. If IsCrossYear is true, it shows year, month and day.
	/// Otherwise, IsCrossDay with 2 shows month and day, and IsCrossDay with 1 shows
	/// Localization.Yesterday. Any other case shows only the time.
	/// </summary>
	public static string GetFormatTime2(int timestamp)
	{
		int now = UtcTimeStamp.Now;
		DateTime date = UtcTimeStamp.GetDate(timestamp, -18000);
		bool flag = UtcTimeStamp.IsCrossYear(timestamp, now);
		string result;
		if (flag)
		{
			// Hours and minutes are padded to two digits, so 9:05 renders as 09:05.
			result = string.Format(Localization.YearMonthDayFormat + " {3:00}:{4:00}", new object[]
			{
				date.Year,
				date.Month,
				date.Day,
				date.Hour,
				date.Minute
			});
		}
		else
		{
			if (UtcTimeStamp.IsCrossDay(timestamp, now, 2))
			{
				result = string.Format(Localization.MonthDayFormat + " {2:00}:{3:00}", new object[]
				{
					date.Month,
					date.Day,
					date.Hour,
					date.Minute
				});
			}
			else
			{
				if (UtcTimeStamp.IsCrossDay(timestamp, UtcTimeStamp.Now, 1))
				{
					result = string.Format("{0} {1:00}:{2:00}", new object[]
					{
						Localization.Yesterday,
						date.Hour,
						date.Minute
					});
				}
				else
				{
					result = string.Format("{0:00}:{1:00}", date.Hour, date.Minute);
				}
			}
		}
		return result;
	}

	public static string FormatDateTime(int timeStamp)
	{
		DateTime date = UtcTimeStamp.GetDate(timeStamp, -18000);
		return string.Format(Localization.MonthDayFormat + " {2:00}:{3:00}", new object[]
		{
			date.Month,
			date.Day,
			date.Hour,
			date.Minute
		});
	}

	/// <summary>
	/// forceXXFormat picks Localization.MonthDayFormat over MonthDayFormatX; both formats receive
	/// the month and then the day.
	/// </summary>
	public static string FormatDate(int timeStamp, bool forceXXFormat = true)
	{
		DateTime date = UtcTimeStamp.GetDate(timeStamp, -18000);
		bool flag = forceXXFormat;
		string result;
		if (flag)
		{
			result = string.Format(Localization.MonthDayFormat, date.Month, date.Day);
		}
		else
		{
			result = string.Format(Localization.MonthDayFormatX, date.Month, date.Day);
		}
		return result;
	}
}
