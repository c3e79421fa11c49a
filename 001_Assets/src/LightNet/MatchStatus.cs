namespace LightNet
{
    /// <summary>
    /// No named members. A value of this type is only its underlying int.
    /// </summary>
    public enum MatchStatus
    {
    }
}
