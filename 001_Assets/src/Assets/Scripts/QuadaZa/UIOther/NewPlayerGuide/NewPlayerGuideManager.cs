/*
 * Keeps finished new-player guides as bits of one integer. SetMark ORs a GuideType bit in and
 * sends the mask as hex under the flag name of guide row 301. GetMark tests a bit, and
 * SaveGuideValue restores the mask from hex, leaving 0 for empty or unparsable text.
 */
using UnityEngine;
using GameMessages;
using System.Globalization;

public static class NewPlayerGuideManager
{
    public const int guideID = 301;
    static int m_NewPlayerGuideValue = 0;

    public static void SetMark(GuideType type)
    {
        m_NewPlayerGuideValue |= (int)type;
        HttpRequestSetStorage request = new HttpRequestSetStorage();
        request.field = LocalResources.GuideTable.Get(guideID).FlagName;
        // Example: a mask of 5 plus Lobby_SkinCanCompose (8) becomes 13 and is sent as "D".
        request.value = m_NewPlayerGuideValue.ToString("X");
        GameHttpManager.Inst.SendNoWait<HttpResponseBase>(request, null, null);
    }

    public static bool GetMark(GuideType type)
    {
        if (LocalPlayerDatabase.Settings == null)
            return true;
        return (m_NewPlayerGuideValue & (int)type) > 0 || !LocalPlayerDatabase.Settings.isNewPlayer;
    }

    public static void SaveGuideValue(string hexStr)
    {
        m_NewPlayerGuideValue = 0;
        if (!string.IsNullOrEmpty(hexStr))
        {
            int.TryParse(hexStr, NumberStyles.HexNumber, null, out m_NewPlayerGuideValue);
        }
    }
}
