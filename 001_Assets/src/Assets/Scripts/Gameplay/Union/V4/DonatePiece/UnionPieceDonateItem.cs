/*
 * Fills one row of the union piece-donation list from a server record and sends donation requests
 * for it. SetInfo copies the record's counts into fields, hides the donate button on the local
 * player's own request, picks the coin and liveness shown in the tip by skin quality, and
 * registers CanDonate, OnDonate and OnFinalDonate with the continuous-click button. Single clicks
 * go through OnClickDonateBtn, which m_WaitDonate gates until the request succeeds or fails. A
 * successful request refreshes assets and then the shared donation list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UnionPieceDonateItem : MonoBehaviour
{
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_PlayerIcon;
    public UIStateImage m_Sex;
    public CommonHelpPopupUI m_CommonHelpUI;
    public PlayerSpaceButton m_PlayerSpaceButton;

    public Image m_PieceIcon;
    public Text m_PieceLable;
    public List<Color> m_SkinNameColorList;
    public Text m_PiecePro;
    public UIStateItem m_DonateBtn;
    public Image m_ProcessImage;
    public UIContinuousClickButton m_ContinuousButton;
    
    Delegates.VoidCallback OnDonatePieceSuccess;
    private GameMessages.SkinStoreItemInfo m_SkinStoreItemIn;
    private uint m_PlayerID;
    private int m_DonatePieceID;

    /// <summary>
    /// Remaining donations the server allows for this request; CanDonate subtracts the pending
    /// count from it.
    /// </summary>
    private int m_CanDonate;
    private int m_getPieceNum;
    private int m_totalPieceNum;
    /// <summary>
    /// Pieces of this skin the local player owns, 0 when no SkinPieceInfo is found.
    /// </summary>
    private int m_HavePieceNum;
    private int m_Coin;
    private int m_Liveness;
    /// <summary>
    /// True while no single-click request is in flight; OnClickDonateBtn clears it and SetCanDonate
    /// sets it again on success or failure.
    /// </summary>
    private bool m_WaitDonate = true;
    public void SetInfo(GameMessages.UnionDonatePieceInfo info)
    {
        // The drop item's TypeId serves both to find the player's own piece count and to look up
        // the skin quality further down.
        DropItem _dropItem = LocalResources.DropItemTable.Find(info.pieceID);
        GameMessages.SkinPieceInfo _skinInfo = LocalPlayerDatabase.FindSkinPieceInfo(_dropItem.TypeId);
        m_PieceLable.text = _skinInfo != null ? StringUtility.FormatAmount(_skinInfo.pieceNum) : "0";
        m_HavePieceNum = _skinInfo != null ? _skinInfo.pieceNum : 0;
        m_PieceIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.DropItemTable.Find(info.pieceID).Icon);
        m_getPieceNum = info.getPieces;
        m_totalPieceNum = info.totalPieces;
        m_DonatePieceID = info.pieceDonateId;
        m_PiecePro.text = m_getPieceNum + "/" + m_totalPieceNum;
        // Float division, so 3 of 10 pieces gives a fillAmount of 0.3.
        float proNum = (float)m_getPieceNum / (float)m_totalPieceNum;
        m_ProcessImage.fillAmount = proNum;

        m_CanDonate = info.canDonate;
        m_PlayerID = info.player.roleID;
        m_PlayerSpaceButton.SetPlayerID(m_PlayerID);

        if(m_ShowVipInfo != null )
        {
        }
        m_AccountName.text = info.player.name;
        // The local player's own row takes the icon from local PlayerInfo instead of the record.
        m_PlayerIcon.SetTexture(
            m_PlayerID == LocalPlayerDatabase.LoginInfo.roleID
            ? LocalPlayerDatabase.PlayerInfo.publicInfo.icon
            : info.player.icon,
            null);
        m_Sex.State = info.player.sex;

        //set the donate btn active
        m_DonateBtn.gameObject.SetActive((info.player.roleID == LocalPlayerDatabase.LoginInfo.roleID) ? false : true);

        CheckDonateStatus();

        // Quality 0 and 2 give 100 coin and 1 liveness, 3 gives 200 and 2, any other quality 0 and
        // 0; these values are used only in OnDonate's tip.
        switch (LocalResources.SkinTable.Find(_dropItem.TypeId).Quality)
        {
            case 0:
                m_Coin = 100;
                m_Liveness = 1;
                break;
            case 2:
                m_Coin = 100;
                m_Liveness = 1;
                break;
            case 3:
                m_Coin = 200;
                m_Liveness = 2;
                break;
            default:
                m_Coin = 0;
                m_Liveness = 0;
                break;
        }

        m_ContinuousButton.SetInfo(CanDonate, OnDonate, OnFinalDonate);
    }
    /// <summary>
    /// Both remaining amounts must stay above zero after subtracting count: with 5 pieces owned and
    /// 3 donations allowed, count 2 passes (3 and 1) but count 3 fails (2 and 0).
    /// </summary>
    bool CanDonate(int count)
    {
        int _Num1 = m_CanDonate - count;
        int _Num2 = m_HavePieceNum - count;
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log("CanDonate havePieceNum = " + _Num2 + " , canDonateNum = " + _Num1 + " count = " + count);
        }
        return (_Num2 > 0 && _Num1 > 0) ? true : false;
    }
    void OnDonate(int count)
    {
        UILobby.Current.ShowTips(string.Format(Localization.TipsOnDatePieceSuccess, m_Coin, m_Liveness));
    }
    void OnFinalDonate(int count)
    {
        // count reaches only OnDonateSuccess; the HTTP request itself carries just playerID and
        // donatePieceID.
        OnSendUnionDonatePiece(m_PlayerID, m_DonatePieceID, count, OnDonateSuccess, OnDonateFailure);
    }
    void CheckDonateStatus()
    {
    }

    public void OnGrayDonateButtonClicked()
    {
    }

    /// <summary>
    /// m_WaitDonate blocks repeat clicks until OnDonateSuccess or OnDonateFailure calls
    /// SetCanDonate.
    /// </summary>
    public void OnClickDonateBtn()
    {
        if (!m_WaitDonate)
        {
            Debugger.Log("冷却中。。。。。");
            return;
        }
        m_WaitDonate = false;

        OnSendUnionDonatePiece(m_PlayerID, m_DonatePieceID, 1, OnDonateSuccess, OnDonateFailure);
    }

    public void OnClickDonateHelpBtn()
    {
        CommonHelpPopupUI.Show(m_CommonHelpUI, 1002, true, true);
    }

    /// <summary>
    /// Reopens single clicks and reloads the shared donation list so the shown counts update.
    /// </summary>
    void OnDonateSuccess(int count)
    {
        SetCanDonate();
        LocalPlayerDatabase.RefreshUnionPieceDonateList();
    }

    void OnDonateFailure()
    {
        SetCanDonate();
    }

    void SetCanDonate()
    {
        m_WaitDonate = true;
    }

    /// <summary>
    /// On a response the local assets are refreshed before onSuccess gets count; onFailure is
    /// passed to the manager as the last argument.
    /// </summary>
    GameMessages.GameAsyncCallback OnSendUnionDonatePiece(uint playerID, int donatePieceID, int count, Delegates.IntCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        GameMessages.HttpRequestUnionPieceDonate _unionPieceDonate = new GameMessages.HttpRequestUnionPieceDonate();
        _unionPieceDonate.playerID = playerID;
        _unionPieceDonate.donatePieceID = donatePieceID;
        return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionPieceDonate>(_unionPieceDonate, (GameMessages.HttpResponseUnionPieceDonate response) =>
        {
            LocalPlayerDatabase.RefreshAssetsInfo();
            if (onSuccess != null) onSuccess(count);
        }, null, onFailure);
    }
}
