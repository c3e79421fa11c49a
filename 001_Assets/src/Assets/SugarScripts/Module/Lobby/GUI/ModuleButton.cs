/*
 * Wires this object's UI Button click to JumpModuleManager, opening the configured module type;
 * with E_NONE, no listener is added.
 */
using UnityEngine;

public class ModuleButton : MonoBehaviour 
{
	public GameMessages.OpenModuleType	m_ModuleType;

	void Awake () 
	{
		if (m_ModuleType != GameMessages.OpenModuleType.E_NONE) 
		{
			// Expects a Button on this GameObject, and the listener is added once, in Awake.
			UnityEngine.UI.Button thisButton = gameObject.GetComponent<UnityEngine.UI.Button>();
			thisButton.onClick.AddListener(onClickBtn);
		};
	}

	public void onClickBtn() 
	{
		JumpModuleManager.Inst.JumpModule(m_ModuleType, null, 0);
	}
}
