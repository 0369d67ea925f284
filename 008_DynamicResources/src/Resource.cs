/*
 * One localizable string, holding its id, the culture to fall back on, and translations keyed by
 * culture name.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DynamicResources
{
    public class Resource
    {
        public string ResourceId;
        public CultureInfo DefaultCulture = CultureInfo.InvariantCulture;
        public Dictionary<string, string> Translations = new Dictionary<string, string>();
    }
}
