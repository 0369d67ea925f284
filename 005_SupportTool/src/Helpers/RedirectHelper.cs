/*
 * Builds a help redirect address on the vendor website for one product, version, language and
 * operating system. A UriTemplate holds the query layout, a NameValueCollection supplies the
 * values by placeholder name, and BindByName joins both to the base address. For example, target
 * help, version 1.2.3 and language en give a query of
 * target=help&product=...&lang=en&ver=1.2.3&os=...
 */
using System;
using System.Collections.Specialized;

namespace SupportTool.Helpers
{

	public class RedirectHelper
    {
        /// <summary>
        /// Provides a url pointing to redirect method on the obsadex site for the
        /// desired product and locale information
        /// </summary>
        /// <param name="target">Target name of the requested redirect</param>
        /// <param name="version">product version</param>
        /// <param name="product">product name</param>
        /// <param name="language">language of the application</param>
        /// <param name="os">operating system of the host machine</param>
        /// <returns>url of the redirect method on the obsadex website that is locale specific</returns>
        public static string HelpRedirect(string target, string version, string product, string language, string os)
		{
			var baseAddress = new Uri(@"https://www.vendor.example/");
			UriTemplate template = new UriTemplate("redirect.asp?target={target}&product={product}&lang={language}&ver={version}&os={os}");

		    // Keys must match the placeholder names, not the query names. The language key fills
		    // {language}, which appears in the query as lang, and version appears as ver.
		    NameValueCollection parameters = new NameValueCollection
		    {
		        {"target", target},
		        {"version", version},
		        {"product", product},
		        {"language", language},
		        {"os", os}
		    };

			Uri uri = template.BindByName(baseAddress, parameters);

			return uri.ToString();
		}
	}
}
