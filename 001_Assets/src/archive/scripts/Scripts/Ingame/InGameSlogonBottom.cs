/*
 * Holds the image and title/content text fields that bottom slogans fill in.
 */
using UnityEngine;
using UnityEngine.UI;
public class InGameSlogonBottom : MonoBehaviour
{
	public Image m_Image;

	public Text m_Title;
	public Text m_Content;

}
