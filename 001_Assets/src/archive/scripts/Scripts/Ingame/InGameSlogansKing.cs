/*
 * Fills a king slogan's text from the table and sets the image state to the id's last digit minus
 * one, so 40003 gives 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSlogansKing : MonoBehaviour
{
	public UIStateRawImage m_KingImage;
	public Text m_WordsText;

	public void SetSlogans(int slogansID)
	{ 
		string content = LocalResources.BulletScreenTable.Get(slogansID).ContentOther;
		m_KingImage.State = slogansID % 10 - 1;
		m_WordsText.text = content;
	}
}
