namespace LightNet
{
    public enum RecommendType
    {
    }
}
