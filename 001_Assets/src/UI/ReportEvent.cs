// Click events the game reports by name (LocalPlayerDatabase.ReportClickEvent).
public enum ReportEvent
{
	BuyMonthCard,
	BuyWeekCard
}
