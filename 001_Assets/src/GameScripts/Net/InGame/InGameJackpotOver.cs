/*
 * Declares a MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class InGameJackpotOver : MonoBehaviour {

}
