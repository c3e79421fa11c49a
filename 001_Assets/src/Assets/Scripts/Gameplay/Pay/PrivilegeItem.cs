/*
 * Holds a privilege row's number icon and text; Start and Update do nothing.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class PrivilegeItem : MonoBehaviour
{
    public Image m_NumIcon;
    public Text m_PrivilegeTxt;
    void Start()
    {

    }
    void Update()
    {

    }
}
