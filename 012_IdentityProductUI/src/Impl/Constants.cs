/*
 * Holds pack URIs for two PNG image resources in the Images folder of the Identity-UI-Win
 * assembly.
 */
namespace Identity.Product.UI.Impl
{
    /// <summary>
    /// Impl-wide constants
    /// </summary>
    internal static class Constants
    {
        public const string ObsaDexImageUrl = @"pack://application:,,,/Identity-UI-Win;component/Images/obsadex.png";

        public const string UserImageUrl = @"pack://application:,,,/Identity-UI-Win;component/Images/user.png";
    }
}
