// The states of a chat message item's UIStateItem: a text line or a voice message.
public enum UIStates
{
    Text,
    Voice
}
