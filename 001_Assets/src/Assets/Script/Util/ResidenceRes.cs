/*
 * Holds a list of sprites set in the inspector; Start and Update do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class ResidenceRes : MonoBehaviour
{

    public List<Sprite> m_ShadowList = new List<Sprite>();

    void Start()
    {

    }

    void Update()
    {

    }

}
