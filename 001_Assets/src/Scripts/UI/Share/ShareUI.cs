/*
 * Runs the share screen. On entry it builds the player's share link, asks a shortening service for
 * a short form to show in the link field, and subscribes to share-info updates before requesting
 * them. It also lets the player copy or share the link and redeem exchange codes for rewards. The
 * subscription made on entry is removed on exit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShareUI : UIEventListener
{
    [System.Serializable]
    public class TwoDimensionData
    {
        public string qr_filepath;
        public string qr_data;
        public string new_descr;
        public int new_version;
    }

    [System.Serializable]
    public class TwoDimensionResponse
    {
        /// <summary>
        /// Defaults to -1, so a response whose JSON has no status field keeps -1.
        /// </summary>
        public int status = -1;
        public string msg;
        public TwoDimensionData data;
    }

    public InputField m_ShareLink;
    public InputField m_ExchangeCodeLink;
    public RemoteTexture m_TwoDimension;
    public Text m_NowShareInfo;
    public Text m_AllShareInfo;

    public UITabButton m_ShareButton;
    public UITabButton m_WechatButton;
    public UITabButton m_ExchangeButton;
    public UITabPage m_TabPage;

    public CommonRewardPopupUI m_RewardPopup;

    /// <summary>
    /// Full, unshortened link kept for OnShare; the link field holds the shortened text.
    /// </summary>
    private string m_ShareUrl;
    private string m_IconUrl;

    public override void OnEnterUI(int param = 0)
    {
        m_ShareButton.gameObject.SetActive(false);
        m_WechatButton.gameObject.SetActive(false);
        // Share and WeChat tabs are always hidden. The exchange tab depends on a server setting.
        m_ExchangeButton.gameObject.SetActive(LocalPlayerDatabase.Settings.enableExchange);

        m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);

        var accountID = LocalPlayerDatabase.PlayerInfo.publicInfo.name;
        var roleID = LocalPlayerDatabase.LoginInfo.roleID;

        // The account name, role id and bundle id are escaped together as one value after
        // "?account=".
        var shareURL = LocalPlayerDatabase.Settings.shareInfo.shareURL + "?account=" + WWW.EscapeURL(
            accountID + "&role_id="
            + roleID + "&bundle="
            + Application.identifier);

        var iconURL = LocalPlayerDatabase.Settings.shareInfo.iconURL + Application.identifier + ".png";
        m_ShareUrl = shareURL;
        m_IconUrl = iconURL;

        var sortURL = "http://50r.cn/urls/add.text?url=" + shareURL;
        StartCoroutine(DownloadSortURL(sortURL));
        // Subscribing before the refresh call ensures the resulting update reaches
        // ChangeShareInfo.
        LocalPlayerDatabase.OnShareInfoChanged += ChangeShareInfo;
        LocalPlayerDatabase.RefreshShareInfo(null);
    }

    public override void OnExitUI()
    {
        LocalPlayerDatabase.OnShareInfoChanged -= ChangeShareInfo;
    }

    /// <summary>
    /// Shows today's share rewards against the total obtainable, plus the formatted lifetime reward
    /// amount.
    /// </summary>
    private void ChangeShareInfo()
    {
        var shareInfo = LocalPlayerDatabase.ShareInfo;
        string nowShareInfo = shareInfo.todayGetShareReward.ToString() + "/" + shareInfo.allCanGetShareReward.ToString();
        m_NowShareInfo.text = nowShareInfo;
        m_AllShareInfo.text = StringUtility.FormatAmount(shareInfo.allGetShareReward);
    }

    /// <summary>
    /// Copies the field's text, which is the shortened link once the download has succeeded.
    /// </summary>
    public void OnCopy()
    {
        ClipboardTool.CopyToSystemClipboard(m_ShareLink.text);
        UILobby.Current.ShowTips(Localization.TipsShareLinkCopySuccess);
    }

    public void OnShare()
    {
        var shareInfo = LocalPlayerDatabase.Settings.shareInfo;
        var title = shareInfo.shareTitle;
        var desc = shareInfo.shareDesc;
        var shareURL = m_ShareUrl;
        var iconURL = m_IconUrl;

        // The editor has no native share, so it falls back to copying the link.
        if (UnityEngine.Application.isEditor)
        {
            ClipboardTool.CopyToSystemClipboard(shareURL);
            UILobby.Current.ShowTips(Localization.TipsShareLinkCopySuccess);
        }
        else
        {
            ShareManager.Inst.Share(title, desc, iconURL, null, shareURL,
                () =>
                {
                    UILobby.Current.ShowTips(Localization.TipsShareSuccess);
                },
                () =>
                {
                    UILobby.Current.ShowTips(Localization.TipsShareFail);
                });
        }
    }

    public void OnExchageReward()
    {
        var exchangeCode = m_ExchangeCodeLink.text;
        // Empty codes are rejected locally without a request.
        if (string.IsNullOrEmpty(exchangeCode))
        {
            UILobby.Current.ShowTips(Localization.TipsInvalidExchangeCode);
            return;
        }

        var request = new GameMessages.HttpRequestExchangeRewards();
        request.exchangeCode = exchangeCode;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseExchangeRewards>(request,
            response =>
            {
                if (response.rewards != null)
                {
                    var popup = CommonRewardPopupUI.Show(m_RewardPopup);
                    for (int i = 0; i < response.rewards.Length; ++i)
                    {
                        popup.AddDropItem(response.rewards[i].itemID, response.rewards[i].itemCount);
                    }
                }
                else
                {
                    Debugger.Log("<color=red>response.rewards == null</color>");
                }

                // Player info is refreshed after every exchange response, even when no rewards
                // came back.
                LocalPlayerDatabase.RefreshPlayerInfo(null,null,true);
            }
        );
    }

    /// <summary>
    /// Puts the shortening service's reply into the link field. On a request error it only logs a
    /// warning, and the field keeps its previous text.
    /// </summary>
    IEnumerator DownloadSortURL(string url)
    {
        using (var request = new WWW(url))
        {
            yield return request;
            if (!string.IsNullOrEmpty(request.error))
            {
                Debugger.LogWarning("DownloadSortURL:" + request.error);
                yield break;
            }
            else
            {
                var txt = request.text;
                if (txt != null)
                {
                    m_ShareLink.text = txt;
                }
            }
        }
    }
}
