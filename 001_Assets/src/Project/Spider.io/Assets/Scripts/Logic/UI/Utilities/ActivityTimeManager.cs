/*
 * Finds the overall time span of the cloth-up activity by scanning the cloth activity table for
 * the earliest start and latest end across all rows.
 */
using UnityEngine;

public class ActivityTimeManager
{
	public ActivityTimeManager ()
	{
	}

	public static GameMessages.ActivityTime GetClothUpActivityTime(){
		GameMessages.ActivityTime activityTime = new GameMessages.ActivityTime ();
		activityTime.beginDate = 0;
		activityTime.endDate = 0;
		if (LocalResources.ClothActivityTable != null) {
			IdBasedList<ClothActivityInfo> items = LocalResources.ClothActivityTable;

			for (int i = 0; i < items.Count; i++) {
				// A value of 0 means "not set yet". For rows with start 100, end 200 and start 50,
				// end 300, the result is begin 50 and end 300.
				if(activityTime.beginDate==0 || items[i].StartTime<activityTime.beginDate){
					activityTime.beginDate = items[i].StartTime;
				}
				if(activityTime.endDate==0 || items[i].EndTime>activityTime.endDate){
					activityTime.endDate = items[i].EndTime;
				}
			}
		}
		// If the table is null or empty, both dates stay 0.
		return activityTime;
	}
}
