/*
 * Removes its own game object on Awake when settings are loaded and rechargeStatus equals 0; with
 * no settings it stays.
 */
using System;
using UnityEngine;

public class BuyButtonController : MonoBehaviour
{
    private void Awake()
    {
        if ((LocalPlayerDatabase.Settings != null) && (LocalPlayerDatabase.Settings.rechargeStatus == 0))
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
