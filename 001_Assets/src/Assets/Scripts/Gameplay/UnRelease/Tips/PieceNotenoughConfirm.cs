/*
 * Shows a not-enough-pieces notice for a skin store item. ShowConfirmInfo finds the store entry by
 * ID, looks up its skin and displays that skin's GetPieceStr text.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class PieceNotenoughConfirm : MonoBehaviour
{
    public Text m_PieceNotenoughConfirmTxt;
    int m_CurrComposeID;
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 显示碎片不足提想的信息
    /// </summary>
    /// 
    /// <param name="data">皮肤商店物品ID</param>
    /// <param name="onSuccess">成功后回调</param>
    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
    {
        this.m_CurrComposeID = (int)data;

        // The store entry comes from the player database, and the skin comes from the local table
        // keyed by the entry's skinID.
        GameMessages.SkinStoreItemInfo info = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(m_CurrComposeID);
        SkinInfo skinnfo = LocalResources.SkinTable.Find(info.skinID);
        m_PieceNotenoughConfirmTxt.text = skinnfo.GetPieceStr;
    }
}
