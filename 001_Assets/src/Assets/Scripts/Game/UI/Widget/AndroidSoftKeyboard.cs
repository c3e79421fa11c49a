// Android's own soft keyboard for input fields. Here the keyboard is cancelled: no text comes back
// (AndroidSDKAdapter.OnEditFinishEvent is not raised).
public static class AndroidSoftKeyboard
{
	public static void Initialize()
	{
	}

	public static void ShowInput(string text, bool isPassword, string confirm, string cancel)
	{
	}

	public static void HideInput()
	{
	}
}
