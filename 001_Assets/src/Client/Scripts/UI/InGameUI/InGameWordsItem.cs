/*
 * Stores the bullet-screen table ID that InGameWordsPanel assigns to one phrase button.
 */
using UnityEngine;

public class InGameWordsItem : MonoBehaviour
{
    public int id { get; set; }
}
