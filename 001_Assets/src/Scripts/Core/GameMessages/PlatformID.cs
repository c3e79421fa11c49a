namespace GameMessages
{
    public enum PlatformID
    {
        Official,
        Tourist,
        Facebook,
        FaceBook = Facebook,
        QQGame,
        DEMO_XSG,
    }
}
