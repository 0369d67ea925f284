using System.Drawing;
using System.Globalization;
using System.Resources;

namespace FenraTix.Languages
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("FenraTix.Languages.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap SOLVOFENIcon
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("SOLVOFENIcon", Culture);
            }
        }
    }
}
