/*
 * A test harness whose public methods, meant to be wired to UI buttons, each send one fixed
 * numeric command code and a JSON argument string to MetaUnity.invokeMeta; Start and Update do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

using GameActions;
using MiniJSON;

public class AdTest : MonoBehaviour
{

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void OnPlayInterstitialAd()
    {
        // The payload is a hand-escaped JSON literal, so a key or value change must keep the
        // escaped quotes intact or the receiver gets malformed JSON.
        MetaUnity.invokeMeta(1048579, "{\"page\":\"pause\",\"position\":\"1\",\"gapEnable\":\"false\"}");
    }

    public void OnPlayVideoAd()
    {
        MetaUnity.invokeMeta(2097154, "{\"page\":\"pause\"}");
    }

    public void OnPlayFacebookAnalysis()
    {
        MetaUnity.invokeMeta(9437185, "{\"appID\":\"YOUR_FACEBOOK_APP_ID\"}");
    }

    public void OnPlayAdjustAd()
    {
        MetaUnity.invokeMeta(10485761, 
            "{\"appToken\":\"appToken\",\"environment\":\"environment\"}");
    }

}
