/*
 * Page base class that stores the module id given by its tab.
 */
using UnityEngine;


public class ActivityLobbyPage : UIEventListener
{
    [HideInInspector]
    public int m_moduleID;

    public virtual void SetModuleID(int moduleID)
    {
        m_moduleID = moduleID;
    }
}
