namespace Identity.Product.UI.Interfaces
{
    using System.Windows.Media;

    /// <summary>
    /// Interface for defining common content display properties
    /// </summary>
    public interface IContent
    {
        string Headline { get; set; }

        string BodyText { get; set; }

        ImageSource Image { get; set; }

        bool ImageAboveHeadline { get; set; }
    }
}
