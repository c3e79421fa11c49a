namespace GameTools
{
    // Prompt offering a free lucky-toy draw for watching an ad: confirm or cancel (PromptBase).
    public class GetFreeLuckyToyAD_UI : PromptBase
    {
    }
}
