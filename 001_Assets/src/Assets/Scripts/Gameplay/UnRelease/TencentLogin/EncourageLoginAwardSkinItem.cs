/*
 * One selectable skin entry in the login reward choice. Start resolves m_DropID through the drop
 * table and, for skin drops, overwrites m_SkinID, starts the preview and colours the name by
 * quality. Selection is exclusive through the static OffLineLoginUI.m_SelectedSkinItem: Selected
 * deselects the previous item before marking itself. Both Selected and DisSelected do nothing
 * while offline.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EncourageLoginAwardSkinItem : MonoBehaviour
{
    public int m_SkinID;
    public int m_DropID;
    public MicroPaymentActivityPreviewUI m_MicroPaymentActivityPreviewUI;
    public List<Color> m_NameColorList;

    public UIStateItem m_QualityStates;
    public Text m_NameTxt;

    public GameObject m_SelectedBg;

    void Start()
    {
        var dropItem = LocalResources.DropItemTable.Find(m_DropID);
        if(dropItem.Type == DropItemType.Skin)
        {
            // m_SkinID is the value OffLineLoginUI sends when a type 1 reward is claimed, so it is
            // taken from the drop item here.
            m_SkinID = dropItem.TypeId;
            m_MicroPaymentActivityPreviewUI.PreviewSkins(m_SkinID);
            SkinInfo skinInfo = LocalResources.SkinTable.Find(m_SkinID);
            if(skinInfo != null)
            {
                m_NameTxt.text = skinInfo.Name;
                // Quality counts from 1, so quality 1 uses colour index 0 and state 0.
                m_NameTxt.color = m_NameColorList[skinInfo.Quality - 1];
                m_QualityStates.State = skinInfo.Quality - 1;
            }
        }
    }

    public void Selected()
    {
        if(OfflineManager.Inst.IsOffline)
        {
            return;
        }
        if(null != OffLineLoginUI.m_SelectedSkinItem)
        {
            OffLineLoginUI.m_SelectedSkinItem.DisSelected();
        }
        m_SelectedBg.SetActive(true);
        OffLineLoginUI.m_SelectedSkinItem = this;
    }

    public void DisSelected()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            return;
        }
        m_SelectedBg.SetActive(false);
    }
}
