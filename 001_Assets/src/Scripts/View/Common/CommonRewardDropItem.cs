/*
 * Adds a line break before the first '(' of the item name that DropItemUI.SetInfo filled in, which
 * splits a long name from its parenthesised part.
 */
using UnityEngine;

public class CommonRewardDropItem : DropItemUI
{
    public override void SetInfo(string name, string icon, string frame, int amount, string desc = "", int exchangeID = 0, int exchangeCount = 0, int[] paramItemList = null, int[] paramCountList = null)
    {
        base.SetInfo(name, icon, frame, amount, desc, exchangeID, exchangeCount, paramItemList, paramCountList);

        if (m_ItemName != null)
        {
            int left = m_ItemName.text.IndexOf('(');
            // With "abcdefg(2)", '(' is at index 7, so a newline is inserted there. A missing '('
            // gives -1, and an index under 5 leaves the text unchanged.
            if (left >= 5)
            {
                m_ItemName.text = m_ItemName.text.Insert(left, "\n");
            }
        }
    }
}
