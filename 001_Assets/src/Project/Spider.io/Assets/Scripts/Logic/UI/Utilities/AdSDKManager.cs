/*
 * A lazily created, persistent singleton for rewarded and interstitial ads, forwarding requests to
 * AndroidSDKAdapter. CheckHasAd first applies local daily or time-based limits stored in
 * PlayerPrefs for the given award type and the server-side ad count, then asks the adapter whether
 * an ad is ready. ShowAd and OnShowInterstitialAd pause background music while an ad plays and
 * resume it in both the success and close callbacks. m_CurTag stops the same ad scene from being
 * shown twice at once.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdSDKManager : MonoBehaviour
{

	public bool DEBUG_MODEL = false;

	public const string TAG_OPEN_BOX = "TAG_OPEN_BOX";
	public const string TAG_STORE = "TAG_STORE";
	public const string TAG_BOTTLE = "TAG_BOTTLE"; //大瓶豆子
	public const string TAG_LUCKYTOYAD = "TAG_LUCKYTOYAD";
	public const string TAG_SUMMARY_GOLD_MULTIPLE = "TAG_SUMMARY_GOLD_MULTIPLE";
	public const string TAG_ENDLESS_REVIVE = "TAG_ENDLESS_REVIVE";
	public const string TAG_INTERSTITIAL = "TAG_INTERSTITIAL";//插屏广告

	/// <summary>
	/// Holds the ad scene now showing, and is reset to EMPTY when that ad's success or close
	/// callback runs.
	/// </summary>
	GameMessages.AdScene m_CurTag;
	public float m_TimeInterval = 5f;
	float m_LastEscapeTime = 0;
	private static AdSDKManager instance;
	/// <summary>
	/// The first access creates a GameObject that survives scene loads and adds this component to
	/// it.
	/// </summary>
	public static AdSDKManager Inst{
		get{
			if(instance==null){
				GameObject instanceGo = new GameObject ("AdSDKManager");
				GameObject.DontDestroyOnLoad (instanceGo);
				instance = instanceGo.AddComponent<AdSDKManager> ();
			}
			return instance;
		}
	}

	public void Initialize()
	{
	}
	void Update(){
		if (m_CurTag == GameMessages.AdScene.EMPTY && Time.time - m_LastEscapeTime > m_TimeInterval) {
			m_CurTag = GameMessages.AdScene.EMPTY;
		}
	}

	public void ShowMediationTestSuite()
	{

	}

	public void SetCurrentUserInfo()
	{
	}

	/// <summary>
	/// Only the two award types below are handled; for any other type neither onYes nor onNo is
	/// invoked.
	/// </summary>
	public void CheckHasAd(GameMessages.ADawardType type ,UnityEngine.Events.UnityAction onYes, UnityEngine.Events.UnityAction onNo){
		switch (type) {
		case GameMessages.ADawardType.AD_FREEMODE_SKIN:
			{
                // The key includes today's date, in the short "d" format, so this count starts
                // again from 0 on each new day.
                var key = LocalPlayerDatabase.LoginInfo.roleID + "_GetFreeSkinADofDay" + UtcTimeStamp.NowDateTime.ToString("d");
                var GetFreeSkinADofDayCount = PlayerPrefs.GetInt(key);
                var GetFreeSkinADofDayTime = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_GetFreeSkinADofDayTime");
                // More than 2 free-skin ads today means no ad is offered.
                if (GetFreeSkinADofDayCount > 2)
                {
                    onNo.Invoke();
                    return;
                }
                var GetFreeSkinADofDayClose = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_GetFreeSkinADofDayClose");
                var GetFreeSkinADofDayCloseTime = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_GetFreeSkinADofDayCloseTime");
                if (!UtcTimeStamp.IsCrossDay(GetFreeSkinADofDayCloseTime, UtcTimeStamp.Now, 3) && GetFreeSkinADofDayCount > 3)
				{
					onNo.Invoke();
					return;
				}

				GameMessages.ADdataInfo addataInfo = LocalPlayerDatabase.GetADdataInfo (GameMessages.ADawardType.AD_FREEMODE_SKIN);
				// The server-side data must show ads left today and a non-zero award value.
				if (addataInfo.adCntTdy <= 0 || addataInfo.awardValue== 0) {
					onNo.Invoke ();
					return;
				}

				CheckHasAd(onYes, onNo);
			}
			break;
		case GameMessages.ADawardType.AD_SUMMARY_DIAMOND:
			{
                var GetADSUMMARYDIAMONDTime = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_AD_SUMMARY_DIAMOND_Time");

                var GetADSUMMARYDIAMONDCount = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_AD_SUMMARY_DIAMOND_Count");
                // 8 * 3600 = 28800 seconds. After more than 3 of these ads, another is refused
                // until 8 hours have passed since the stored time.
                if (GetADSUMMARYDIAMONDCount >3 && UtcTimeStamp.Now - GetADSUMMARYDIAMONDTime < 8 * 3600)
				{
					onNo.Invoke();
					return;
				}

				GameMessages.ADdataInfo addataInfo = LocalPlayerDatabase.GetADdataInfo (GameMessages.ADawardType.AD_SUMMARY_DIAMOND);
				// Unlike the skin case, only the remaining daily count is checked here, not the
				// award value.
				if (addataInfo.adCntTdy <= 0 ) {
					onNo.Invoke ();
					return;
				}

				CheckHasAd(onYes, onNo);
			}
			break;

		}
	}

	/// <summary>
	/// The adapter answers with a string, and only the exact value "true" counts as an ad being
	/// available.
	/// </summary>
	public void CheckHasAd(UnityEngine.Events.UnityAction onYes, UnityEngine.Events.UnityAction onNo){
		AndroidSDKAdapter.Instance.CheckHasAd ("pause", (resultStr) => {
			if(resultStr=="true"){
				onYes.Invoke();
			}else{
				onNo.Invoke();
			}
		});
	}

	/// <summary>
	/// A second request for the tag that is already showing is ignored until that ad's callback
	/// resets m_CurTag.
	/// </summary>
	public void ShowAd(GameMessages.AdScene tag, UnityAction onSuccess, UnityAction adClosed=null){
		if (m_CurTag == tag) {
			return;
		}

		m_CurTag = tag;

        // The music is resumed in both callbacks below, provided BGMCtrl still reports that it is
        // playing.
        if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
        {
            BGMCtrl.Inst.Pause(true);
        }

        // The first callback runs onSuccess. adClosed is cleared here only inside this closure.
        AndroidSDKAdapter.Instance.ShowAd("pause", () => {
            if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }

            if (onSuccess != null)
            {
                onSuccess();
            }
            m_CurTag = GameMessages.AdScene.EMPTY;
            adClosed = null;
        }, () => {
            if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }

            m_CurTag = GameMessages.AdScene.EMPTY;

            if (adClosed != null)
            {
                adClosed();
            }
        });
	}

	/// <summary>
	/// If LocalPlayerDatabase refuses an interstitial, the method returns without invoking
	/// onSuccess.
	/// </summary>
	public void OnShowInterstitialAd(string tag, UnityAction onSuccess = null, string adPage="switchin") {
		if (!LocalPlayerDatabase.CanShowInterstitialAd())
		{
			return;
		}
        if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
        {
            BGMCtrl.Inst.Pause(true);
        }
		// Both the success callback and the close callback call onSuccess, so the caller carries
		// on whether or not the ad was watched.
		AndroidSDKAdapter.Instance.ShowInterstitialAd(adPage, () => {
            if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }

            if (onSuccess != null)
            {
                onSuccess();
            }
		}, () => {
            if (BGMCtrl.Inst != null && BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }

            if (onSuccess != null)
            {
                onSuccess();
            }
		});
    }

	public void AdPlayComplete(string page)
    {
    }
}
