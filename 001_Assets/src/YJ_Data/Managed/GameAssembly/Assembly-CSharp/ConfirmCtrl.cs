/*
 * Persistent singleton that owns the prefab references for confirmation dialogs and opens them by
 * type. For most types ShowConfirmUI pushes a UIPopup through the lobby and then configures the
 * component on the popup now on top. Expiry notices are instead instantiated as new objects under
 * the expiry tips panel. The controller also checks gold and diamond amounts, spawns a finger
 * pointer, and runs a static pass over owned skins. That pass raises expired and soon-expired
 * notices and switches away from a current skin whose time is used up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;
using DG.Tweening;

public class ConfirmCtrl : MonoBehaviour {
	public UIPopup m_BuyConfirmUI;
	public UIPopup m_ComposeConfirmUI;
	public UIPopup m_GoldNotenoughConfirmUI;
	public UIPopup m_DiamondNotenoughConfirmUI;
	public UIPopup m_PieceNotenoughConfirmUI;
    public UIPopup m_ConfirmConsumeUI;
    public UIPopup m_SellConfirmUI;
    public UIPopup m_ConfirmResidenceAwardUI;
    public UIPopup m_SugarBeanNotEnoughConfirmUI;//白糖币不足弹窗
    public UIPopup m_ObtainChannelUI;
	public UIPopup m_ExchangePiecePromptUI;
    public UIPopup m_OrnamentComposePromptUI;
	public UIPopup m_UsingSkinPromptUI;
	public UIPopup m_GradeActivityPrompt;
	public UIPopup m_RealNameRegisterPromptUI;
	public UIPopup m_RealNameRegisterUI;
    public UIPopup m_RenewPendantUI;
    public UIPopup m_ConfirmRefuseInvitationUI;
    public UIPopup m_RecordingUI;
    public UIPopup m_SetingLabelUI;
    public UIPopup m_InfiniteReliveUI;
    public UIPopup m_AdWeekendGiftsUI;
    public UIPopup m_AdCompetitionStrengtheningUI;//对战强化UI
    public UIPopup m_ConfirmBackLobbyUI;
    public UIPopup m_FreeModeNetPromptUI;
    public UIPopup m_GetFreeSkinAD_UI;
    public UIPopup m_GetFreeLuckyToyAD_UI;
	public UIPopup m_OffLineLogin_UI;
	public UIPopup m_EncourageLoginExplain;

	/// <summary>
	/// Prefabs in this group are instantiated as fresh objects by ShowConfirmUI rather than pushed
	/// as popups, so each call adds another instance.
	/// </summary>
	public GameObject m_SoonExpireConfirmUI;
	public GameObject m_ExpireConfirmUI;
    public GameObject m_VipSoonExpireConfirmUI;
    public GameObject m_PendanExpireConfirmUI;
    public GameObject m_DirectionalGiftSoonExpireUI;
    public GameObject m_SkinExpireConfirmUI;


    [HideInInspector]
    public GameObject m_TipUI;
    public GameObject m_FingerUI;

    /// <summary>
    /// Set by the first Awake. Static callers such as ValidateLocalOwnedSkin depend on it being
    /// set.
    /// </summary>
    public static ConfirmCtrl Inst;

    /// <summary>
    /// The first instance claims Inst and survives scene loads. Any later instance destroys its own
    /// GameObject, so only one controller ever stays alive.
    /// </summary>
    void Awake()
    {
        if (ConfirmCtrl.Inst != null ) {
			GameObject.Destroy(gameObject);
			return;  
		}
		Inst = this;
		GameObject.DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// A count equal to the need is enough. For example, 50 against 50 returns true, while 49
	/// against 50 shows the tip and returns false.
	/// </summary>
	public bool IsDiamondEnough(int curAmount, int needAmount)
	{
		bool flag = true;
		if(curAmount < needAmount)
		{
			flag = false;
            UILobby.Current.ShowTips("Your diamond is not enough");
		}

		return flag;
	}

	/// <summary>
	/// Same rule as for diamonds: only a count strictly below the need fails, and that failure
	/// shows a tip.
	/// </summary>
	public bool IsGoldEnough(int curAmount, int needAmount)
	{
		bool flag = true;
		if(curAmount < needAmount)
		{
			flag = false;
            UILobby.Current.ShowTips("Your gold is not enough");
		}
		
		return flag;
	}

	/// <summary>
	/// Each case reads data differently: Buy and Compose unbox it to int, SugarBeanNotenough
	/// unboxes it to long, and VipSoonExpire, WeekCardSoonExpire and ConfirmConsume call ToString
	/// on it, so those cases need non-null data of the right type. Types without a case do nothing.
	/// </summary>
	public void ShowConfirmUI(GameMessages.ConfirmType type, object data = null, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, object data2 = null)
	{
		switch(type)
		{
			case GameMessages.ConfirmType.Buy:				
                     UILobby.Current.Popup(m_BuyConfirmUI);
                     // CurrentPopup returns the popup just pushed, so configuration must come
                     // after Popup.
                     UILobby.Current.CurrentPopup().GetComponent<ConfirmBuy>().ShowConfirmInfo(data, onSuccess);

				break;
			
			case GameMessages.ConfirmType.Compose:								
					UILobby.Current.Popup(m_ComposeConfirmUI);									
					UILobby.Current.CurrentPopup().GetComponent<ConfirmCompose>().ShowConfirmInfo (data, onSuccess);

				break;
			
			case GameMessages.ConfirmType.GoldNotenough:
					UILobby.Current.Popup (m_GoldNotenoughConfirmUI);
				break;
			
			case GameMessages.ConfirmType.DiamondNotenough:
					UILobby.Current.Popup (m_DiamondNotenoughConfirmUI);
				break;
				
			case GameMessages.ConfirmType.PieceNotenough:																	
					UILobby.Current.Popup (m_PieceNotenoughConfirmUI);	
					UILobby.Current.CurrentPopup().GetComponent<PieceNotenoughConfirm>().ShowConfirmInfo(data);
				break;
			
			case GameMessages.ConfirmType.Expire:
                    GameObject toolExpire = GameObject.Instantiate(m_ExpireConfirmUI);
                    // Passing false keeps the prefab's local layout under the panel instead of its
                    // world position.
                    toolExpire.transform.SetParent(ExpireTipsPanelUI.m_ExpireTipsPanelTransform, false);
                    toolExpire.GetComponent<ExpireConfirm>().ShowInfo(data);
				break;
				
			case GameMessages.ConfirmType.SoonExpire:
                    GameObject toolSoonExpire = GameObject.Instantiate(m_SoonExpireConfirmUI);
                    toolSoonExpire.transform.SetParent(ExpireTipsPanelUI.m_ExpireTipsPanelTransform, false);
                    toolSoonExpire.GetComponent<SoonExpireConfirm>().ShowInfo(data);
				break;

            case GameMessages.ConfirmType.VipSoonExpire://VIP会员过期提醒UI
                GameObject vipSoonExpire= GameObject.Instantiate(m_VipSoonExpireConfirmUI);
                    vipSoonExpire.transform.SetParent(ExpireTipsPanelUI.m_ExpireTipsPanelTransform, false);
                    vipSoonExpire.GetComponent<VipSoonExpireConfirm>().ShowInfo(data.ToString());
		        break;

            case GameMessages.ConfirmType.WeekCardSoonExpire://周卡会员会过期前，引导续费
				// Week-card notices reuse the VIP prefab and component, differing only in the data
				// passed.
				GameObject WeekCardSoonExpire = GameObject.Instantiate(m_VipSoonExpireConfirmUI);
                    WeekCardSoonExpire.transform.SetParent(ExpireTipsPanelUI.m_ExpireTipsPanelTransform, false);
                    WeekCardSoonExpire.GetComponent<VipSoonExpireConfirm>().ShowInfo(data.ToString());
                break;

			case GameMessages.ConfirmType.ConfirmConsume:
					UILobby.Current.Popup(m_ConfirmConsumeUI);
					UILobby.Current.CurrentPopup().GetComponent<ConfirmConsume>().ShowConfirmInfo(data.ToString(), onSuccess);
				break;
				
			case GameMessages.ConfirmType.Sell:				
					UILobby.Current.Popup (m_SellConfirmUI);
					UILobby.Current.CurrentPopup().GetComponent<ConfirmSell> ().ShowConfirmInfo(data, onSuccess);
				break;
				
			case GameMessages.ConfirmType.ConfirmResidenceAward:
					UILobby.Current.Popup (m_ConfirmResidenceAwardUI);
					UILobby.Current.CurrentPopup ().GetComponent<ConfirmResidenceAward> ().ShowConfirmInfo (data, onSuccess);
				break;
			
			case GameMessages.ConfirmType.ObtainChannel:
					UILobby.Current.Popup (m_ObtainChannelUI);
					UILobby.Current.CurrentPopup ().GetComponent<ObtainChannel> ().ShowConfirmInfo (data, onSuccess);
				break;

            case GameMessages.ConfirmType.SugarBeanNotenough://白糖币不足弹窗
                // Only this case checks its prefab for null; if it is unset, the call does
                // nothing. The cast needs a boxed long, and a boxed int would throw.
                if (m_SugarBeanNotEnoughConfirmUI != null)
                {
                    UILobby.Current.Popup(m_SugarBeanNotEnoughConfirmUI);
                    UILobby.Current.CurrentPopup().GetComponent<SugarBeanNotEnoughUI>().ShowConfirmInfo((long)data, onSuccess, onFailure);
                    }
                break;
			case GameMessages.ConfirmType.ExchangePiecePrompt:
					UILobby.Current.Popup (m_ExchangePiecePromptUI);

				break;
			case GameMessages.ConfirmType.GradeActivityPrompt:
					UILobby.Current.Popup (m_GradeActivityPrompt);
				break;	

			case GameMessages.ConfirmType.UsingSkinPrompt:
				UILobby.Current.Popup (m_UsingSkinPromptUI);
				UILobby.Current.CurrentPopup().GetComponent<UsingSkinPrompt>().ShowConfirmInfo (data, onSuccess, onFailure);
				break;

			case GameMessages.ConfirmType.RealNameRegisterPrompt:
					UILobby.Current.Popup(m_RealNameRegisterPromptUI);
				break;
			case GameMessages.ConfirmType.RealNameRegister:
					UILobby.Current.Popup (m_RealNameRegisterUI);
				UILobby.Current.CurrentPopup().GetComponent<RealNameRegister>().ShowConfirmInfo (data, onSuccess, onFailure);
				break;
            case GameMessages.ConfirmType.RenewPendant:
                UILobby.Current.Popup(m_RenewPendantUI);
                UILobby.Current.CurrentPopup().GetComponent<RenewPendantUI>().ShowConfirmInfo(data, onSuccess, onFailure);
                break;
            case GameMessages.ConfirmType.PendantExpire:
                GameObject pendanExpire = GameObject.Instantiate(m_PendanExpireConfirmUI);
                pendanExpire.transform.SetParent(ExpireTipsPanelUI.m_ExpireTipsPanelTransform, false);
                pendanExpire.GetComponent<PendanExpireUI>().ShowInfo(data);
                break;
            case GameMessages.ConfirmType.RefuseInvitation:
                UILobby.Current.Popup(m_ConfirmRefuseInvitationUI);
                break;
            case GameMessages.ConfirmType.Recording:
                UILobby.Current.Popup(m_RecordingUI);
                UILobby.Current.CurrentPopup().GetComponent<SoundRecordingUI>().ShowConfirmInfo(onSuccess);
                    break;
            case GameMessages.ConfirmType.SetingLabel:
                UILobby.Current.Popup(m_SetingLabelUI);
                UILobby.Current.CurrentPopup().GetComponent<SetingLabelUI>().ShowConfirmInfo(data,onSuccess);
                break;
            case GameMessages.ConfirmType.InfiniteRelive:
                UILobby.Current.Popup(m_InfiniteReliveUI);
                UILobby.Current.CurrentPopup().GetComponent<InfiniteReliveUI>().ShowConfirmInfo(onSuccess, onFailure);
                break;
            case GameMessages.ConfirmType.AdWeekendGifts:
                UILobby.Current.Popup(m_AdWeekendGiftsUI);
                UILobby.Current.CurrentPopup().GetComponent<AdWeekendGiftsUI>().ShowConfirmInfo(onSuccess, onFailure);
                break;

            case GameMessages.ConfirmType.AdCompetitionStrengthening:
                UILobby.Current.Popup(m_AdCompetitionStrengtheningUI);
                UILobby.Current.CurrentPopup().GetComponent<AdCompetitionStrengtheningUI>().ShowConfirmInfo(onSuccess, onFailure);
                break;
            case GameMessages.ConfirmType.IngameBackLobby:
                UILobby.Current.Popup(m_ConfirmBackLobbyUI);
                break;
            case GameMessages.ConfirmType.FreeModeNetPrompt:
                UILobby.Current.Popup(m_FreeModeNetPromptUI);
                UILobby.Current.CurrentPopup().GetComponent<PromptBase>().ShowConfirmInfo(onSuccess, onFailure);
                break;
            case GameMessages.ConfirmType.GetFreeSkinAD:
                UILobby.Current.Popup(m_GetFreeSkinAD_UI);
                UILobby.Current.CurrentPopup().GetComponent<GetFreeSkinAD_UI>().ShowConfirmInfo(data, onSuccess, onFailure);
                // The click event is reported after the popup is shown and configured.
                LocalPlayerDatabase.ReportClickEvent(((int)GameMessages.ClickEvent.GET_FREE_SKIN_POP_UP).ToString(), string.Empty);
                break;
            case GameMessages.ConfirmType.GetFreeLuckyToyAD:
                UILobby.Current.Popup(m_GetFreeLuckyToyAD_UI);
                UILobby.Current.CurrentPopup().GetComponent<GetFreeLuckyToyAD_UI>().ShowConfirmInfo(onSuccess, onFailure);
                LocalPlayerDatabase.ReportClickEvent(((int)GameMessages.ClickEvent.GET_FREE_TOY_POP_UP).ToString(), string.Empty);
                break;
			case GameMessages.ConfirmType.OffLineLogin:
				// Both offline tips appear only when offline with null data; the popup opens
				// either way.
				if (OfflineManager.Inst.IsOffline && data == null) {
					UILobby.Current.ShowTips (Localization.OfflinePrompt);
					UILobby.Current.ShowTips (Localization.OfflinePrompt2);
				}
				UILobby.Current.Popup(m_OffLineLogin_UI);
				break;
			case GameMessages.ConfirmType.EncourageLoginExplain://鼓励登录弹窗
				UILobby.Current.Popup(m_EncourageLoginExplain);
				break;
		}
	}

    public GameObject CreateTip(string text, Transform creatParent, Vector3 pos)
    {   
        return null;
    }

    /// <summary>
    /// Creates the pointer as a child of the given parent, so pos is relative to that parent.
    /// </summary>
    public GameObject CreateFinger(Transform creatParent, Vector3 pos)
    {
        GameObject ui = Instantiate(m_FingerUI, creatParent);
        ui.transform.localPosition = pos;

        return ui;
    }
    /// <summary>
    /// 显示定向礼包界面
    /// </summary>
    private void ShowDirectionalGiftUI()
    {
        //定向礼包
        UILobby.Current.Popup(ResourcePrefabsManager.GetUIPopup(GameMessages.OpenModuleType.DirectionalGift));
    }

    /// <summary>
    /// Static, but it shows dialogs through Inst, so the singleton must exist. For each ID the
    /// local check returns, a skin no longer owned gets an Expire notice and leaves
    /// SoonExpiredList. A still-owned skin gets a SoonExpire notice only the first time it is seen,
    /// because its ID is then added to the list.
    /// </summary>
    public static void ValidateLocalOwnedSkin()
    {
        GameMessages.HttpResponsePlayerInfo info = LocalPlayerDatabase.PlayerInfo;
        if (info == null)
        {
            return;
        }

        //修复皮肤过期问题
        List<int> ids = LocalPlayerDatabase.ValidateLocalOwnedSkin();
        foreach(var x in ids)
        {
            GameMessages.SkinInfo skin = LocalPlayerDatabase.FindSkinsOwnedItemInfo(x);
            if(skin == null)
            {
                Inst.ShowConfirmUI(GameMessages.ConfirmType.Expire, x);
                if(StoreData.SoonExpiredList.Contains(x))
                {
                    StoreData.SoonExpiredList.Remove(x);
                }
            }
            else if(!StoreData.SoonExpiredList.Contains(x))
            {
                Inst.ShowConfirmUI(GameMessages.ConfirmType.SoonExpire, x);
                StoreData.SoonExpiredList.Add(x);
            }
        }
        // Only an expiredTimeLeft of exactly 0 triggers this, and only while at least one skin is
        // owned. The player is told, and the current skin switches to the first owned skin.
        if(info.currentSkin.expiredTimeLeft == 0 && info.skinsOwned.Length > 0)
        {
            string str = string.Format(Localization.MsgBoxSkinExpired, LocalResources.SkinTable.Get(info.currentSkin.skinID).Name);
            UILobby.Current.ShowMessageBoxOK(str, Localization.MsgBoxOK, Localization.MsgBoxTitle, null, true);
            LocalPlayerDatabase.ChangeSkin(info.skinsOwned[0].skinID);
        }	
	}

}
