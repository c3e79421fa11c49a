/*
 * Shows the union's grade, its liveness progress and the union box the player can open next.
 * UpdateInfo reads the parent UnionUI's current union info and looks up grade and box rows in the
 * local tables. It caches the values that the click handler checks later. The widgets stay hidden
 * until the first UpdateInfo, which runs whenever the player's union info changes and again after
 * a box award. The click handler repeats UpdateInfo's grade and liveness checks in the same order
 * and opens the box only when they all pass.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class UnionGradeBoxUI : MonoBehaviour
{
    public Image m_UnionGradeIcon;
    public Image m_BoxIcon;
    public Image m_ProcessImage;
    public Text m_ProcessText;
    public Text m_UnionGradeText;
    public BoxOpenUI m_BoxOpenUI;
    public Text m_BoxGradeName;
    public GameObject m_OpenBoxTips;
    public GameObject m_OpenBoxBtn;

    private int m_PerSeasonLiveness;
    private int m_OpenBoxNeedLiveness;
    private int m_UnionLiveness;
    private int m_BoxID;
    private int m_OpenBoxGrade;
    private int m_UnionMaxGrade;

    private UnionPublicInfo m_CurUnionInfo;
    private UnionUI m_UnionUI;

    private void Awake()
    {
        // Found in Awake so that UpdateInfo, which depends on it, can run as soon as Start
        // subscribes.
        m_UnionUI = GetComponentInParent<UnionUI>();
    }

    void Start ()
    {
        SetState(false);
        // The handler is removed in OnDestroy, so a destroyed panel stops reacting to union-info
        // changes.
        LocalPlayerDatabase.OnPlayerUnionInfoChanged  += UpdateInfo;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= UpdateInfo;
    }
    private void TryRefreshPlayerUnionBoxInfo()
    {
        LocalPlayerDatabase.RefreshPlayerUnionInfo(0, () =>
        {
            UpdateInfo();
        });
    }

    private void UpdateInfo()
    {
        HttpResponsePlayerUnionInfo playerUnionInfo = m_UnionUI.CurUnionInfo;
        m_CurUnionInfo = playerUnionInfo.unionPublicinfo;
        UnionTableInfo curUnionInfo = LocalResources.UnionTable.Find(m_CurUnionInfo.grade);
        m_UnionMaxGrade = curUnionInfo.MaxGrade;
        // Because min equals value here, the result is openBoxGrade capped at MaxGrade. For
        // example, 7 with a maximum of 5 gives 5. Only the box lookup uses the capped grade, and
        // m_OpenBoxGrade keeps the uncapped 7.
        int openBoxGrade = Mathf.Clamp(playerUnionInfo.openBoxGrade, playerUnionInfo.openBoxGrade, m_UnionMaxGrade);
        UnionTableInfo unionBoxGradeInfo = LocalResources.UnionTable.Find(openBoxGrade);
        BoxInfo boxInfo = LocalResources.BoxTable.Find(unionBoxGradeInfo.BoxID);
        int exp = curUnionInfo.Liveness;
        int unionLiveness = playerUnionInfo.unionLiveness;
        // The required per-season liveness comes from the union-table row whose grade is the box's
        // NeedKeys value.
        int needPreSeasonLiveness = LocalResources.UnionTable.Find(boxInfo.NeedKeys).OpenBoxPerLiveness;

        m_PerSeasonLiveness = playerUnionInfo.perSeasonLiveness;
        m_OpenBoxNeedLiveness = needPreSeasonLiveness;
        m_BoxID = boxInfo.Id;
        m_OpenBoxGrade = playerUnionInfo.openBoxGrade;

        if (m_OpenBoxGrade > m_CurUnionInfo.grade)
        {
            m_OpenBoxTips.SetActive(false);
            // Past the maximum grade, the previous grade's box is shown with the "_1" icon
            // variant. Otherwise that grade's box uses "_0".
            if(playerUnionInfo.openBoxGrade> curUnionInfo.MaxGrade)
            {
                var unionInfo = LocalResources.UnionTable.Find(m_OpenBoxGrade - 1);
                m_BoxGradeName.text = unionInfo.BoxName;
                m_BoxIcon.sprite = SpriteSource.Inst.FindSprite(unionInfo.BoxIcon + "_1");
            }
            else
            {
                var unionInfo = LocalResources.UnionTable.Find(m_OpenBoxGrade);

                m_BoxGradeName.text = unionInfo.BoxName;
                m_BoxIcon.sprite = SpriteSource.Inst.FindSprite(unionInfo.BoxIcon + "_0");
            }
        }
        else
        {
            // The open tip appears only for the player's own union when per-season liveness has
            // reached the requirement.
            m_OpenBoxTips.SetActive(m_UnionUI.IsMyUnion && !(m_PerSeasonLiveness< m_OpenBoxNeedLiveness));
            var unionInfo = LocalResources.UnionTable.Find(m_OpenBoxGrade);
            m_BoxGradeName.text = unionInfo.BoxName;
            m_BoxIcon.sprite = SpriteSource.Inst.FindSprite(unionInfo.BoxIcon + "_0");
        }
        m_UnionGradeIcon.sprite = SpriteSource.Inst.FindSprite(curUnionInfo.Icon);
        m_UnionGradeText.text = curUnionInfo.UnionGradeName;
        m_UnionGradeIcon.SetNativeSize();
        m_ProcessText.text = unionLiveness + "/" + exp;
        // Fill is current liveness over the grade's Liveness, so 300 of 1000 fills 0.3.
        m_ProcessImage.fillAmount = (float)unionLiveness/ (float)exp;
        m_OpenBoxBtn.SetActive(m_UnionUI.IsMyUnion);
        SetState(true);
    }

    public void OnClickUninBoxBtn()
    {
        if (m_OpenBoxGrade > m_CurUnionInfo.grade)
        {
            // Same order as UpdateInfo: first above the maximum grade, then above the current
            // grade, then too little per-season liveness. Only when all of these are passed does
            // the box open.
            if(m_OpenBoxGrade>m_UnionMaxGrade)
            {
                UILobby.Current.ShowTips( Localization.Lead);
                return;
            }
            var info = LocalResources.UnionTable.Find(m_OpenBoxGrade);
            UILobby.Current.ShowTips(string.Format(Localization.TipsUnionNextBoxGrade, info.UnionGradeName));
        }
        else if(m_PerSeasonLiveness<m_OpenBoxNeedLiveness)
        {
            UILobby.Current.ShowTips(string.Format(Localization.TipsUnionBoxNeedPerLiveness, m_OpenBoxNeedLiveness));
        }
        else
        {
            BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_BoxID, BoxType.Union, OnCompleteReciveAward);
        }
    }

    private void OnCompleteReciveAward()
    {
        // Reloads union info after an award. The reload callback calls UpdateInfo, which redraws
        // the box state from the new grade and liveness.
        TryRefreshPlayerUnionBoxInfo();
    }

    /// <summary>
    /// m_OpenBoxTips and m_OpenBoxBtn are not toggled here. UpdateInfo sets them on their own.
    /// </summary>
    private void SetState(bool activie)
    {
        m_BoxGradeName.gameObject.SetActive(activie);
        m_UnionGradeIcon.gameObject.SetActive(activie);
        m_BoxIcon.gameObject.SetActive(activie);
        m_ProcessImage.gameObject.SetActive(activie);
        m_ProcessText.gameObject.SetActive(activie);
        m_UnionGradeText.gameObject.SetActive(activie);
        m_BoxOpenUI.gameObject.SetActive(activie);
    }
}
