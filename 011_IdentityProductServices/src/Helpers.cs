namespace Identity.Product.Services
{
    using System;
    using System.Linq;
    using System.Text;
    using NeverTranslateNS;

    public static class Helpers
    {
        /// <summary>
        /// Only the Major parts are compared: "2.9" against "2.0.1" gives true, and "1.9" against
        /// "2" gives false.
        /// </summary>
        public static bool MajorVersionGtEq(string a, string b)
        {
            return new Version(NormalizeVersion(a)).Major >= new Version(NormalizeVersion(b)).Major;
        }

        /// <summary>
        /// The caller supplies the test, for example (x, y) =&gt; x &gt;= y, and it runs on the
        /// normalized versions.
        /// </summary>
        public static bool VersionCompare(string v1, string v2, Func<Version, Version, bool> comparer)
        {
            return comparer(new Version(NormalizeVersion(v1)), new Version(NormalizeVersion(v2)));
        }

        private static string NormalizeVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                version = "0".NeverTranslate();
            }

            var versions = version.Split('.').ToList();
            var scount = versions.Count <= 4 ? versions.Count : 4;
            var sb = new StringBuilder();
            for (var i = 0; i < scount; i++)
            {
                sb.Append((i == 0 ? versions[i] : ".".NeverTranslate() + versions[i]));
            }

            for (var i = 0; i < 4 - versions.Count; ++i)
            {
                sb.Append(".0".NeverTranslate());
            }

            return sb.ToString();
        }
    }
}
