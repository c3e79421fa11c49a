/*
 * Holds the VIP icon and VIP info widgets of one cloned rank row, which RankViewUI.SetItemRoleID
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour {
    public BlueDiamondIcon  m_BlueVipIcon;  //VIP图标
    public ShowVipInfo      m_VipInfo;
}
