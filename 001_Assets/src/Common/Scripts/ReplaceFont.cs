/*
 * On Awake, hands this object's Text component to DynamicFont.Inst.ReplaceFont.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaceFont : MonoBehaviour
{
    void Awake()
    {
        Text txt = gameObject.GetComponent<Text>();
        DynamicFont.Inst.ReplaceFont(txt);
    }


    void Start()
    {

    }

    void Update()
    {

    }
}
