/*
 * Replaces the text of the Text component on the same GameObject with "develop mode" at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDevelopMode : MonoBehaviour {
	private Text modeTxt;
	// Use this for initialization
	void Start () {
		modeTxt = GetComponent<Text> ();	
		modeTxt.text = "develop mode";
	}
}
