/*
 * Inspector-editable holder for a LocalServerSP.Params value and an InGameSceneSP.SceneParams
 * value; it has no behaviour of its own.
 */
using UnityEngine;

public class InGameSceneSPSettings: MonoBehaviour
{
    public LocalServerSP.Params m_ServerParams;
    public InGameSceneSP.SceneParams m_SceneParams;
}
