/*
 * Lights a red dot when a match reward can be claimed. Each time the object is enabled it requests
 * award info and checks both the preliminary and the finals result.
 */
using UnityEngine;

public class MatchCheckAward : MonoBehaviour {


    public GameObject m_RedPoint;

    void Start() {

    }
    void OnEnable() {
        GameHttpManager.Inst.Send(new GameMessages.HttpRequestMatchAwardInfo(), delegate (GameMessages.HttpResponseMatchAwardInfo info) {
            ShowAwardData(info);
        });
    }
    void ShowAwardData(GameMessages.HttpResponseMatchAwardInfo info) {
        // A stage counts only with a rank index of 0 or more and a positive box id.
        if (((info.myRankIndex > -1 && info.boxId > 0) || (info.finalsMyRankIndex > -1 && info.finalsBoxId > 0))) {
            m_RedPoint.SetActive(true);
        } else {
            m_RedPoint.SetActive(false);
        }
    }

    void Update() {

    }


}
