using UnityEngine;

// The lobby's box-activity button: shown only while the box activity runs.
public class BoxActivityButton : MonoBehaviour
{
    public void TryShowButton()
    {
        gameObject.SetActive(GameRuntimeMP.IsBoxActivityOpen);
    }
}
