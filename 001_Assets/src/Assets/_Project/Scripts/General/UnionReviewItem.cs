/*
 * One row in the union join-request list. SetInfo stores the applicant's role ID, and each button
 * sends that ID with a status of 1 (agree) or 0 (disagree). When the request calls back, the row
 * asks the UnionReviewUI on the current popup to remove it.
 */
using UnityEngine;

public class UnionReviewItem : MonoBehaviour
{
    public ShowVipInfo m_ShowVipInfo;
    public UnityEngine.UI.Text m_AccountName;
    public RemoteTexture m_Icon;
    public UIStateImage m_Sex;
    public GradeItem m_Grade;
    public UnityEngine.UI.Button m_AgreeBtn;
    public UnityEngine.UI.Button m_DisagreeBtn;
    private int m_AgreeState;
    private uint m_PlayerID;
    /// <summary>
    /// Holds this component so the request callbacks can pass the row to DeleteReviewItem.
    /// </summary>
    private UnionReviewItem Item;

    private void Awake()
    {
        Item = this;
    }

    //是否同意入会
    public enum AgreeState
    {
        //拒绝
        Disagree = 0,
        //同意
        Agree = 1
    }

    //设置信息
    public void SetInfo(GameMessages.ReviewPlayerInfo info)
    {
        // Both button handlers send this ID, so SetInfo must run before either button is clicked.
        m_PlayerID = info.playerInfo.roleID;
        m_Icon.SetTexture(info.playerInfo.icon);
        m_AccountName.text = info.playerInfo.name;
        m_Sex.State = info.playerInfo.sex;
        m_Grade.SetGrade(info.grade);
    }

    //点击同意按钮
    public void OnClickAgreeBtn()
    {
        m_AgreeState = (int)AgreeState.Agree;
        SendUnionReviewStatus(m_PlayerID, m_AgreeState, () =>
        {
            // The row is removed from the list through this callback, not straight after sending.
            UILobby.Current.CurrentPopup().GetComponent<UnionReviewUI>().DeleteReviewItem(Item);
        });
    }

    //点击不同意按钮
    public void OnClickDisagreeBtn()
    {
        m_AgreeState = (int)AgreeState.Disagree;
        SendUnionReviewStatus(m_PlayerID, m_AgreeState, () => 
        {
            UILobby.Current.CurrentPopup().GetComponent<UnionReviewUI>().DeleteReviewItem(Item);
        });
    }

    //是否同意加入工会
    private GameMessages.GameAsyncCallback SendUnionReviewStatus(uint playerID, int agreeStatus, Delegates.VoidCallback onSuccess = null)
    {
        var request = new GameMessages.HttpRequestUnionReviewStatus();
        request.playerID = playerID;
        request.status = agreeStatus;

        // No response handler is given, so only the callback passed in reacts to the reply.
        return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionReviewStatus>
        (
            request,
            null,
            onSuccess
        );
    }
}
