/// <summary>
/// Immutable bundle of order data passed to each adapter's Payment. Each value is set once in the
/// constructor and exposed through a get-only property. Adapters read different subsets: for
/// example, BaiduAdapter uses ChargePointID, Amount, Desc and RoleID, while OfficialAdapter uses
/// only GoodsID and OrderInfo.
/// </summary>
public class PaymentParams
{
	private readonly string _OrderID;
	private readonly string _GoodsID;
	/// <summary>
	/// An int, which the adapters shown pass to their Java Payment calls without conversion.
	/// </summary>
	private readonly int _Amount;
	private readonly int _Count;
	private readonly string _RoleID;
	private readonly string _AccountName;
	private readonly string _Balance;
	private readonly string _Server;
	private readonly string _Desc;
	private readonly byte[] _ResData;
	private readonly string _TransNo;
    private readonly string _Signature;
    private readonly string _PayCallbackURL;
    private readonly string _ChargePointID;
    private readonly string _OrderInfo;

    /// <summary>
    /// The last six parameters are optional, with resData defaulting to null and the five strings
    /// to empty. A caller building a plain order passes only the first nine.
    /// </summary>
    public PaymentParams(
		string orderId,
		string goodsId,
		int amount,
		int count,
		string roleId,
		string accountName,
		string balance,
		string server,
		string desc,
		byte[] resData = null,
		string transNo = "",
		string signature = "",
        string payCallbackURL = "",
        string chargePointID = "",
	    string orderInfo = "")
	{
		_OrderID = orderId;
		_GoodsID = goodsId;
		_Amount = amount;
		_Count = count;
		_RoleID = roleId;
		_AccountName = accountName;
		_Balance = balance;
		_Server = server;
		_Desc = desc;
		_ResData = resData;
		_TransNo = transNo;
		_Signature = signature;
        _PayCallbackURL = payCallbackURL;
        _ChargePointID = chargePointID;
	    _OrderInfo = orderInfo;
    }

	public string OrderID
	{
		get { return _OrderID; }
	}

	public string GoodsID
	{
		get { return _GoodsID; }
	}

	public int Amount
	{
		get { return _Amount; }
	}

	public int Count
	{
		get { return _Count; }
	}

	public string RoleID
	{
		get { return _RoleID; }
	}

	public string AccountName
	{
		get { return _AccountName; }
	}

	public string Balance
	{
		get { return _Balance; }
	}

	public string Server
	{
		get { return _Server; }
	}

	public string Desc
	{
		get { return _Desc; }
	}

	public byte[] ResData
	{
		get { return _ResData; }
	}

	public string TransNo
	{
		get { return _TransNo; }
	}

	public string Signature
	{
		get { return _Signature; }
	}

    public string PayCallbackURL
    {
        get { return _PayCallbackURL; }
    }

    public string ChargePointID
    {
        get { return _ChargePointID; }
    }

	public string OrderInfo
	{
		get { return _OrderInfo; }
	}

    /// <summary>
    /// Formats eleven values in a fixed order. ResData is a byte array, so it prints as its type
    /// name, or as empty when null.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[PaymentParams: OrderID={0}, GoodsID={1}, Amount={2}, RoleID={3}, AccountName={4}, Balance={5}, Server={6}, Desc={7}, ResData={8}, TransNo={9}, Signature={10}]", OrderID, GoodsID, Amount, RoleID, AccountName, Balance, Server, Desc, ResData, TransNo, Signature);
    }
}
