namespace LightNet
{
    public enum OnlineStatus
    {
    }
}
