using System.Drawing;

namespace ObsaDex.MobileConnect
{
    public interface IQRCodeCreator
    {
        /// <summary>
        /// Gets the QR code image.
        /// </summary>
        /// <param name="dataToEncode">The data to encode.</param>
        /// <param name="expectedColor">Foreground color of image</param>
        Image GetQRImage(string dataToEncode, Color expectedColor);
    }
}
