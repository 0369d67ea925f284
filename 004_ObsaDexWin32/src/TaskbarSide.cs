namespace ObsaDex.Win32
{
	public enum TaskbarSide
	{
		None,
		Left,
		Top,
		Right,
		Bottom
	}
}
