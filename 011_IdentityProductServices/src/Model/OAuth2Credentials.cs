/*
 * An OAuth2 client identifier, secret key and scope list; Scopes is get-only, so callers add to
 * the existing list.
 */
namespace Identity.Product.Services.Model
{
    using System.Collections.Generic;

    public class OAuth2Credentials
    {
        public string ClientIdentifier { get; set; }
        public string ClientSecretKey { get; set; }
        public IList<string> Scopes { get; } = new List<string>();
    }
}
