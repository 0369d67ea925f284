using System.Drawing;
using System.Resources;

namespace FenraTix.Languages
{
    internal class Resources
    {
        internal static Bitmap SOLVOFENIcon
        {
            get
            {
                return (Bitmap)new ResourceManager("FenraTix.Languages.Resources", typeof(Resources).Assembly).GetObject("SOLVOFENIcon");
            }
        }
    }
}
