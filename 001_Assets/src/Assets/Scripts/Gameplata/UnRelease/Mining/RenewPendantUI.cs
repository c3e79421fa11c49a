/*
 * Fills a pendant renewal dialog. ShowConfirmInfo looks up the pendant by ID, shows its icon,
 * frame, quality and name, and collects up to two renewable store entries for it into m_Infos. The
 * two buttons call RenewOne or RenewTwo, which renew with the first or second entry. The shared
 * OnSuccess handler shows a tip, closes the popup through its UIPopup and then runs the caller's
 * callback. ShowConfirmInfo has to run before either button, because m_Infos is only created
 * there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RenewPendantUI : MonoBehaviour
{
    public Image m_PendantIcon;
    public UIStateImage m_Kuang;
    public UIStateItem m_Quality;
    public Text m_NameLable;
    public Text m_CostNum1;
    public UIStateImage m_CostIcon1;
    public Text m_CostNum2;
    public UIStateImage m_CostIcon2;
    public Text m_BtnLable1;
    public Text m_BtnLable2;
    public List<Color> m_NameColorList;

    private HangWidgetInfo m_HangWidgetInfo;
    private List<HangWidgetStoreInfo> m_Infos;

    /// <summary>
    /// Caller's callback, stored by ShowConfirmInfo and run last in OnSuccess, after the popup has
    /// gone back.
    /// </summary>
    private Delegates.VoidCallback m_OnSuccess;


    /// <summary>
    /// 显示续费挂饰的信息
    /// </summary>
    /// <param name="data">挂饰物品ID</param>
    /// <param name="onSuccess">成功后回调</param>
    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        m_OnSuccess = onSuccess;
        m_HangWidgetInfo = LocalResources.HangWidgetTable.Find((int)data);
        if (m_HangWidgetInfo != null)
        {
            m_PendantIcon.sprite = SpriteSource.Inst.FindSprite(m_HangWidgetInfo.Icon);
            m_Kuang.State = m_HangWidgetInfo.Quality;
            // The frame state takes Quality as it is, but the quality badge and the name colour
            // list are indexed from zero, so quality 1 maps to state 0 and to m_NameColorList[0].
            m_Quality.State = m_HangWidgetInfo.Quality - 1;
            m_NameLable.text = m_HangWidgetInfo.Name;
            m_NameLable.color = m_NameColorList[m_HangWidgetInfo.Quality - 1];

            m_Infos = new List<HangWidgetStoreInfo>();

            // Scans the store table in order and keeps only entries for this pendant whose Renew
            // is nonzero. The scan stops once two are kept, so m_Infos holds zero, one or two
            // entries in table order.
            foreach (HangWidgetStoreInfo nfo in LocalResources.m_HangWidgetStoreTable)
            {
                if (nfo.HangWidgetID == m_HangWidgetInfo.Id && nfo.Renew != 0)
                {
                    m_Infos.Add(nfo);
                }
                if (m_Infos.Count == 2)
                {
                    break;
                }
            }
            if (m_Infos.Count >= 1)
            {
                // The diamond price wins when both prices are set; icon state 1 shows diamonds and
                // 0 shows coins. If neither price is positive, the label and icon keep what they
                // showed before.
                if (m_Infos[0].costDiamond > 0)
                {
                    m_CostNum1.text = m_Infos[0].costDiamond.ToString();
                    m_CostIcon1.State = 1;
                }
                else if (m_Infos[0].costCoin > 0)
                {
                    m_CostNum1.text = m_Infos[0].costCoin.ToString();
                    m_CostIcon1.State = 0;
                }
            }

            if (m_Infos.Count >= 2)
            {
                if (m_Infos[1].costDiamond > 0)
                {
                    m_CostNum2.text = m_Infos[1].costDiamond.ToString();
                    m_CostIcon2.State = 1;
                }
                else if (m_Infos[1].costCoin > 0)
                {
                    m_CostNum2.text = m_Infos[1].costCoin.ToString();
                    m_CostIcon2.State = 0;
                }
            }
        }        
    }

    public void RenewOne()
    {
        if (m_Infos.Count >= 1)
        {
            // Sends the first renewal option's store ID; OnSuccess runs when the database call
            // reports success.
            LocalPlayerDatabase.RenewPendant(m_Infos[0].Id, OnSuccess);
        }
    }

    public void RenewTwo()
    {
        if (m_Infos.Count >= 2)
        {
            LocalPlayerDatabase.RenewPendant(m_Infos[1].Id, OnSuccess);
        }
    }

    private void OnSuccess()
    {
        UILobby.Current.ShowTips(Localization.RenewSuccess);
        GetComponent<UIPopup>().GoBack();
        if (m_OnSuccess != null)
        {
            m_OnSuccess();
        }
    }
}
