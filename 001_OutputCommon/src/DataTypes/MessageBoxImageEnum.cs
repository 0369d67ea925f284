namespace OutputCommon.DataTypes
{
	internal enum MessageBoxImageEnum
	{
		None,
		Error,
		Warning,
		Question,
		Information
	}
}
