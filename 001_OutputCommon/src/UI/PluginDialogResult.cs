namespace OutputCommon.UI
{
	internal enum PluginDialogResult
	{
		None,
		FirstButtonPressed,
		SecondButtonPressed,
		ThirdButtonPressed
	}
}
