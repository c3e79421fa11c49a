/*
 * Shows one residence collection award. ShowConfirmInfo parses data as "awardId|residenceId", for
 * example "3|7" for award 3 in residence 7. It shows progress as owned skins in that residence
 * against the award's Reach. Receiving closes the popup, requests the award, and on success shows
 * a tip and reruns ShowConfirmInfo with the saved data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using GameTools;
using GameMessages;
using DG.Tweening;

public class ConfirmResidenceAward : MonoBehaviour
{
	public Image m_Icon;
	public Image m_Kuang;
	public Text m_Desc;
    public Text m_Progress;
	public Button m_Button;
    public Text m_Txt;
    public Text m_AwardName;

    private ResidenceAwardInfo m_Info;
	private Delegates.VoidCallback m_OnSuccess;
	/// <summary>
	/// Kept so the display can be rebuilt with the same string after a successful claim.
	/// </summary>
	private object m_Data;

	void Start () {

    }

	void Update () {

	}

	public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null )
	{
		m_OnSuccess = onSuccess;
		m_Data =data;
		// Both parts must be present and numeric, since each goes through Convert.ToInt32.
		string[] splitStr = data.ToString().Split(new char[]{'|'});
		m_Info = LocalResources.ResidenceAwardTable.Find(System.Convert.ToInt32(splitStr[0]));
		m_Icon.sprite = SpriteSource.Inst.FindSprite(m_Info.AwardIcon);
		m_Kuang.sprite = SpriteSource.Inst.FindSprite(m_Info.AwardKuang);
		m_Desc.text = m_Info.Desc;

		ResidenceInfo residence = LocalResources.ResidenceTable.Find(System.Convert.ToInt32(splitStr[1]));
        
        m_AwardName.text = m_Info.ProSkillName;
		int skinOwned = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(residence.Id);
        
		// Owned count is clamped to Reach, so 9 owned with Reach 5 shows "5 / 5".
		m_Progress.text = Mathf.Min(skinOwned,m_Info.Reach) + " / " + m_Info.Reach;
        // A null award status or too few skins hides the button.
        if (LocalPlayerDatabase.ResidenceAwardStatus == null || skinOwned< m_Info.Reach)
        {
            m_Button.gameObject.SetActive(false);
            m_Txt.text = Localization.Receive;
        }
        else if (LocalPlayerDatabase.IsReceiveResidenceAward(m_Info.Id))
        {
            m_Button.gameObject.SetActive(false);    
            m_Txt.text = Localization.Lead;
        }
        else
        {
            m_Button.gameObject.SetActive(true);
            m_Txt.text = Localization.Receive;
        }
	}

	public void OnReceive()
	{ 
		UILobby.Current.GoBack();		
		LocalPlayerDatabase.ReceiveResidenceAward(m_Info.Id, onSuccess);
	}

	void onSuccess()
	{
        UILobby.Current.ShowTips(Localization.ReceiveAward);
        // Rerunning with the saved data refreshes progress and button state after the claim.
        ShowConfirmInfo(m_Data);		
		if (m_OnSuccess != null)
		{
			m_OnSuccess();
		}
	}

}
