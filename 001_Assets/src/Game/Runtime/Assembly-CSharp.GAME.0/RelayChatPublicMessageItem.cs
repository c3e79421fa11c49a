using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Relay chat public message item.
/// </summary>
public class RelayChatPublicMessageItem : RelayChatMessageItem
{
    
}
