/// <summary>
/// Store row for a widget: coin and diamond costs, expiry time and renew value.
/// </summary>
public class HangWidgetStoreInfo : IdBased
{
    public string Name;
    public int HangWidgetID;
    public int costCoin;
    public int costDiamond;
    public int expiredTime;
    public int Renew;
}
