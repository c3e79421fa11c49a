namespace GameMessages
{
    /// <summary>
    /// FaceBook is an alias equal to Facebook (3), so DEMO_XSG is 4.
    /// </summary>
    public enum PlatformID
    {
        Official,
        Tourist,
        QQGame, // 2: the QQ game hall adapter's PlatformID
        Facebook,
        FaceBook = Facebook,
        DEMO_XSG,
    }
}
