/*
 * Empty GameNetBehaviour subclass that adds no fields or methods to its base.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugFileUI : GameNetBehaviour
{
}
