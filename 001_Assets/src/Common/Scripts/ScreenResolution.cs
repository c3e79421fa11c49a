/*
 * Records the screen size at first use of the class, so NativeWidth and NativeHeight keep that
 * size after SetResolution changes it.
 */
using UnityEngine;

public static class ScreenResolution
{
    private static int m_NativeWidth;
    private static int m_NativeHeight;

    static ScreenResolution()
    {
        m_NativeWidth = Screen.width;
        m_NativeHeight = Screen.height;

        Debugger.Log(string.Format("Native Resolution:{0}x{1}",m_NativeWidth,m_NativeHeight));
    }

    public static void SetResolution(int width, int height)
    {
        Screen.SetResolution(width, height, Screen.fullScreen);

        Debugger.Log(string.Format("Set Resolution:{0}x{1}", width, height));
    }

    public static int NativeWidth
    {
        get { return m_NativeWidth; }
    }

    public static int NativeHeight
    {
        get { return m_NativeHeight; }
    }

    public static float NativeDPI
    {
        // Screen.dpi is 0 when unknown, which the clamp turns into 50.
        get { return Mathf.Clamp(Screen.dpi, 50, 500); }
    }
}
