/*
 * Puts text on the system clipboard through Unity's GUIUtility.systemCopyBuffer.
 */
using UnityEngine;

public static class ClipboardTool
{
    public static void CopyToSystemClipboard(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }
}
