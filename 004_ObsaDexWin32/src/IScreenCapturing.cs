namespace ObsaDex.Win32
{
	public interface IScreenCapturing
	{
	}
}
