using UnityEngine;
using UnityEngine.UI;

// The page shown after a month/week card is bought: the card's name and what it gives.
[RequireComponent(typeof(UIPage))]
public class VipAwardUI : MonoBehaviour
{
    public Text m_Name;
    public Text m_Desc;
    public Image m_Icon;

    /// <summary>
    /// An id missing from GoodsTable blanks the name and description and clears the icon instead of
    /// throwing.
    /// </summary>
    public void ShowInfo(int goodsID)
    {
        GoodsInfo info = LocalResources.GoodsTable.Get(goodsID);
        // TitleFormat receives ItemCount as its {0}.
        m_Name.text = info != null ? string.Format(info.TitleFormat, info.ItemCount) : string.Empty;
        m_Desc.text = info != null ? info.ItemDesc : string.Empty;
        m_Icon.sprite = info != null ? SpriteSource.Inst.FindSprite(info.IconName) : null;
    }

    public void OnClose()
    {
        GetComponent<UIPage>().GoBack();
    }
}
