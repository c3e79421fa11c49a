/*
 * Declares a component with no fields or methods, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPointScript : MonoBehaviour
{
}
