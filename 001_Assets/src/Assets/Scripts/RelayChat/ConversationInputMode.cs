/// <summary>
/// How a chat message is entered: typed or spoken.
/// </summary>
public enum ConversationInputMode
{
    /// <summary>
    /// Verbal is the typed mode and Vocal the spoken one, as listed above.
    /// </summary>
    Verbal,
    Vocal,
}
