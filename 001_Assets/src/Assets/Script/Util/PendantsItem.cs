/*
 * Shows one pendant slot in a wardrobe list and sorts it into owned, renewable, overdue,
 * not-yet-open or unowned states, each with its own materials, badges and text state. SetData
 * stores the pendant and skin. UpdateStatus looks up the owned PendantInfo, which the new badge,
 * the timer text and IsUsing all read. UpdateTimer re-runs UpdateStatus each time it refreshes the
 * countdown. Selection is shared across all instances through the static m_SelectItem and toggled
 * by OnClick, which reports it to WardrobePendants.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 衣服基础道具 挂件
/// </summary>
public class PendantsItem : MonoBehaviour 
{
    public static PendantsItem m_SelectItem = null;
    public Image m_CanvasBg;
    public Image m_ItemIcon;
    public Image m_UsingIcon;
    public GameObject m_SelectKuang;   
    public UIStateImage m_UIStateImage;
    public GameObject m_NewIcon;
    public UIStateItem m_TextStateItem;
    public Text m_TimerTxt;
    public GameObject m_UpcomingIcon;
    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;

    HangWidgetInfo m_HangWidgetInfo;
    GameMessages.PendantInfo m_PendantInfo;
    WardrobePendants m_WardrobePendants;
    int m_SkinId;

    /// <summary>
    /// Values are cast to int for m_TextStateItem.State, so their order (None 0, Overdue 1, Renew
    /// 2, Timer 3) must match the states set up on that item.
    /// </summary>
    enum TextStates
    { 
        None,
        Overdue,//过期
        Renew,//续费
        Timer,//时间
    }

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        m_NewIcon.SetActive(false);
    }

    public void UpdateTimer()
    {
        // With no owned pendant info, the timer text is empty.
        m_TimerTxt.text = m_PendantInfo == null ? string.Empty : UITimeText.GetFormatTimeShort2(m_PendantInfo.expiredTimeLeft);
        UpdateStatus();
    }

    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
        UpdateNewIconStatus();
    }

    void UpdateSelectStatus()
    {
        if (null != m_SelectItem)
            m_SelectItem.m_SelectKuang.SetActive(false);
    }

    public void OnClick()
    {
        m_NewIcon.SetActive(false);
        if (m_HangWidgetInfo != null)
        {
            if (m_PendantInfo != null)
            {
                if (LocalPlayerDatabase.CheckNewPendant(m_HangWidgetInfo.Id, m_PendantInfo.skillID))
                {
                    LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, m_PendantInfo);
                }
            }

            // A pendant that is neither owned nor open shows a tip and cannot be selected; an
            // owned one can be selected whether or not it is open.
            if (m_PendantInfo == null && !LocalPlayerDatabase.ThePendantIsOpenUp(m_HangWidgetInfo.Id))
            {
                UILobby.Current.ShowTips(Localization.PendantNotOpenUp);
                return;
            }
            UpdateSelectStatus();
            // Clicking the already selected slot deselects it and passes null to the wardrobe.
            if (m_SelectItem != this)
            {
                m_SelectKuang.SetActive(true);
                m_WardrobePendants.SelectedPendant(this);
                m_SelectItem = this;
            }
            else
            {
                m_WardrobePendants.SelectedPendant(null);
                m_SelectItem = null;
            }
        }
    }

    public bool IsUsing()
    {
        var skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinId);
        // A pendant counts as in use only when the skin's relation points at it and its
        // expiredTimeLeft is above zero.
        if (m_PendantInfo != null && skinRelation.pendantID == m_PendantInfo.pendantID && m_PendantInfo.expiredTimeLeft > 0)
        {
            return true;
        }
        return false;
    }

    public HangWidgetInfo GetHangWidgetInfo
    {
        get
        {
            return m_HangWidgetInfo;
        }
    }

    public GameMessages.PendantInfo GetPendantInfo
    {
        get
        {
            return m_PendantInfo;
        }
    }

    public void SetData(HangWidgetInfo hangWidgetInfo,int skinId, WardrobePendants wardrobePendants)
    {
        m_SkinId = skinId;
        m_HangWidgetInfo = hangWidgetInfo;
        m_WardrobePendants = wardrobePendants;
        // UpdateStatus must run first, because it fetches m_PendantInfo, which UpdateNewIconStatus
        // and UpdateTimer read.
        UpdateStatus();
        UpdateNewIconStatus();
        UpdateTimer();

        // The m_SelectItem check keeps a repeated SetData from toggling the pendant in use back
        // off.
        if (IsUsing()&&m_SelectItem!=this)
            OnClick();
    }

    void UpdateStatus()
    {
        m_UpcomingIcon.SetActive(false);
        // IsUsing reads m_PendantInfo before the lookup below replaces it, so the icon reflects
        // the previous value until the next call, such as the one UpdateTimer makes.
        m_UsingIcon.gameObject.SetActive(IsUsing());

        if (m_HangWidgetInfo == null)
        {
            m_PendantInfo = null;
            m_UIStateImage.State = 0;
            m_ItemIcon.gameObject.SetActive(false);
            m_CanvasBg.material = m_OptimizedMaterial;
            m_TextStateItem.State = (int)TextStates.None;
        }
        else
        {
            m_PendantInfo = LocalPlayerDatabase.FindPendantOwned(m_HangWidgetInfo.Id);
            m_UIStateImage.State = m_HangWidgetInfo.Quality;
            m_ItemIcon.gameObject.SetActive(true);
            m_ItemIcon.sprite = SpriteSource.Inst.FindSprite(m_HangWidgetInfo.Icon);
			// The branches are checked in order and the first match wins: owned, then renewable,
			// overdue, not open, and finally no pendant info.
			if (LocalPlayerDatabase.IsPendantOwned(m_HangWidgetInfo.Id))
			{
				m_UIStateImage.GetComponent<Image>().material = m_OptimizedMaterial;
				m_CanvasBg.material = m_OptimizedMaterial;
                m_ItemIcon.material = m_OptimizedMaterial;
                // A negative expiredTimeLeft gives the None text state; zero or more gives Timer.
                m_TextStateItem.State = m_PendantInfo.expiredTimeLeft <0 ? (int)TextStates.None : (int)TextStates.Timer;
            }
			else if (LocalPlayerDatabase.IsCanRenewPendant(m_HangWidgetInfo.Id))
			{
				m_UIStateImage.GetComponent<Image>().material = m_OptimizedMaterial;
				m_CanvasBg.material = m_OptimizedMaterial;
                m_ItemIcon.material = m_OptimizedMaterial;
                m_TextStateItem.State = (int)TextStates.Renew;
                m_NewIcon.SetActive(false);
            }
			else if (LocalPlayerDatabase.IsOverduePendant(m_HangWidgetInfo.Id))
			{
				m_UIStateImage.GetComponent<Image>().material = m_OptimizedMaterial;
				m_CanvasBg.material = m_OptimizedMaterial;
                m_ItemIcon.material = m_OptimizedMaterial;
                m_TextStateItem.State = (int)TextStates.Overdue;
                m_NewIcon.SetActive(false);
            }
			else if (!LocalPlayerDatabase.ThePendantIsOpenUp(m_HangWidgetInfo.Id))
			{
                m_UIStateImage.State = 0;
				m_UIStateImage.GetComponent<Image>().material = m_GrayMaterial;
				m_UpcomingIcon.SetActive(true);

				m_CanvasBg.material = m_GrayMaterial;
				m_ItemIcon.material = m_GrayMaterial;
                m_TextStateItem.State = (int)TextStates.None;
                m_NewIcon.SetActive(false);
            }
            else if (m_PendantInfo == null)
            {
                m_UIStateImage.State = 0;
                m_UIStateImage.GetComponent<Image>().material = m_GrayMaterial;
                m_CanvasBg.material = m_GrayMaterial;
                m_ItemIcon.material = m_GrayMaterial;
                m_TextStateItem.State = (int)TextStates.None;
            }
            else
            {
                // Reached only when pendant info exists, the pendant is open, and none of the
                // owned, renew or overdue checks matched.
                Debugger.LogError("PendantsItem：UpdateStatus "+ m_HangWidgetInfo.Id + " the statu error.");
            }
        }
    }

    private void UpdateNewIconStatus()
    {
        // The badge needs both owned pendant info and a true ownership check, and the new mark is
        // looked up by pendantID and skillID.
        if (m_PendantInfo != null && LocalPlayerDatabase.IsPendantOwned(m_HangWidgetInfo.Id))
            m_NewIcon.SetActive(LocalPlayerDatabase.CheckNewPendant(m_PendantInfo.pendantID, m_PendantInfo.skillID));
        else
            m_NewIcon.SetActive(false);
    }

    public void SelectUsingItem()
    {
        if (null != m_HangWidgetInfo && IsUsing())
        {
            OnClick();
        }
    }

    /// <summary>
    /// 清除选中的设置
    /// </summary>
    public void ClearSelected()
    {
        // Clears only the frame and the static selection; WardrobePendants is not told.
        UpdateSelectStatus();

        m_SelectItem = null;
    }
}
