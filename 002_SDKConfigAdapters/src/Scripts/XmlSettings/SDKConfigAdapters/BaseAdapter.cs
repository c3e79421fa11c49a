/*
 * Abstract base for the channel adapters. It holds shared account, payment and server fields that
 * subclasses fill in, and it declares virtual capability flags and operations whose defaults
 * return false or do nothing. A subclass therefore overrides only what its channel supports. The
 * two Parse hooks turn a callback string into a success flag and may store account data on the
 * instance as they go.
 */
using UnityEngine;

public abstract class BaseAdapter
{
	/// <summary>
	/// OpenID, OpenKey and Pf are written by subclass login parsers and read later, for instance by
	/// QQGameAdapter.Payment.
	/// </summary>
	public string OpenID = string.Empty;
	public string OpenKey = string.Empty;
	public string Pf = string.Empty;
	public string PfKey = string.Empty;
	public int PlatformID;
	public int PayType;
    public string ServerReleaseUrl = string.Empty;
    public string ServerDevelopUrl = string.Empty;
    public string DataeyeID = string.Empty;

    protected BaseAdapter()
    {

	}


	public virtual bool PlatformLogin
    {
		get
        {
			return false;
		}
	}

	public virtual bool PayNeedLogin
    {
		get
        {
			return false;
		}
	}

	/// <summary>
	/// The adapters shown override only the getter, which returns their Name constant.
	/// </summary>
	public virtual string ChannelName
    {
		get;
		set;
	}

	public virtual bool SupportSwitchPayType 
	{
		get 
		{
			return false;
		}
	}

	public virtual bool SupportSwitchSDKAccount
	{
		get
		{
			return false;
		}
	}

	public virtual void Initialize()
	{
		
	}

	public virtual void GetAdvertisingID()
	{
		
	}

	public virtual void Login()
	{

	}

	public virtual void UploadRoleInfo(RoleParams roleParams)
	{

	}

	public virtual void Payment(PaymentParams paymentParams)
	{

	}

	public virtual void CheckPayment()
	{
		
	}
	
	public virtual void ConsumePurchase(string token)
	{
		
	}

	public virtual void Exit()
	{

	}

	public virtual void SwitchPayType()
	{

	}

	public virtual void ShowAd(string page)
	{
		
	}

	public virtual void ShowAd()
	{
		
	}

	public virtual void CloseAd()
	{
		
	}

	public virtual void ShowInterstitialAd(string page)
	{
		
	}

	public virtual void SetInterstitialAd(int i)
	{
		
	}

	public virtual void GetSkuDetails(string ids)
	{
		
	}
	public virtual void CheckHasAd(string page)
	{
		
	}

	public virtual void GetCountryCode(){

	}

	public virtual void TrackEvent(string eventStr){

    }

	/// <summary>
	/// Defaults to false, so a channel without its own login parsing reports failure.
	/// </summary>
	public virtual bool OnLoginParamsParse(string arg)
    {
        return false;
	}

	public virtual bool OnPaymentParamsParse(string arg)
    {
        return false;
	}
}
