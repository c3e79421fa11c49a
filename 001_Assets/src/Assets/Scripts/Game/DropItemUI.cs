/*
 * Fills one item slot (frame, icon, name, amount, description and exchange note) either from the
 * drop item table or from raw values. The DropItem, ItemInfo and ID overloads all lead into the
 * virtual string-based SetInfo. The ID lookup does nothing when the table has no entry, so the
 * slot keeps its previous content. Inspector flags decide how the amount text is formatted and
 * where it goes. Every optional widget is skipped when it is unassigned. The double mark and an
 * effect instance can be toggled after filling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class DropItemUI : MonoBehaviour
{
    public Image m_Frame;
    public Image m_Icon;
    public Text m_ItemName;
    public Text m_Amount;
    public Text m_ItemExchange;
    public Text m_ItemDesc;
    public bool m_AmountInName;
    /// <summary>
    /// Chooses StringUtility.FormatPureAmountX over FormatAmountX.
    /// </summary>
    public bool m_AmountPure;
    /// <summary>
    /// Without this flag, amounts of 0 or 1 produce no amount text.
    /// </summary>
    public bool m_IsShowOne;
    public GameObject m_DoubleMark;

    /// <summary>
    /// Created on the first ShowEffect call and reused after that.
    /// </summary>
    private GameObject m_Effect;

    private int m_ItemID;
    public int ItemID { get { return m_ItemID; } }

    private int m_ItemAmount;
    public int ItemAmount { get { return m_ItemAmount; } }


    public void SetInfo(DropItem dropItem)
    {
        // Only the ID is passed, so the amount is 0 and no amount text shows unless m_IsShowOne is
        // set.
        SetInfo(dropItem.Id, 0);
    }
  
    public void SetInfo(ItemInfo itemInfo)
    {        
        SetInfo(itemInfo.itemID,itemInfo.itemCount,itemInfo.exchangeItemID,itemInfo.exchangeItemCount, itemInfo.paramItemList, itemInfo.paramCountList);
    }

    public void SetInfo(int itemID, int amount = 0,int exchangeID = 0,int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {        
        var dropItem = LocalResources.DropItemTable.Get(itemID);
        if (dropItem != null)
        {
            // m_ItemID changes only when the lookup succeeds.
            m_ItemID = dropItem.Id;
            SetInfo(dropItem.Name, dropItem.Icon, dropItem.Frame, amount, dropItem.Tips,exchangeID,exchangeCount, paramItemList, paramCountList);
        }
    }

    public void ChangeX2Plus()
    {
        // Every lowercase 'x' in the amount text becomes '+'.
        m_Amount.text = m_Amount.text.Replace('x','+');
    }
    /// <summary>
    /// 直接设置要展示物品的信息
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="icon">Icon的sprite</param>
    /// <param name="frame">Frame的sprite</param>
    /// <param name="amount">数量</param>
    /// <param name="desc">物品详述，可用过Tip显示物品详述</param>
    public virtual void SetInfo(string name, string icon, string frame, int amount, string desc = "", int exchangeID = 0,int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {
        m_ItemAmount = amount;
        if (m_Frame != null)
        {
            m_Frame.sprite = SpriteSource.Inst.FindSprite(frame);
        }
        if (m_Icon != null)
        {
            m_Icon.sprite = SpriteSource.Inst.FindSprite(icon);
        }
        // Example: amount 1 with m_IsShowOne off gives an empty string; amount 3 gives formatted
        // text, which is appended to the name when m_AmountInName is set.
        var amountText = amount <= 1 && !m_IsShowOne ? string.Empty : m_AmountPure ? StringUtility.FormatPureAmountX(amount) : StringUtility.FormatAmountX(amount);
        if (m_ItemName != null)
        {
            if (m_AmountInName)
            {
                m_ItemName.text = name + amountText;
            }
            else
            {
                m_ItemName.text = name;
            }
        }
        if(m_Amount!=null)
        {
            m_Amount.text = amountText;
        }
        if (m_ItemExchange != null)
        {
            // Reset to wrap on every call, because the material branch below switches it to
            // overflow and a reused slot would otherwise keep that mode.
            m_ItemExchange.horizontalOverflow = HorizontalWrapMode.Wrap;
            if (exchangeID > 0)
            {
                var dropItem = LocalResources.DropItemTable.Find(exchangeID);
                // The exchanged item's name is put on a new line inside the formatted note.
                m_ItemExchange.text = string.Format(Localization.AutoExchange,"\n"+dropItem.Name,StringUtility.FormatAmount(exchangeCount));
                UILobby.Current.ShowTips(Localization.ExchangeEnd);
            }
            // If both an exchange ID and cloth materials are present, this branch overwrites the
            // exchange note written above.
            if(paramItemList!=null)
            {
                // A non-zero result is taken to mean at least one entry is a cloth material.
                int found = ArrayUtility.Find<int>(paramItemList, ClothManager.IsClothMaterial);
                if (found != 0)
                {
                    string ss = Localization.timelimitedClothExchangeToMaterial;
                    int j = 0;
                    // Builds a comma-separated list of material names and counts. j counts the
                    // entries added so far, so commas go only between entries. paramCountList is
                    // indexed in parallel with paramItemList.
                    for (int i = 0; i < paramItemList.Length; i++)
                    {
                        if (ClothManager.IsClothMaterial(paramItemList[i]))
                        {
                            if(j!= 0)
                            {
                                ss += ",";
                            }
                            var dropItem = LocalResources.DropItemTable.Find(paramItemList[i]);
                            ss += dropItem.Name + "x" + paramCountList[i];
                            j++;
                        }
                    }
                    m_ItemExchange.text = ss;
                    m_ItemExchange.horizontalOverflow = HorizontalWrapMode.Overflow;
                    UILobby.Current.ShowTips(Localization.ExchangeEnd);
                }
                
            }
        }
        if (m_ItemDesc != null)
        {
            m_ItemDesc.text = desc;
        }
        if(m_DoubleMark!=null)
        {
            // Each fill hides the double mark, so ShowDouble must be called after SetInfo.
            m_DoubleMark.SetActive(false);
        }
    }

    public void ShowDouble()
    {
        if (m_DoubleMark != null)
        {
            m_DoubleMark.SetActive(true);
        }
    }

    public void ShowEffect(GameObject prefab)
    {
        // The prefab is used only on the first call; later calls reactivate the same instance.
        if (m_Effect == null)
        {
            m_Effect = GameObject.Instantiate(prefab) as GameObject;
            m_Effect.transform.SetParent(this.transform, false);
        }

        m_Effect.SetActive(true);
    }

    public void HideEffect()
    {
        if (m_Effect != null)
        {
            m_Effect.SetActive(false);
        }
    }
}
