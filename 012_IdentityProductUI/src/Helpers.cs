using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.UI
{
    /// <summary>
    /// Miscellaneous helper methods
    /// </summary>
    public static class Helpers
    {
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "app")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "usp")]
        public static void InitializePackScheme()
        {
            if (!UriParser.IsKnownScheme("pack"))
            {
                var usp = PackUriHelper.UriSchemePack;  // Forces WPF to initialize related classes.
                var app = Application.Current;
            }
        }

        /// <summary>
        /// Creates an ImageSource from the PNG at a given URL (file or web).  If anything goes wrong, it falls back to a default image.
        /// </summary>
        /// <param name="url">URL to logo</param>
        /// <param name="defaultUri">URI for a default logo</param>
        /// <returns>ImageSource</returns>
        public static ImageSource GetImageFromUri(String url, String defaultUri)
        {
            if (!String.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                try
                {
                    return new BitmapImage(new Uri(url));
                }
                catch (COMException)
                {
                }//use default if anything goes wrong
                catch (IOException)
                {
                }//use default if anything goes wrong
                catch (NotSupportedException)
                {
                }//use default if anything goes wrong
            }
            return new BitmapImage(new Uri(defaultUri));//fallback
        }

        /// <summary>
        /// Copies the properties of one {@link IContent} to another. Uses default values when from is not well defined.
        /// </summary>
        /// <param name="to">Content destination</param>
        /// <param name="from">IContent to be copied</param>
        /// <returns>to</returns>
        public static IContent CopyFrom(this IContent to, IContent from)
        {
            if (from == null)
                return to;
            to.Headline = String.IsNullOrWhiteSpace(from.Headline) ? String.Empty : from.Headline;
            to.BodyText = String.IsNullOrWhiteSpace(from.BodyText) ? String.Empty : from.BodyText;
            if (from.Image != null)
                to.Image = from.Image;
            to.ImageAboveHeadline = from.ImageAboveHeadline;
            return to;
        }

        /// <summary>
        /// Validates weather the extending the trial is applicable based on text, daysRemaining and trialExtended members.
        /// </summary>
        /// <param name="text">entered text</param>
        /// <param name="daysRemaining">trial period</param>
        /// <param name="trialExtended">true if trial is extended</param>
        /// <returns>bool</returns>
        public static bool CanExtendTrialNow(string text, int daysRemaining, bool trialExtended)
        {
            if (text.ToLower(CultureInfo.InvariantCulture) == "reset")
            {
                if (daysRemaining > 0 || trialExtended == false)
                    return false;
            }

            return true;
        }
    }
}
