/*
 * Public destination model that LibraryApi fills from the service response, plus the known keys
 * for looking up its attributes.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Library.Model
{
    public class Destination
    {
        public string DestinationId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string AccountName { get; set; }
        public string Logo { get; set; }
        public int LogoScaleFactor { get; set; }
        public string BannerLogo { get; set; }
        public int BannerLogoScaleFactor { get; set; }
        /// <summary>
        /// Action names the service sent but this client does not recognise appear as NotSet
        /// entries.
        /// </summary>
        public List<DestinationAction> ValidActions { get; set; }
        public Dictionary<string, string> Attributes { get; set; }
        public DestinationType DestinationType { get; set; }
        /// <summary>
        /// Keeps the service's type text so callers can still see a type that parsed to Unknown.
        /// </summary>
        public string DestinationTypeRawValue { get; set; }
    }

    public static class DestinationAttributes
    {
        /// <summary>
        /// Keys for lookups in Destination.Attributes.
        /// </summary>
        public static string TeamId = "teamId";
        public static string DestinationUrl = "destinationUrl";
    }
}
