/*
 * Shows the logo unless the current Unix time in seconds lies strictly between BeginTime and
 * EndTime; inside that window the logo is hidden.
 */
using UnityEngine;

public class LoadingLogoCtrl : MonoBehaviour
{
	public GameObject Logo;

	public int BeginTime;

	public int EndTime;

	private void Awake()
	{
		double totalSeconds = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
		Logo.SetActive(totalSeconds <= 0.0 || !(totalSeconds > (double)BeginTime) || !(totalSeconds < (double)EndTime));
	}
}
