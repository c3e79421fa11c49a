using UnityEngine;

/// <summary>
/// Where the pointer (mouse or first touch) is on the screen, in pixels.
/// </summary>
public static class PointerPosition
{
    public static float x
    {
        get { return Input.mousePosition.x; }
    }

    public static float y
    {
        get { return Input.mousePosition.y; }
    }
}
