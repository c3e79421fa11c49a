namespace LightNet
{
    /// <summary>
    /// It declares no members, so any value comes from a cast or default.
    /// </summary>
    public enum GameQuestType
    {
    }
}
