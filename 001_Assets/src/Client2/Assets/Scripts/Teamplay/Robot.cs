public static class Robot
{
    /// <summary>
    /// A team member's summary state, as TeamplayMemberItem.SetInfo takes it.
    /// </summary>
    public static class SummarizingState
    {
        public const int OFFLINE = 0;
    }
}
