using System.Collections; using System.Collections.Generic;
using UnityEngine;

public class ExpireTipsPanelUI : MonoBehaviour {

    public static RectTransform m_ExpireTipsPanelTransform;

    // Use this for initialization
    void Start () {
        // Null until this panel's Start runs; if there are several panels, it holds the last one
        // to start.
        m_ExpireTipsPanelTransform = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
