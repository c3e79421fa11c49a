/*
 * Confirms the sale of a dropped pendant item. ShowConfirmInfo parses the item ID, resolves it
 * through the drop table to its pendant and shows the sell price. Sell asks the player database to
 * sell the item, and onSuccess shows a tip, refreshes assets, closes the panel and runs the
 * caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfirmSell : MonoBehaviour
{
    public Image m_Bg;
    public Text m_SkinName;
    public Text m_CostNum;
    private int m_DressDropItemID;

    private Delegates.VoidCallback m_OnSuccess;

    /// <summary>
    /// 显示出售物品的信息
    /// </summary>
    /// <param name="data">挂饰物品ID</param>
    /// <param name="onSuccess">成功后回调</param>
    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
    {
        // data is text whose first '|'-separated field is the drop item ID; for "1234|5" the ID is
        // 1234.
        m_DressDropItemID = System.Convert.ToInt32(data.ToString().Split('|')[0]);
        m_OnSuccess = onSuccess;
        DropItem item = LocalResources.DropItemTable.Find(m_DressDropItemID);
        // The drop item's TypeId is used as the pendant ID; if no pendant matches, the price label
        // stays unchanged.
        HangWidgetInfo nfo = LocalResources.HangWidgetTable.Find(item.TypeId);
        if (nfo != null)
        {
            if (m_CostNum != null)
            {
                m_CostNum.text = StringUtility.FormatAmount(nfo.Sell);
            }
        }

    }

    /// <summary>
    /// 出售按钮
    /// </summary>
    public void Sell()
    {
        LocalPlayerDatabase.SellDropItem(m_DressDropItemID, onSuccess);
    }

    private void onSuccess()
    {
        UILobby.Current.ShowTips(Localization.SellSuccessTxt);
        LocalPlayerDatabase.RefreshAssetsInfo(null);
        UILobby.Current.GoBack();
        if (m_OnSuccess != null)
        {
            m_OnSuccess();
        }
    }

}
