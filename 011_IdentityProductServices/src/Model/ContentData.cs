/*
 * A plain, settable implementation of IContent, holding a headline, body text, an optional WPF
 * image and an image-placement flag.
 */
namespace Identity.Product.Services.Model
{
    using System.Windows.Media;
    using UI.Interfaces;

    public sealed class ContentData : IContent
    {
        public string Headline { get; set; }
        public string BodyText { get; set; }
        public ImageSource Image { get; set; }
        public bool ImageAboveHeadline { get; set; }
    }
}
