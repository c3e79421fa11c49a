/*
 * Keeps one instance alive across scene loads and handles string results passed to it. A country
 * code is saved locally and sent to the server with the player's IP, an ad identifier is sent to
 * the server, and a store score string is reported as an event. ShowAd asks for an interstitial
 * ad. Server requests are sent without waiting for a reply.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Facebook.Unity;

public class IosResult : MonoBehaviour
{
    public static IosResult Inst;
    void Awake()
    {
        // When an instance is already registered, this later copy destroys its own object and
        // returns before overwriting Inst, so the first one stays.
        if(Inst!=null)
        {
            Destroy(this.gameObject);
            return;
        }

        Inst = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void GetCountryCodeResult(string resultStr)
    {
        // The code is stored both in the player's public info and in CountryCode, and only then
        // sent.
        LocalPlayerDatabase.PlayerInfo.publicInfo.area = resultStr;
        GameMessages.HttpRequestSaveIpAndArea httpRequestSaveIpAndArea = new GameMessages.HttpRequestSaveIpAndArea();
        httpRequestSaveIpAndArea.IP = LocalPlayerDatabase.PlayerInfo.publicInfo.ip;
        httpRequestSaveIpAndArea.area = resultStr;

        LocalPlayerDatabase.CountryCode = resultStr;

        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(httpRequestSaveIpAndArea);

    }    
    
    public void GetAdIDResult(string resultStr)
    {
        GameMessages.HttpRequestSaveAdID httpRequestSaveAdID = new GameMessages.HttpRequestSaveAdID();
        httpRequestSaveAdID.ADIDS = resultStr;

        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(httpRequestSaveAdID);

    }

    public void ShowAd()
    {
        AdSDKManager.Inst.OnShowInterstitialAd("TAG_INTERSTITIAL", null, "switchin");
    }

    public void SetAppStoreSocreResult(string resultStr)
    {                
        LocalPlayerDatabase.ReportEvent(
        GameMessages.Event.IOS_APPSTORE_SOURCE,
		resultStr,
		Application.identifier);

    }



}
