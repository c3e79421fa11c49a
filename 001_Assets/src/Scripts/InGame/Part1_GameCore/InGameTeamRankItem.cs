using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-team row. InGameTeamRankUI writes only the score text and the progress fill.
/// </summary>
public class InGameTeamRankItem : MonoBehaviour 
{
    public Image m_HeadImg;
    public Image m_ProgressImg;
    public Text m_SourceNumTxt;
    public Text m_PlayerNumTxt;


	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
}
