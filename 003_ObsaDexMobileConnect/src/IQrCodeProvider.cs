using System.Drawing;

namespace ObsaDex.MobileConnect
{
    public interface IQRCodeProvider
    {
        /// <summary>
        /// Gets the QR code image.
        /// </summary>
        /// <param name="expectedColor">Foreground color of image</param>
        /// <returns>QR-Code</returns>
        Image GetQRImage(Color expectedColor);
    }
}
