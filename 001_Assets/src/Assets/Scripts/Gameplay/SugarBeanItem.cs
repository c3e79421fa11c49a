/*
 * Shows one sugar bean pack in the shop. Awake caches the title, icon and buy button by fixed
 * child paths. SetInfo fills the title, icon and price and connects the buy button. OnClickBuy
 * checks the diamond balance and asks LocalPlayerDatabase to recharge the pack by its Id.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

using GameMessages;

public class SugarBeanItem : MonoBehaviour
{
    private Text m_TitleText;
    private Image m_SugarBeanIconImgae;
    private Button m_BuyButton;

    private GoodsInfo m_SugarBeanInfo;

    void Awake()
    {
        m_TitleText = transform.Find("Container/TitleBg/TitleText").GetComponent<Text>();
        m_SugarBeanIconImgae = transform.Find("Container/IconImage").GetComponent<Image>();
        m_BuyButton = transform.Find("Container/BuyBtn").GetComponent<Button>();
    }

    public void SetInfo(GoodsInfo info, int idx)
    {
        m_SugarBeanInfo = info;
        // Integer division by 10000, so an ItemCount of 25000 puts 2 into the title format.
        m_TitleText.text = string.Format(info.TitleFormat, info.ItemCount / 10000);
        Sprite icon = SpriteSource.Inst.FindSprite(info.IconName);
        if (icon != null)
        {
            m_SugarBeanIconImgae.sprite = icon;
        }
        else
        {
            Debugger.Log(info.IconName);
        }
        Text text = m_BuyButton.GetComponentInChildren<Text>(true);
        if (text != null)
        {
            text.text = info.Price.ToString();
        }
        // The listener reads m_SugarBeanInfo at click time, so it buys the pack from the most
        // recent SetInfo.
        m_BuyButton.onClick.AddListener(OnClickBuy);
    }

    public void OnClickBuy()
    {
        if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, (int)m_SugarBeanInfo.Price))
        {
            Debugger.Log("Buy " + m_SugarBeanInfo);
            LocalPlayerDatabase.RechargeSugarBean(m_SugarBeanInfo.Id, null);
        }
    }
}
