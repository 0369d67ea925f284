namespace Identity.Product.Services.Model
{
    using System;
    using System.Collections.Generic;

    public class ProductData
    {
        public string Name { get; set; }
        public string ProfileCacheFolder { get; set; }
        public bool AllowCacheMigration { get; set; }
        public IDictionary<string, Version> ProductHistory { get; set; } = new Dictionary<string, Version>();
        public IList<string> SurveysWanted { get; set; } = new List<string>();
        public OAuth2Credentials Credentials { get; set; } = new OAuth2Credentials();
    }
}
