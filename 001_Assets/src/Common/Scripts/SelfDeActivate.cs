/*
 * Deactivates its own GameObject whenever DeActivate is called.
 */
using UnityEngine;

public class SelfDeActivate : MonoBehaviour {

    public void DeActivate()
    {
        this.gameObject.SetActive(false);
    }
}
