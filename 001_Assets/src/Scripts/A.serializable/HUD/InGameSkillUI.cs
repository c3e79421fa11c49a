/*
 * Hides the skill panel in witness mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSkillUI : MonoBehaviour 
{		
    void Start()
    {
        gameObject.SetActive(!GameRuntimeMP.WitnessMode);
    }
}
