/*
 * Lets a union choose whether joining needs review. The stored setting is loaded into the toggle
 * on enable and changed only locally while the toggle flips. It is sent to the server when the
 * panel is disabled, and only if it differs from the stored value; the union info is then
 * refetched.
 */
using UnityEngine;

public class UnionSettingUI : MonoBehaviour
{
    public UIToggleButton m_NeedReviewToggle;
    private int m_NeedReview;
    private int m_UnionID;

    //是否接受审核
    public enum NeedReview
    {
        //不需要
        UnNeed = 0, 
        //需要
        Need
    }

    private void OnEnable()
    {
        //拉去数据
        m_NeedReview = LocalPlayerDatabase.PlayerUnionInfo.unionPublicinfo.needReview;
        // Any stored value other than 0 shows the toggle as on.
        m_NeedReviewToggle.m_IsOn = m_NeedReview == (int)NeedReview.UnNeed ? false : true;
    }

    private void Start()
    {
        var info = LocalPlayerDatabase.PlayerUnionInfo;
        m_UnionID = info.unionPublicinfo.id;
    }

    //是否接受审核开关
    public void OnToggleChanged()
    {
        m_NeedReview = m_NeedReviewToggle.m_IsOn ? (int)NeedReview.Need : (int)NeedReview.UnNeed;
    }

    private void OnDisable()
    {
        // Example: with a stored 0, turning the toggle on gives 1, which differs, so the request
        // is sent. Turning it back to 0 before closing sends nothing.
        if (m_UnionID != 0 && m_NeedReview != LocalPlayerDatabase.PlayerUnionInfo.unionPublicinfo.needReview)
        {
            SendUnionNeedReview(m_UnionID, m_NeedReview, () =>
            {
                LocalPlayerDatabase.RefreshPlayerUnionInfo();
            });
        }
        else
        {
            Debugger.LogWarning("UnionID is 0");
        }
    }

    //是否接受审核
    private GameMessages.GameAsyncCallback SendUnionNeedReview(int unionID, int needReview, Delegates.VoidCallback onSuccess = null)
    {
        var request = new GameMessages.HttpRequestUnionNeedReview();
        request.needReview = needReview;

        return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionNeedReview>
        (
            request,
            null,
            onSuccess
        );
    }
}
