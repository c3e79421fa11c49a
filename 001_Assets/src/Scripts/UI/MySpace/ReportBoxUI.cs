/*
 * Photo report popup. ShowReportBoxUI opens it and stores the photo and accused role on the shown
 * instance, and the player then picks a reason. Sending needs a reason plus non-zero photo and
 * role ids and a photo URL; on success it shows a tip and closes.
 */
using UnityEngine;
using GameMessages;

/// <summary>
/// 举报信
/// </summary>
public class ReportBoxUI : MonoBehaviour {
    ///<summary>
    ///举报理由ID
    ///</summary>
    int m_reasonId;

    ///<summary>
    ///照片编号
    ///</summary>
    int m_photoId;

    ///<summary>
    ///照片URL
    ///</summary>
    string m_photoUrl;

    ///<summary>
    ///被举报的玩家
    ///</summary>
    uint m_accusedRoleId;

    ///<summary>
    ///选择举报理由
    ///</summary>
    public void SelectReportReson(int resonId)
    {
        // Reason 0 is ignored and keeps the earlier choice, so a selection can be changed but
        // never cleared.
        m_reasonId = (resonId == 0 ? m_reasonId : resonId);
    }

    ///<summary>
    ///发送照片举报信息
    ///</summary>
    public void SendReportPhotoMsg()
    {
        // Without a reason only a tip appears; with photo data missing nothing happens at all.
        if(m_reasonId == 0)
        {
            UILobby.Current.ShowTips (Localization.HaveToChooseReportPhotoReason);
        }
        else if(m_photoId != 0 && m_photoUrl != null && m_accusedRoleId != 0)
        {
            SendReportPhoto(m_reasonId, m_photoId, m_photoUrl, m_accusedRoleId, OnReportPhotoSuccess);
        }
    }
    
    ///<summary>
    ///发送举报照片信息
    ///</summary>
    GameAsyncCallback SendReportPhoto(int reasonId, int photoId, string photoUrl, uint accusedRoleId, Delegates.VoidCallback onSuccess = null)
    {
        HttpRequestReportPhoto request = new HttpRequestReportPhoto();
        request.reasonId = reasonId;
		request.photoId = photoId;
        request.photoUrl = photoUrl;
        request.accusedRoleId = accusedRoleId;
        // The response handler only logs; onSuccess is what shows the tip and closes the popup.
        return GameHttpManager.Inst.Send (request, delegate(HttpResponseReportPhoto response) {
            Debugger.Log("ReportPhoto Success");
        }, onSuccess);
    }

    ///<summary>
    ///发送举报信息成功后回调
    ///</summary>
    protected void OnReportPhotoSuccess()
    {
        UILobby.Current.ShowTips(Localization.TipsReportSuccessed);
        GetComponent<UIPopup>().GoBack ();
    }

    ///<summary>
    ///显示举报UI
    ///</summary>
    public static void ShowReportBoxUI(ReportBoxUI prefab, int photoId, string photoUrl, uint accusedRoleId)
    {
		// Fields are set on the instance returned by CurrentPopup after Popup, not on the prefab
		// passed in.
		UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
		ReportBoxUI reportUI = UILobby.Current.CurrentPopup().GetComponent<ReportBoxUI>();
		reportUI.m_accusedRoleId = accusedRoleId;
		reportUI.m_photoId = photoId;
		reportUI.m_photoUrl = photoUrl;
	}

}
