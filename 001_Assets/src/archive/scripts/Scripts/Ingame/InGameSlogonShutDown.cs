/*
 * Holds the left and right images that get a sprite pair for each shutdown id.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSlogonShutDown : MonoBehaviour
{
	public Image m_Left;
	public Image m_Right;
}
