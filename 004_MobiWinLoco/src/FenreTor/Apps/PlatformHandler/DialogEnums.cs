namespace FenreTor.Apps.PlatformHandler
{
	/// <summary>
	/// Button1..3 answer a message box by its button order; the dialogs answer Positive/Negative.
	/// </summary>
	public enum eDialogResponse
	{
		Positive,
		Negative,
		Cancelled,
		Button1,
		Button2,
		Button3
	}

	public enum eDialogIcons
	{
		None,
		MessageboxError,
		MessageboxExclamation
	}

	public enum DialogTheme
	{
		System
	}
}
