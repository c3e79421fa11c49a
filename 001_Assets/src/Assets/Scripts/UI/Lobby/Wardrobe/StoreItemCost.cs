/*
 * Shows an item's price in the first child Text and UIStateImage: a coin price above zero with
 * icon state 0, otherwise a diamond price above zero with state 1; with neither, nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemCost : MonoBehaviour
{
    public void SetCost(GameMessages.SkinStoreItemInfo info)
    {
        Text costText = GetComponentInChildren<Text>();
        UIStateImage costIcon = GetComponentInChildren<UIStateImage>();

        if (info.costCoin > 0)
        {
            costText.text = info.costCoin.ToString();
            costIcon.State = 0;
        }
        else if (info.costDiamond > 0)
        {
            costText.text = info.costDiamond.ToString();
            costIcon.State = 1;
        }
    }
}
