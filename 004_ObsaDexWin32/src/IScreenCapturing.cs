using System.Drawing;
using System.Windows.Media.Imaging;

namespace ObsaDex.Win32
{
	public interface IScreenCapturing
	{
		BitmapSource GetDesktopBitmapSource(bool includeCursor = false);

		Bitmap GetDesktopBitmap(bool includeCursor = false);
	}
}
