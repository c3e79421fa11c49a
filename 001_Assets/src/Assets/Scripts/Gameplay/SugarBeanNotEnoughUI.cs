/*
 * A popup for when sugar beans run short. ShowConfirmInfo picks a sugar bean pack from the goods
 * table and shows its icon, count, price and a matching effect. The buy button checks diamonds and
 * requests a recharge. While enabled, it listens for a recharge: a positive count closes the
 * popup, marks it recharged and shows a reward popup. Closing the reward popup calls Notice, which
 * runs the stored callback.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class SugarBeanNotEnoughUI : MonoBehaviour
{
    public GameObject[] m_Effects;
    public Image m_Image;
    public Text m_Count;
    public Text m_Price;
    public CommonRewardPopupUI m_RewardPopup;

    private GoodsInfo m_SugarBeanInfo;
    private GameObject m_Effect;
    private Delegates.VoidCallback OnRecharged;
    private Delegates.VoidCallback OnCanceled;
    /// <summary>
    /// Decides which stored callback Notice runs. It is set true in OnSugarBeanRecharged.
    /// </summary>
    private bool m_Recharged;

    void OnEnable()
    {
        LocalPlayerDatabase.OnSugarBeanRecharged += OnSugarBeanRecharged;
    }

    void OnDisable()
    {
        LocalPlayerDatabase.OnSugarBeanRecharged -= OnSugarBeanRecharged;
    }

    private void Notice()
    {
        Debugger.Log(m_Recharged);
        if (m_Recharged)
        {
            if (OnRecharged != null)
            {
                OnRecharged();
            }
        }
        else
        {
            if (OnCanceled != null)
            {
                OnCanceled();
            }
        }
    }

    public void ShowConfirmInfo(long needCount, Delegates.VoidCallback onEnsure = null, Delegates.VoidCallback onCancel = null)
    {
        OnRecharged = onEnsure;
        OnCanceled = onCancel;
        IdBasedList<GoodsInfo> goods = LocalResources.GoodsTable;
        int index = 0;
        // Picks the first sugar bean pack whose ItemCount reaches needCount. Otherwise it ends on
        // the last sugar bean pack. index counts the sugar bean packs before the pick: with packs
        // of 10000, 50000 and 200000 and a need of 30000, the 50000 pack wins with index 1.
        for (int i = 0; i < goods.Count; i++)
        {
            var item = goods[i];
            if (item.StoreType != (int)StoreType.SUGAR_BEAN) continue;
            m_SugarBeanInfo = item;
            if (item.ItemCount >= needCount)
            {
                break;
            }
            index++;
        }
        // Removes the effect from the previous call. Destroy takes effect at the end of the frame.
        if (m_Image.transform.childCount > 0)
        {
            Destroy(m_Image.transform.GetChild(0).gameObject);
        }
        // When no pack reached the need, index is one past the last pack and may exceed m_Effects,
        // so no effect is created.
        if (m_Effects.Length > index && m_Effects[index] != null)
        {
            m_Effect = Instantiate(m_Effects[index]);
            // Passing false keeps the prefab's local position, rotation and scale under the image.
            m_Effect.transform.SetParent(m_Image.transform, false);
        }

        Sprite icon = SpriteSource.Inst.FindSprite(m_SugarBeanInfo.IconName);
        if (icon != null)
        {
            m_Image.sprite = icon;
        }
        else
        {
            Debugger.Log(m_SugarBeanInfo.IconName);
        }
        m_Count.text = StringUtility.FormatAmountX(m_SugarBeanInfo.ItemCount);
        m_Price.text = StringUtility.FormatAmount(m_SugarBeanInfo.Price);
    }

    public void OnClickBuy()
    {
        if (m_SugarBeanInfo != null)
        {
            if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, (int)m_SugarBeanInfo.Price))
            {
                Debugger.Log("Buy " + m_SugarBeanInfo);
                LocalPlayerDatabase.RechargeSugarBean(m_SugarBeanInfo.Id, null);
            }
        }
    }

    private void OnSugarBeanRecharged(int count)
    {
        // Non-positive counts are ignored and leave the popup open.
        if (count <= 0)
        {
            return;
        }
        GetComponent<UIPopup>().GoBack();
        m_Recharged = true;
        // Notice runs only when this reward popup closes, so the caller's callback waits for that.
        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopup, Notice);
        popup.AddDropItem(8, count);
    }
}
