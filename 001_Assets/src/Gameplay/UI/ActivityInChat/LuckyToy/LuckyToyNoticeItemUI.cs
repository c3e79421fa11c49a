/*
 * Row component holding the notice record that Preview reads back.
 */
using UnityEngine;

public class LuckyToyNoticeItemUI : UIMaskItem {
    public GameMessages.LuckyToyNoticeItem m_Data;
}
